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

	/// <summary>A child object, hidden.</summary>
	protected static Transform Panel(string name, Transform parent)
	{
		GameObject panel = Obj(name, parent);
		panel.SetActive(false);
		return panel.transform;
	}

	/// <summary>
	/// An EZ GUI button on the object (the one it has, else a new T) that calls the method on the script when
	/// pressed, with a box unless it has a collider, and with a renderer if renderer says.
	/// </summary>
	protected static GameObject Button<T>(GameObject go, MonoBehaviour script, string method, bool renderer = false) where T : AutoSpriteControlBase
	{
		var button = go.GetComponent<AutoSpriteControlBase>() ?? go.AddComponent<T>();
		button.scriptWithMethodToInvoke = script;
		button.methodToInvoke = method;
		if (go.collider == null) Box(go, 1, 1, 1, false);
		if (renderer) go.AddComponent<Renderer>();
		return go;
	}

	protected static GameObject Button(GameObject go, MonoBehaviour script, string method, bool renderer = false) { return Button<UIButton>(go, script, method, renderer); }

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

	/// <summary>
	/// The avatar's bodies, a male and a female each with its animation, in their container; with a builder (the
	/// td game's), each body also has its animation controller and a ball in its ball holder.
	/// </summary>
	protected static AvatarContainer Avatar(Transform parent, string name = "Avatar Container", bool builder = false)
	{
		var container = Add<AvatarContainer>(name, parent);
		if (builder) container.Builder = container.gameObject.AddComponent<AvatarBuilder>();
		container.MaleObject = Model("Male", container.transform, builder);
		container.FemaleObject = Model("Female", container.transform, builder);
		if (!builder) return container;
		container.Builder.MaleParent = container.MaleObject;
		container.Builder.FemaleParent = container.FemaleObject;
		container.MaleBallController = container.MaleObject.transform.Find("Ball Holder").gameObject;
		container.FemaleBallController = container.FemaleObject.transform.Find("Ball Holder").gameObject;
		container.MaleBall = container.MaleBallController.transform.Find("Ball").gameObject;
		container.FemaleBall = container.FemaleBallController.transform.Find("Ball").gameObject;
		return container;
	}

	static GameObject Model(string name, Transform parent, bool builder)
	{
		var model = Obj(name, parent);
		model.AddComponent<Animation>();
		if (!builder) return model;
		model.AddComponent<TD_Avatar_Anim_Controller>();
		Obj("Ball", Obj("Ball Holder", model.transform, 0, 1.5f, 0.4f).transform).AddComponent<Renderer>();
		return model;
	}

	/// <summary>
	/// The pop-ups (PlayerMessaging), their panels hidden: the message panel with its title and text, OK and close
	/// buttons, the continue panel and the coin screen with its close button. names: the close button, the continue
	/// panel, the coin screen, the title and the text. The goal game's (goal) have Continue and
	/// Give Up buttons in the continue panel and a renderer on each button.
	/// </summary>
	protected static PlayerMessaging Messaging(string name, Transform parent, bool goal, params string[] names)
	{
		var messages = Add<PlayerMessaging>(name, parent);
		Transform message = Panel("Message", messages.transform);
		messages.MessagePanel = message.gameObject;
		messages.TitleText = Add<SpriteText>(names[3], message);
		messages.MessageText = Add<SpriteText>(names[4], message);
		Button(Obj("OK", message), messages, "Button_Ok", goal);
		messages.CloseButton = Button(Obj(names[0], message), messages, "Button_Close", goal);
		messages.ContinuePanel = Panel(names[1], messages.transform).gameObject;
		if (goal)
		{
			Button(Obj("Continue", messages.ContinuePanel.transform), messages, "Button_Continue", true);
			Button(Obj("Give Up", messages.ContinuePanel.transform), messages, "Button_GiveUp", true);
		}
		messages.CoinsPanel = Panel(names[2], messages.transform).gameObject;
		Button(Obj("Close Coins", messages.CoinsPanel.transform), messages, "Button_Close", goal);
		return messages;
	}
}
