using System;
using System.Reflection;
using UnityEngine;

/// <summary>
/// One scene of the game as the start builds it: the scene's objects made with the game's real classes, their
/// public fields filled the way the scene would. Each scene is a class of its own under Scenes/; the start finds
/// them all by reflection and registers each under its Name, which the command line and Application.LoadLevel use.
/// </summary>
public abstract class Scene
{
	public abstract string Name { get; }

	/// <summary>Creates the objects (see the top of stubs/UnityEngine/Engine.cs); Awake and OnEnable follow it.</summary>
	public abstract void Build();

	/// <summary>Prints what the player sees now that the game does not print itself; called after each wait.</summary>
	public virtual void Show() { }

	protected static GameObject Obj(string name, Transform parent, float x = 0, float y = 0, float z = 0)
	{
		var go = new GameObject(name);
		if (parent != null) go.transform.parent = parent;
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	protected static T Add<T>(string name, Transform parent, float x = 0, float y = 0, float z = 0) where T : Component
	{
		return Obj(name, parent, x, y, z).AddComponent<T>();
	}

	protected static Collider Box(GameObject go, float x, float y, float z, bool trigger = true)
	{
		var box = go.AddComponent<Collider>();
		box.size = new Vector3(x, y, z);
		box.isTrigger = trigger;
		return box;
	}

	/// <summary>
	/// The blank art, sound and GUI of a script: each public field of an engine or GUI type that is still empty
	/// gets an object (or asset) of its own named as the field, under the script's object (or where says), with
	/// a renderer and an audio source on each object; an array gets count of them.
	/// </summary>
	protected static void Fill(MonoBehaviour script, int count, Func<string, Transform> where = null)
	{
		foreach (FieldInfo f in script.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
		{
			Type type = f.FieldType.IsArray ? f.FieldType.GetElementType() : f.FieldType;
			if (f.GetValue(script) != null || !typeof(UnityEngine.Object).IsAssignableFrom(type)
				|| (type.Assembly != typeof(GameObject).Assembly && type.Assembly != typeof(SpriteText).Assembly))
				continue;
			Transform under = (where == null ? null : where(f.Name)) ?? script.transform;
			if (!f.FieldType.IsArray)
			{
				f.SetValue(script, Blank(type, f.Name, under));
				continue;
			}
			Array items = Array.CreateInstance(type, count);
			for (int i = 0; i < count; i++) items.SetValue(Blank(type, f.Name + " " + i, under), i);
			f.SetValue(script, items);
		}
	}

	static UnityEngine.Object Blank(Type type, string name, Transform parent)
	{
		if (!typeof(Component).IsAssignableFrom(type) && type != typeof(GameObject))
		{
			var asset = (UnityEngine.Object)Activator.CreateInstance(type, true);
			asset.name = name;
			return asset;
		}
		GameObject go = Obj(name, parent);
		if (!typeof(Renderer).IsAssignableFrom(type)) go.AddComponent<Renderer>();
		if (type != typeof(AudioSource)) go.AddComponent<AudioSource>();
		if (type == typeof(GameObject)) return go;
		if (type == typeof(Transform)) return go.transform;
		if (typeof(AutoSpriteControlBase).IsAssignableFrom(type)) Box(go, 1, 1, 1, false);
		return go.AddComponent(type);
	}
}
