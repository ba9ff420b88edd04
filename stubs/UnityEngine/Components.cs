// UnityEngine stand-in: the built-in components and assets. Animation plays, cross-fades and queues named clips
// with a length, and rigidbodies and colliders do plain physics; renderers, materials, audio, particles, lights
// and cameras keep their state and draw or play nothing. Missing art and sound are blank placeholders.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum WrapMode { Default = 0, Once = 1, Clamp = 1, Loop = 2, PingPong = 4, ClampForever = 8 }
	public enum QueueMode { CompleteOthers = 0, PlayNow = 2 }

	public sealed class AnimationClip : Object
	{
		public AnimationClip() { length = 1; }

		/// <summary>Seconds; a placeholder clip lasts one second.</summary>
		public float length { get; set; }
	}

	public sealed class AnimationState
	{
		public string name { get; set; }
		public AnimationClip clip { get; internal set; }
		public float speed { get; set; }
		public float time { get; set; }
		public WrapMode wrapMode { get; set; }
		public bool enabled { get; set; }
		public float length { get { return clip.length; } }

		internal AnimationState Copy() { return (AnimationState)MemberwiseClone(); }
	}

	/// <summary>Plays named clips over time: one at a time, the queued ones after it.</summary>
	public sealed class Animation : Behaviour, IEnumerable
	{
		Dictionary<string, AnimationState> _states = new Dictionary<string, AnimationState>();
		List<AnimationState> _playing = new List<AnimationState>();
		List<AnimationState> _queue = new List<AnimationState>();
		AnimationClip _clip;
		WrapMode _wrapMode;

		public AnimationClip clip
		{
			// With no clip set this gives the first added clip or a new blank one named default,
			// whereas Unity's Animation.clip is null.
			get { return _clip ?? (_clip = _states.Count > 0 ? _states.Values.First().clip : new AnimationClip { name = "default" }); }
			set { _clip = value; }
		}

		public WrapMode wrapMode
		{
			get { return _wrapMode; }
			set
			{
				_wrapMode = value;
				foreach (AnimationState s in _states.Values) s.wrapMode = value;
			}
		}

		public bool IsPlaying(string name) { return _playing.Any(s => s.name == name); }

		public void AddClip(AnimationClip clip, string newName)
		{
			_states[newName] = new AnimationState { name = newName, clip = clip, speed = 1, wrapMode = _wrapMode };
		}

		/// <summary>The clip's state; a name never added gets a blank one-second placeholder clip.</summary>
		public AnimationState this[string name]
		{
			get
			{
				AnimationState state;
				// A name never added gets a placeholder here, whereas Unity's indexer gives null.
				if (!_states.TryGetValue(name, out state))
				{
					AddClip(new AnimationClip { name = name }, name);
					state = _states[name];
				}
				return state;
			}
		}

		/// <summary>
		/// This always returns true, and a clip already playing starts again from 0, whereas
		/// Unity's Play returns false for a clip it lacks and does not rewind one already playing.
		/// </summary>
		public bool Play(string animation)
		{
			_playing.Clear();
			Begin(this[animation]);
			return true;
		}

		/// <summary>Nothing is drawn, so the fade ends at once: the clip plays as with Play.</summary>
		public void CrossFade(string animation)
		{
			if (!IsPlaying(animation)) Play(animation);
		}

		public AnimationState PlayQueued(string animation) { return PlayQueued(animation, QueueMode.CompleteOthers); }

		public AnimationState PlayQueued(string animation, QueueMode queue)
		{
			AnimationState state = this[animation].Copy();
			if (queue == QueueMode.PlayNow || _playing.Count == 0) Begin(state);
			else _queue.Add(state);
			return state;
		}

		public void Stop()
		{
			_playing.Clear();
			_queue.Clear();
		}

		/// <summary>The clips' states, as foreach over an Animation gives them.</summary>
		public IEnumerator GetEnumerator() { return _states.Values.ToArray().GetEnumerator(); }

		void Begin(AnimationState state)
		{
			state.time = 0;
			state.enabled = true;
			_playing.Add(state);
		}

		internal override void Tick(float deltaTime)
		{
			foreach (AnimationState s in _playing.ToArray())
			{
				s.time += deltaTime * s.speed;
				if (s.time < s.length) continue;
				// PingPong wraps like Loop here, starting over instead of playing backwards as in
				// Unity.
				bool repeats = s.wrapMode == WrapMode.Loop || s.wrapMode == WrapMode.PingPong || s.wrapMode == WrapMode.ClampForever;
				if (repeats && _queue.Count == 0)
					s.time = s.wrapMode == WrapMode.ClampForever ? s.length : s.length > 0 ? s.time % s.length : 0;
				else
				{
					float over = s.time - s.length;
					s.enabled = false;
					_playing.Remove(s);
					if (_playing.Count == 0 && _queue.Count > 0)
					{
						AnimationState next = _queue[0];
						_queue.RemoveAt(0);
						Begin(next);
						next.time = over;
					}
				}
			}
		}

		internal override void Cloned()
		{
			_states = _states.ToDictionary(p => p.Key, p => p.Value.Copy());
			_playing = new List<AnimationState>();
			_queue = new List<AnimationState>();
		}
	}

	public sealed class AudioClip : Object
	{
	}

	/// <summary>No sound is made.</summary>
	public sealed class AudioSource : Behaviour
	{
		public AudioSource() { volume = 1; pitch = 1; }

		public AudioClip clip { get; set; }
		public float volume { get; set; }
		public float pitch { get; set; }
		public bool mute { get; set; }

		public void Play() { }
		public void PlayDelayed(float delay) { Play(); }
		public void PlayOneShot(AudioClip clip) { }
		public void PlayOneShot(AudioClip clip, float volumeScale) { }
		public void Stop() { }
	}

	public sealed class AudioListener : Behaviour
	{
		/// <summary>
		/// volume starts at 0 here, whereas Unity's AudioListener.volume starts at 1.
		/// </summary>
		public static bool pause { get; set; }
		public static float volume { get; set; }
	}

	/// <summary>A perspective camera that only does the arithmetic between world and screen points.</summary>
	public sealed class Camera : Behaviour
	{
		public Camera() { fieldOfView = 60; }

		public float fieldOfView { get; set; }

		float Focal { get { return Screen.height / 2f / Mathf.Tan(fieldOfView * Mathf.Deg2Rad / 2); } }

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 p = transform.InverseTransformDirection(position - transform.position);
			float z = p.z == 0 ? 1e-6f : p.z;
			return new Vector3(Screen.width / 2f + p.x / z * Focal, Screen.height / 2f + p.y / z * Focal, p.z);
		}

		public Ray ScreenPointToRay(Vector3 position)
		{
			var local = new Vector3(position.x - Screen.width / 2f, position.y - Screen.height / 2f, Focal);
			return new Ray(transform.position, transform.TransformDirection(local));
		}
	}

	/// <summary>An axis-aligned box: center and size in the object's own space, scaled but not rotated.</summary>
	public class Collider : Component
	{
		public Collider() { enabled = true; size = Vector3.one; }

		public bool enabled { get; set; }
		public bool isTrigger { get; set; }
		public Vector3 center { get; set; }
		public Vector3 size { get; set; }

		public Rigidbody attachedRigidbody
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent)
					if (t.rigidbody != null) return t.rigidbody;
				return null;
			}
		}

		internal Vector3 Min { get { return transform.TransformPoint(center) - Extents; } }
		internal Vector3 Max { get { return transform.TransformPoint(center) + Extents; } }
		Vector3 Extents
		{
			get
			{
				Vector3 s = Vector3.Scale(transform.lossyScale, size) * 0.5f;
				return new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z));
			}
		}
	}

	public class Collision
	{
		public Collision(Collider other) { collider = other; }

		public Collider collider { get; private set; }
		public GameObject gameObject { get { return collider.gameObject; } }
	}

	public enum ForceMode { Force = 0, Impulse = 1, VelocityChange = 2, Acceleration = 5 }

	public sealed class Rigidbody : Component
	{
		public Rigidbody() { mass = 1; useGravity = true; }

		public Vector3 velocity { get; set; }
		public Vector3 angularVelocity { get; set; }
		public float mass { get; set; }
		public bool useGravity { get; set; }
		public bool isKinematic { get; set; }

		/// <summary>As ForceMode.VelocityChange, the only mode the game passes: the force is added to the velocity.</summary>
		public void AddForce(Vector3 force, ForceMode mode) { velocity += force; }

		/// <summary>
		/// The torque acts for one fixed step against the mass, whereas Unity scales it by the
		/// body's inertia tensor.
		/// </summary>
		public void AddTorque(Vector3 torque) { angularVelocity += torque * (Time.fixedDeltaTime / mass); }
	}

	public class Physics
	{
		static readonly Vector3 defaultGravity = new Vector3(0, -9.81f, 0);
		static HashSet<KeyValuePair<Collider, Collider>> _touching = new HashSet<KeyValuePair<Collider, Collider>>();

		public static Vector3 gravity { get; set; } = defaultGravity;

		internal static void Reset()
		{
			gravity = defaultGravity;
			_touching.Clear();
		}

		static IEnumerable<T> Live<T>() where T : Component
		{
			return Engine.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<T>());
		}

		/// <summary>Moves the rigidbodies, then tells both sides of each pair of boxes that began to overlap.</summary>
		internal static void Step(float dt)
		{
			foreach (Rigidbody body in Live<Rigidbody>().ToArray())
			{
				if (body.isKinematic) continue;
				if (body.useGravity) body.velocity += gravity * dt;
				body.transform.position += body.velocity * dt;
				if (body.angularVelocity.sqrMagnitude > 0)
					body.transform.rotation = Quaternion.Euler(body.angularVelocity * (dt * Mathf.Rad2Deg)) * body.transform.rotation;
			}
			Collider[] colliders = Live<Collider>().Where(c => c.enabled).ToArray();
			var touching = new HashSet<KeyValuePair<Collider, Collider>>();
			for (int i = 0; i < colliders.Length; i++)
				for (int j = i + 1; j < colliders.Length; j++)
				{
					Collider a = colliders[i], b = colliders[j];
					if (a.gameObject == b.gameObject || !Overlap(a, b) || (a.attachedRigidbody == null && b.attachedRigidbody == null))
						continue;
					var pair = new KeyValuePair<Collider, Collider>(a, b);
					touching.Add(pair);
					// A pair that stays in contact gets no further message, and one that parts
					// gets none either, whereas Unity also sends OnTriggerStay, OnTriggerExit,
					// OnCollisionStay and OnCollisionExit.
					if (_touching.Contains(pair)) continue;
					if (a.isTrigger || b.isTrigger)
					{
						Tell(a, "OnTriggerEnter", b);
						Tell(b, "OnTriggerEnter", a);
					}
					else
					{
						Tell(a, "OnCollisionEnter", new Collision(b));
						Tell(b, "OnCollisionEnter", new Collision(a));
						Bounce(a, b);
						Bounce(b, a);
					}
				}
			_touching = touching;
		}

		/// <summary>
		/// A moving body meeting a box that does not move turns back the part of its velocity that goes into the
		/// box, on the axis where the two overlap least, at half its speed.
		/// </summary>
		static void Bounce(Collider mover, Collider other)
		{
			Rigidbody body = mover.attachedRigidbody;
			if (body == null || body.isKinematic || (other.attachedRigidbody != null && !other.attachedRigidbody.isKinematic)) return;
			Vector3 aMin = mover.Min, aMax = mover.Max, bMin = other.Min, bMax = other.Max, v = body.velocity;
			float[] overlap = { Math.Min(aMax.x, bMax.x) - Math.Max(aMin.x, bMin.x), Math.Min(aMax.y, bMax.y) - Math.Max(aMin.y, bMin.y),
				Math.Min(aMax.z, bMax.z) - Math.Max(aMin.z, bMin.z) };
			float[] apart = { aMin.x + aMax.x - bMin.x - bMax.x, aMin.y + aMax.y - bMin.y - bMax.y, aMin.z + aMax.z - bMin.z - bMax.z };
			float[] speed = { v.x, v.y, v.z };
			int axis = overlap[0] < overlap[1] ? (overlap[0] < overlap[2] ? 0 : 2) : (overlap[1] < overlap[2] ? 1 : 2);
			// Only the velocity changes: the body is not pushed out of the box, and it comes back
			// at half speed, whereas Unity's default material, with no bounciness, does not bounce
			// it.
			if (speed[axis] * apart[axis] < 0) speed[axis] *= -0.5f;
			body.velocity = new Vector3(speed[0], speed[1], speed[2]);
		}

		static void Tell(Collider c, string message, object argument)
		{
			if (c.destroyed) return;
			foreach (MonoBehaviour b in c.gameObject.GetComponents<MonoBehaviour>())
				if (b.live) Engine.Call(b, message, argument);
		}

		static bool Overlap(Collider a, Collider b)
		{
			Vector3 aMin = a.Min, aMax = a.Max, bMin = b.Min, bMax = b.Max;
			return aMin.x <= bMax.x && bMin.x <= aMax.x && aMin.y <= bMax.y && bMin.y <= aMax.y && aMin.z <= bMax.z && bMin.z <= aMax.z;
		}

		/// <summary>The nearest enabled collider box that the ray meets within the distance.</summary>
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance, int layerMask)
		{
			hitInfo = new RaycastHit();
			float best = distance;
			bool hit = false;
			foreach (Collider c in Live<Collider>().Where(c => c.enabled && (layerMask & (1 << c.gameObject.layer)) != 0))
			{
				float enter;
				if (Slab(ray, c.Min, c.Max, out enter) && enter <= best)
				{
					best = enter;
					hit = true;
					hitInfo = new RaycastHit { collider = c, distance = enter, point = ray.GetPoint(enter) };
				}
			}
			return hit;
		}

		static bool Slab(Ray ray, Vector3 min, Vector3 max, out float enter)
		{
			float near = 0, far = float.PositiveInfinity;
			float[] o = { ray.origin.x, ray.origin.y, ray.origin.z }, d = { ray.direction.x, ray.direction.y, ray.direction.z };
			float[] lo = { min.x, min.y, min.z }, hi = { max.x, max.y, max.z };
			for (int k = 0; k < 3; k++)
			{
				if (Math.Abs(d[k]) < 1e-9f)
				{
					if (o[k] < lo[k] || o[k] > hi[k]) { enter = 0; return false; }
					continue;
				}
				float t1 = (lo[k] - o[k]) / d[k], t2 = (hi[k] - o[k]) / d[k];
				near = Math.Max(near, Math.Min(t1, t2));
				far = Math.Min(far, Math.Max(t1, t2));
			}
			// A ray that starts inside a box hits it at distance 0 here, whereas Unity's raycast
			// does not detect a collider its origin is inside.
			enter = near;
			return near <= far;
		}
	}

	public class Renderer : Component
	{
		Material _material;

		public Renderer() { enabled = true; }

		public bool enabled { get; set; }
		public Material material { get { return _material ?? (_material = new Material()); } set { _material = value; } }

		/// <summary>One material unless a scene sets more.</summary>
		public Material[] materials { get { return _materials ?? (_materials = new[] { material }); } set { _materials = value; } }
		Material[] _materials;
	}

	public sealed class TrailRenderer : Renderer
	{
		public float startWidth { get; set; }
	}

	public class Material : Object
	{
		readonly Dictionary<string, Color> _colors = new Dictionary<string, Color>();
		readonly Dictionary<string, Vector2> _offsets = new Dictionary<string, Vector2>();

		public Material() { color = Color.white; }

		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		public Texture mainTexture { get; set; }

		public void SetColor(string propertyName, Color color) { _colors[propertyName] = color; }
		public Color GetColor(string propertyName)
		{
			Color c;
			return _colors.TryGetValue(propertyName, out c) ? c : Color.white;
		}

		public void SetTextureOffset(string propertyName, Vector2 offset) { _offsets[propertyName] = offset; }
		public Vector2 GetTextureOffset(string propertyName)
		{
			Vector2 v;
			return _offsets.TryGetValue(propertyName, out v) ? v : Vector2.zero;
		}
	}

	public class Texture : Object
	{
	}

	public sealed class Texture2D : Texture { }

	public class TextAsset : Object
	{
		public TextAsset(string text) { this.text = text; }

		public string text { get; private set; }
		public override string ToString() { return text; }
	}

	/// <summary>Keeps its settings; no particle is drawn.</summary>
	public sealed class ParticleSystem : Component
	{
		public float startLifetime { get; set; }
		public float startSpeed { get; set; }
		public float emissionRate { get; set; }
		public float gravityModifier { get; set; }

		public void Play() { }
		public void Stop() { }
	}

	public class ParticleEmitter : Component
	{
		/// <summary>
		/// This emits nothing, whereas the legacy ParticleEmitter.Emit adds particles.
		/// </summary>
		public void Emit() { }
	}

	public sealed class Light : Behaviour
	{
	}
}
