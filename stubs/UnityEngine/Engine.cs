// Stands in for the Unity engine's player loop: the scene's objects, the fixed-step frame with its message
// calls, coroutines, a simple physics step, and the destroys and scene loads at the end of the frame.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		// Builds the named scene's objects; the start sets it.
		public static Action<string> build;
		internal static List<GameObject> scene = new List<GameObject>();
		internal static List<(GameObject obj, float due)> destroys = new List<(GameObject, float)>();
		static double clock, fixedClock;
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
		static Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();

		// Destroys every scene object, builds the named scene and wakes its scripts.
		public static void Load(string name)
		{
			foreach (GameObject g in scene.ToArray()) Kill(g);
			destroys.Clear();
			touching.Clear();
			build(name);
			AwakeAll();
		}

		// One frame of game time, times Time.timeScale; a fixed step of 0.02 s runs for each 0.02 s that has
		// passed, so a shorter frame, as at a high frame rate, may run none.
		public static void Frame(float seconds = 0.02f)
		{
			Time.deltaTime = seconds * Time.timeScale;
			clock += Time.deltaTime;
			Time.time = (float)clock;
			List<MonoBehaviour> fresh;
			while ((fresh = Scripts().FindAll(s => !s.started && s.enabled)).Count > 0)
				foreach (MonoBehaviour s in fresh)
				{
					s.started = true;
					Send(s, "Start");
				}
			float frameTime = Time.deltaTime;
			Time.deltaTime = 0.02f * Time.timeScale;
			for (; clock - fixedClock > Time.deltaTime * 0.999; fixedClock += Time.deltaTime)
			{
				Call("FixedUpdate");
				Physics();
			}
			Time.deltaTime = frameTime;
			Call("Update");
			foreach (MonoBehaviour s in Scripts()) s.Resume();
			Call("LateUpdate");
			GUI.drawn.Clear();
			Call("OnGUI");
			// A click is an event of its own; the repaint after it shows its result.
			if (GUI.click != null)
			{
				GUI.click = null;
				GUI.drawn.Clear();
				Call("OnGUI");
			}
			foreach ((GameObject obj, float due) d in destroys.ToArray())
				if (d.due <= Time.time)
				{
					destroys.Remove(d);
					Kill(d.obj);
				}
			if (Application.loading != null)
			{
				string name = Application.loading;
				Application.loading = null;
				Load(name);
			}
		}

		internal static void AwakeAll()
		{
			foreach (MonoBehaviour s in Scripts())
				if (!s.awoken)
				{
					s.awoken = true;
					Send(s, "Awake");
				}
		}

		internal static GameObject Clone(GameObject source, bool asset)
		{
			GameObject clone = new GameObject(source.name, asset);
			clone.tag = source.tag;
			clone.transform.localPosition = source.transform.localPosition;
			clone.transform.localRotation = source.transform.localRotation;
			clone.transform.localScale = source.transform.localScale;
			foreach (Component c in source.components)
			{
				if (c is Transform) continue;
				Component copy = (Component)c.MemberCopy();
				copy.gameObject = clone;
				MonoBehaviour s = copy as MonoBehaviour;
				if (s != null)
				{
					s.awoken = s.started = false;
					s.routines = new List<(System.Collections.IEnumerator, float)>();
				}
				clone.components.Add(copy);
			}
			foreach (Transform child in source.transform.children)
			{
				Transform t = Clone(child.gameObject, asset).transform;
				t.parentTransform = clone.transform;
				clone.transform.children.Add(t);
			}
			return clone;
		}

		// Takes a prefab and its children out of the scene.
		internal static void MakeAsset(GameObject g)
		{
			scene.Remove(g);
			foreach (Transform child in g.transform.children) MakeAsset(child.gameObject);
		}

		static void Kill(GameObject g)
		{
			if (g.destroyed) return;
			g.destroyed = true;
			scene.Remove(g);
			foreach (Transform child in g.transform.children.ToArray()) Kill(child.gameObject);
			if (g.transform.parentTransform != null) g.transform.parentTransform.children.Remove(g.transform);
		}

		static List<MonoBehaviour> Scripts()
		{
			return new List<MonoBehaviour>(Object.FindObjectsOfType<MonoBehaviour>());
		}

		static void Call(string message)
		{
			foreach (MonoBehaviour s in Scripts())
				if (s.enabled && s.started && !s.gameObject.destroyed) Send(s, message);
		}

		// The message methods are private, so they are found by name.
		static void Send(MonoBehaviour s, string message, params object[] args)
		{
			MethodInfo m;
			if (!messages.TryGetValue((s.GetType(), message), out m))
				messages[(s.GetType(), message)] = m = s.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m != null) m.Invoke(s, BindingFlags.DoNotWrapExceptions, null, args, null);
		}

		static void Physics()
		{
			float dt = Time.deltaTime;
			Collider[] colliders = Array.FindAll(Object.FindObjectsOfType<Collider>(), c => c.enabled);
			foreach (Rigidbody body in Object.FindObjectsOfType<Rigidbody>())
			{
				Vector3 p = body.transform.position;
				float ground = float.NegativeInfinity;
				if (body.useGravity)
				{
					foreach (Collider c in colliders)
					{
						Vector3 centre, half;
						Bounds(c, out centre, out half);
						float top = centre.y + half.y;
						if (!c.isTrigger && c.gameObject != body.gameObject && top <= p.y + 0.01f && top > ground
							&& Math.Abs(p.x - centre.x) <= half.x && Math.Abs(p.z - centre.z) <= half.z) ground = top;
					}
					body.velocity.y -= 9.81f * dt;
				}
				body.velocity = body.velocity * Math.Max(0, 1 - body.drag * dt);
				p = p + body.velocity * dt;
				if (p.y < ground)
				{
					p.y = ground;
					body.velocity.y = 0;
				}
				body.transform.position = p;
			}
			// A trigger on a rigidbody that starts to overlap another collider tells the scripts of both, once.
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
			foreach (Collider a in colliders)
			{
				if (!a.isTrigger || a.GetComponent<Rigidbody>() == null) continue;
				foreach (Collider b in colliders)
				{
					if (b.gameObject == a.gameObject || now.Contains((b, a)) || !Overlap(a, b)) continue;
					now.Add((a, b));
					if (touching.Contains((a, b)) || touching.Contains((b, a))) continue;
					foreach (Component c in a.gameObject.components.ToArray())
						if (c is MonoBehaviour) Send((MonoBehaviour)c, "OnTriggerEnter", b);
					foreach (Component c in b.gameObject.components.ToArray())
						if (c is MonoBehaviour) Send((MonoBehaviour)c, "OnTriggerEnter", a);
				}
			}
			touching = now;
		}

		// The axis-aligned bounds of the rotated, scaled box.
		static void Bounds(Collider c, out Vector3 centre, out Vector3 half)
		{
			Quaternion q = c.transform.rotation;
			Vector3 s = c.transform.localScale / 2;
			Vector3 a = q * new Vector3(s.x, 0, 0), b = q * new Vector3(0, s.y, 0), d = q * new Vector3(0, 0, s.z);
			half = new Vector3(Math.Abs(a.x) + Math.Abs(b.x) + Math.Abs(d.x), Math.Abs(a.y) + Math.Abs(b.y) + Math.Abs(d.y), Math.Abs(a.z) + Math.Abs(b.z) + Math.Abs(d.z));
			centre = c.transform.position;
		}

		static bool Overlap(Collider a, Collider b)
		{
			Vector3 ca, ha, cb, hb;
			Bounds(a, out ca, out ha);
			Bounds(b, out cb, out hb);
			return Math.Abs(ca.x - cb.x) < ha.x + hb.x && Math.Abs(ca.y - cb.y) < ha.y + hb.y && Math.Abs(ca.z - cb.z) < ha.z + hb.z;
		}
	}
}
