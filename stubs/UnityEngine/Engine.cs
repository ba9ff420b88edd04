// UnityEngine stand-in. Unity is not here and is not rebuilt: this assembly is a plain replacement of the
// part of its scripting API that the game's scripts use, so that they run in a console program. It draws
// nothing and plays no sound: renderers, materials, audio, particles, cameras and GUI only keep their state.
//
// Driving it (the start and the tests):
//   Engine.Reset()                      empty scene, time 0, no input, no scenes; Engine.Output = Console.Out.
//   Engine.RegisterScene(name, build)   Application.LoadLevel(name) runs build at the end of that frame.
//   Engine.LoadScene(name or build)     destroys the scene (not DontDestroyOnLoad objects), then runs build:
//       var go = new GameObject("Ball"); var b = go.AddComponent<Ball>(); b.speed = 3;
//       child.transform.parent = go.transform; go.tag = "Hoop"; go.SetActive(false); ...
//     Awake and OnEnable run when build returns (as after a scene's fields are read), Start before the first Update.
//   Engine.NewPrefab(name)              an object outside the scene (no messages, not found by Find); give it
//                                       components and children, then hand it to the scripts for Instantiate.
//   Engine.Step()                       one frame of Engine.FrameTime (1/30 s) of real time:
//       FrameStarted, Start, FixedUpdate + physics (every Time.fixedDeltaTime), Update, Invoke, coroutines,
//       animations, LateUpdate, OnGUI, end of input frame, Destroy, Application.LoadLevel.
//   Engine.Run(seconds)                 as many frames as fit in the seconds.
//   Input (screen pixels, origin bottom left; down/up flags last one frame):
//       Engine.Key(name, down)          "left", "space", "a", or a KeyCode name such as "LeftArrow".
//       Engine.Mouse(x, y, button)      button: true pressed, false released, null just moves.
//       Engine.Touch(x, y, phase)       one finger; Began/Ended also press/release the mouse, as on a device.
//       Engine.Tilt(x)                  Input.acceleration.x.
//   Engine.Press(name)                  calls OnPress() on the scripts of the active object with that name
//                                       (the EZ GUI stand-in's buttons implement it).
//   Engine.FrameStarted                 raised each frame after time and input are set (plug-in stand-ins).
//   Engine.Print(line), Engine.Output   where Debug.Log and the stand-ins print what the game logs and shows.
//   Engine.Exceptions                   exceptions thrown by scripts (printed and then skipped, as Unity does).
//   Physics: rigidbodies move by velocity and gravity; OnTriggerEnter / OnCollisionEnter fire when two enabled
//     collider boxes (Collider.center and size, scaled by the transform) start to overlap and one has a Rigidbody.
//   Animation: AddClip(new AnimationClip { name = "kick", length = 1.2f }, "kick"), or just play a name: a clip
//     that was never added is a blank placeholder one second long.
//   Files: PlayerPrefs.FilePath and Engine.ResourcesFolder (default: beside the program); a test that must not
//     see an earlier run's PlayerPrefs points FilePath at a fresh temporary file first.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public static float FrameTime = 1f / 30;
		public static TextWriter Output = Console.Out;
		public static string ResourcesFolder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Resources");
		public static readonly List<Exception> Exceptions = new List<Exception>();
		public static event Action FrameStarted;

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static readonly List<Component> tickers = new List<Component>();
		internal static readonly List<Invocation> invokes = new List<Invocation>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<KeyValuePair<Object, double>> destroyQueue = new List<KeyValuePair<Object, double>>();
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>(StringComparer.OrdinalIgnoreCase);
		static readonly List<string> sceneOrder = new List<string>();
		static readonly List<GameObject> deferred = new List<GameObject>();
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		static int deferDepth;
		static double fixedAccumulator;
		internal static string pendingLevel;

		public static void Reset()
		{
			// The objects of an earlier run are gone, as after a scene change: references kept to them compare to null.
			foreach (GameObject go in objects)
				foreach (Object o in go.components.Cast<Object>().Concat(new[] { go })) o.destroyed = true;
			objects.Clear(); behaviours.Clear(); tickers.Clear(); invokes.Clear(); coroutines.Clear();
			destroyQueue.Clear(); scenes.Clear(); sceneOrder.Clear(); deferred.Clear(); Exceptions.Clear();
			deferDepth = 0; fixedAccumulator = 0; pendingLevel = null;
			FrameStarted = null;
			Output = Console.Out;
			Time.Reset();
			Input.Reset();
			Physics.Reset();
			Application.loadedLevelName = "";
		}

		public static void Print(string line) { Output.WriteLine(line); }

		public static void RegisterScene(string name, Action build)
		{
			if (!scenes.ContainsKey(name)) sceneOrder.Add(name);
			scenes[name] = build;
		}

		public static IList<string> SceneNames { get { return sceneOrder.AsReadOnly(); } }

		public static void LoadScene(string name)
		{
			Action build;
			if (!scenes.TryGetValue(name, out build))
			{
				Debug.LogError("Level '" + name + "' couldn't be loaded because it has not been added to the build settings.");
				return;
			}
			foreach (GameObject go in objects.Where(g => g.transform.parent == null && !g.keepOnLoad).ToArray())
				DestroyNow(go);
			Application.loadedLevelName = name;
			Application.loadedLevel = sceneOrder.IndexOf(name);
			LoadScene(build);
		}

		public static void LoadScene(Action build)
		{
			deferDepth++;
			try { build(); }
			finally { EndDefer(); }
		}

		public static GameObject NewPrefab(string name)
		{
			return new GameObject(name) { isPrefab = true };
		}

		public static void Run(float seconds)
		{
			int frames = (int)Math.Ceiling(seconds / FrameTime - 1e-3);
			for (int i = 0; i < frames; i++) Step();
		}

		public static void Step()
		{
			Time.Advance(FrameTime);
			FrameStarted?.Invoke();
			foreach (MonoBehaviour b in behaviours.ToArray())
				if (b.live && !b.started && !b.destroyed)
				{
					b.started = true;
					Call(b, "Start");
				}
			float delta = Time.deltaTime;
			fixedAccumulator += delta;
			while (fixedAccumulator >= Time.fixedDeltaTime - 1e-6)
			{
				fixedAccumulator -= Time.fixedDeltaTime;
				Time.deltaTime = Time.fixedDeltaTime;
				Each("FixedUpdate");
				Physics.Step(Time.fixedDeltaTime);
			}
			Time.deltaTime = delta;
			Each("Update");
			RunInvokes();
			RunCoroutines();
			foreach (Component c in tickers.ToArray())
				if (!c.destroyed && c.gameObject.activeInHierarchy && (!(c is Behaviour) || ((Behaviour)c).enabled))
					c.Tick(delta);
			Each("LateUpdate");
			Each("OnGUI");
			Input.EndFrame();
			RunDestroys();
			if (pendingLevel != null)
			{
				string level = pendingLevel;
				pendingLevel = null;
				LoadScene(level);
			}
		}

		public static void Key(string name, bool down)
		{
			string key = Input.Normalize(name);
			if (down ? Input.held.Add(key) : Input.held.Remove(key))
				(down ? Input.down : Input.up).Add(key);
		}

		public static void Mouse(float x, float y, bool? button)
		{
			Input.mousePosition = new Vector3(x, y, 0);
			if (button == true && !Input.mouseHeld) Input.mouseDown = true;
			if (button == false && Input.mouseHeld) Input.mouseUp = true;
			if (button.HasValue) Input.mouseHeld = button.Value;
		}

		public static void Touch(float x, float y, TouchPhase phase)
		{
			var at = new Vector2(x, y);
			Input.touchList.Clear();
			Input.touchList.Add(new Touch(at, phase));
			Mouse(x, y, phase == TouchPhase.Began ? true : phase == TouchPhase.Ended || phase == TouchPhase.Canceled ? false : (bool?)null);
		}

		public static void Tilt(float x)
		{
			Input.acceleration = new Vector3(x, Input.acceleration.y, Input.acceleration.z);
		}

		public static void Press(string name)
		{
			GameObject go = GameObject.Find(name);
			bool pressed = false;
			if (go != null)
				foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToArray())
					pressed |= Call(b, "OnPress");
			if (!pressed) Print("press: no active button named " + name);
		}

		// --- the player loop's bookkeeping ---

		internal static void Added(Component c)
		{
			var b = c as MonoBehaviour;
			if (b != null) behaviours.Add(b);
			if (c is Animation) tickers.Add(c);
			Refresh(c.gameObject);
		}

		static void EndDefer()
		{
			if (--deferDepth > 0) return;
			GameObject[] list = deferred.ToArray();
			deferred.Clear();
			foreach (GameObject go in list) Refresh(go);
		}

		/// <summary>Brings the object's scripts in line with its state: Awake once active, OnEnable/OnDisable.</summary>
		internal static void Refresh(GameObject go)
		{
			if (deferDepth > 0)
			{
				if (!deferred.Contains(go)) deferred.Add(go);
				return;
			}
			foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToArray())
			{
				if (b.destroyed) continue;
				if (go.activeInHierarchy && !b.awoken)
				{
					b.awoken = true;
					Call(b, "Awake");
				}
				bool live = go.activeInHierarchy && b.enabled && !b.destroyed;
				if (live && !b.live)
				{
					b.live = true;
					Call(b, "OnEnable");
				}
				else if (!live && b.live)
				{
					b.live = false;
					Call(b, "OnDisable");
				}
				if (!go.activeInHierarchy) StopCoroutines(b);
			}
		}

		internal static void RefreshTree(GameObject go)
		{
			Refresh(go);
			foreach (Transform child in go.transform) RefreshTree(child.gameObject);
		}

		static void Each(string message)
		{
			foreach (MonoBehaviour b in behaviours.ToArray())
				if (b.live && b.started && !b.destroyed) Call(b, message);
		}

		/// <summary>Calls the script's method of that name, whatever its access; false when it has none.</summary>
		internal static bool Call(MonoBehaviour b, string name, params object[] args)
		{
			MethodInfo m = FindMethod(b.GetType(), name, args.Length);
			if (m == null) return false;
			try
			{
				object result = m.Invoke(b, m.GetParameters().Length == 0 ? null : args);
				var routine = result as IEnumerator;
				if (routine != null) StartCoroutine(b, routine);
			}
			catch (TargetInvocationException e) { Report(e.InnerException); }
			catch (ArgumentException e) { Report(e); }
			return true;
		}

		static MethodInfo FindMethod(Type type, string name, int argCount)
		{
			string key = type.FullName + ":" + name + ":" + argCount;
			MethodInfo found;
			if (methods.TryGetValue(key, out found)) return found;
			for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				MethodInfo[] named = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.Where(mi => mi.Name == name && !mi.IsGenericMethod).ToArray();
				found = named.FirstOrDefault(mi => mi.GetParameters().Length == argCount)
					?? named.FirstOrDefault(mi => mi.GetParameters().Length == 0);
			}
			methods[key] = found;
			return found;
		}

		internal static void Report(Exception e)
		{
			Exceptions.Add(e);
			Print(e.GetType().FullName + ": " + e.Message + Environment.NewLine + e.StackTrace);
		}

		// --- coroutines and Invoke ---

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			if (!owner.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
				return null;
			}
			var c = new Coroutine { owner = owner, routine = routine };
			coroutines.Add(c);
			Advance(c);
			return c;
		}

		static void Advance(Coroutine c)
		{
			c.frame = Time.frameCount;
			try
			{
				if (!c.routine.MoveNext())
				{
					c.done = true;
					return;
				}
			}
			catch (Exception e)
			{
				Report(e);
				c.done = true;
				return;
			}
			object current = c.routine.Current;
			var wait = current as WaitForSeconds;
			c.resumeAt = wait == null ? 0 : Time.timeExact + wait.seconds;
			var nested = current as IEnumerator;
			c.waitFor = current as Coroutine ?? (nested != null ? StartCoroutine(c.owner, nested) : null);
		}

		static void RunCoroutines()
		{
			foreach (Coroutine c in coroutines.ToArray())
			{
				if (c.done || c.frame == Time.frameCount) continue;
				if (c.owner.destroyed || !c.owner.gameObject.activeInHierarchy) c.done = true;
				else if ((c.waitFor == null || c.waitFor.done) && Time.timeExact + 1e-4 >= c.resumeAt) Advance(c);
			}
			coroutines.RemoveAll(c => c.done);
		}

		static void StopCoroutines(MonoBehaviour owner)
		{
			foreach (Coroutine c in coroutines.Where(c => c.owner == (object)owner)) c.done = true;
		}

		internal sealed class Invocation
		{
			public MonoBehaviour owner;
			public string method;
			public double at;
			public float repeat;
		}

		internal static void AddInvoke(MonoBehaviour owner, string method, float time, float repeat)
		{
			invokes.Add(new Invocation { owner = owner, method = method, at = Time.timeExact + time, repeat = repeat });
		}

		static void RunInvokes()
		{
			foreach (Invocation i in invokes.ToArray())
			{
				if (!invokes.Contains(i) || Time.timeExact + 1e-4 < i.at) continue;
				if (i.repeat > 0) i.at += i.repeat;
				else invokes.Remove(i);
				if (i.owner.destroyed) invokes.Remove(i);
				else if (!Call(i.owner, i.method))
					Debug.LogError("Trying to Invoke method: " + i.owner.GetType().Name + "." + i.method + " couldn't be called.");
			}
		}

		// --- Destroy and Instantiate ---

		internal static void ScheduleDestroy(Object obj, float delay)
		{
			if (!Object.IsNull(obj)) destroyQueue.Add(new KeyValuePair<Object, double>(obj, Time.timeExact + delay));
		}

		static void RunDestroys()
		{
			foreach (var due in destroyQueue.Where(d => Time.timeExact + 1e-4 >= d.Value).ToArray())
			{
				destroyQueue.Remove(due);
				DestroyNow(due.Key);
			}
		}

		internal static void DestroyNow(Object obj)
		{
			if (obj.destroyed) return;
			var go = obj as GameObject;
			var component = obj as Component;
			if (go != null)
			{
				if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
				DestroyTree(go);
			}
			else if (component != null && !(component is Transform))
			{
				DestroyComponent(component);
				component.gameObject.components.Remove(component);
			}
			else if (component == null) obj.destroyed = true;
		}

		static void DestroyTree(GameObject go)
		{
			foreach (Transform child in go.transform) DestroyTree(child.gameObject);
			foreach (Component c in go.components.ToArray()) DestroyComponent(c);
			go.destroyed = true;
			objects.Remove(go);
		}

		static void DestroyComponent(Component c)
		{
			var b = c as MonoBehaviour;
			if (b != null)
			{
				if (b.live)
				{
					b.live = false;
					Call(b, "OnDisable");
				}
				if (b.awoken) Call(b, "OnDestroy");
				StopCoroutines(b);
				invokes.RemoveAll(i => i.owner == (object)b);
				behaviours.Remove(b);
			}
			tickers.Remove(c);
			c.destroyed = true;
		}

		/// <summary>Instantiate: a copy of the object with its children, components and their fields.</summary>
		internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
		{
			var go = original as GameObject ?? (original as Component)?.gameObject;
			if (go == null)
			{
				Object copy = original.Copy();
				copy.name = original.name + "(Clone)";
				return copy;
			}
			var map = new Dictionary<Object, Object>();
			deferDepth++;
			try
			{
				GameObject root = CopyTree(go, null, map);
				root.name = go.name + "(Clone)";
				if (position.HasValue) root.transform.position = position.Value;
				if (rotation.HasValue) root.transform.rotation = rotation.Value;
				foreach (var pair in map.Where(p => p.Key is Component && !(p.Key is Transform)).ToArray())
				{
					CopyFields((Component)pair.Key, (Component)pair.Value, map);
					((Component)pair.Value).Cloned();
				}
				return original is GameObject ? root : map[original];
			}
			finally { EndDefer(); }
		}

		static GameObject CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			var go = new GameObject(source.name) { tag = source.tag, layer = source.layer, activeSelfValue = source.activeSelfValue };
			map[source] = go;
			map[source.transform] = go.transform;
			if (parent != null) go.transform.SetParent(parent, false);
			go.transform.localPosition = source.transform.localPosition;
			go.transform.localRotation = source.transform.localRotation;
			go.transform.localScale = source.transform.localScale;
			foreach (Component c in source.components.Where(c => !(c is Transform) && !c.destroyed).ToArray())
			{
				var copy = (Component)Activator.CreateInstance(c.GetType(), true);
				go.Attach(copy);
				map[c] = copy;
			}
			foreach (Transform child in source.transform) CopyTree(child.gameObject, go.transform, map);
			return go;
		}

		/// <summary>Copies what Unity serialises: a script's public fields, and the stand-in's own state.</summary>
		static void CopyFields(Component source, Component target, Dictionary<Object, Object> map)
		{
			for (Type t = source.GetType(); t != typeof(Component); t = t.BaseType)
			{
				if (t == typeof(MonoBehaviour)) continue;
				bool engine = t.Assembly == typeof(Engine).Assembly;
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if ((engine || f.IsPublic) && !f.IsInitOnly && !f.IsNotSerialized)
						f.SetValue(target, Remap(f.GetValue(source), map));
			}
		}

		static object Remap(object value, Dictionary<Object, Object> map)
		{
			var obj = value as Object;
			Object mapped;
			if (obj != null) return map.TryGetValue(obj, out mapped) ? mapped : value;
			var array = value as Array;
			if (array != null)
			{
				var copy = (Array)array.Clone();
				for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map), i);
				return copy;
			}
			var list = value as IList;
			if (list != null && value.GetType().IsGenericType)
			{
				var copy = (IList)Activator.CreateInstance(value.GetType());
				foreach (object item in list) copy.Add(Remap(item, map));
				return copy;
			}
			return value;
		}
	}
}
