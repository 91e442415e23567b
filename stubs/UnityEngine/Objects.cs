// Stands in for the Unity engine's objects and components: game objects with their transforms, scripts,
// rigidbodies, box colliders, renderers and the legacy GUIText and GUITexture elements.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		public string name;

		public static T Instantiate<T>(T original) where T : Object
		{
			return Copy(original, false, new Vector3(), Quaternion.identity);
		}

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			return Copy(original, true, position, rotation);
		}

		// Clones the object with its children and components; a component comes back as its twin on the clone.
		static T Copy<T>(T original, bool place, Vector3 position, Quaternion rotation) where T : Object
		{
			Component part = original as Component;
			GameObject source = part != null ? part.gameObject : original as GameObject;
			GameObject clone = Engine.Clone(source, false);
			clone.name = source.name + "(Clone)";
			if (place)
			{
				clone.transform.position = position;
				clone.transform.rotation = rotation;
			}
			Engine.AwakeAll();
			return (T)(object)(part != null ? clone.components[source.components.IndexOf(part)] : clone);
		}

		// At the end of the frame once t seconds of game time have passed; a game object goes with its children.
		public static void Destroy(Object obj, float t = 0)
		{
			if (obj is GameObject) Engine.destroys.Add(((GameObject)obj, Time.time + t));
		}

		public static T[] FindObjectsOfType<T>() where T : Object
		{
			List<T> found = new List<T>();
			foreach (GameObject g in Engine.scene)
				foreach (Component c in g.components)
					if (c is T) found.Add((T)(object)c);
			return found.ToArray();
		}

		internal Object MemberCopy() { return (Object)MemberwiseClone(); }
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public Transform transform;
		internal List<Component> components = new List<Component>();
		internal bool destroyed;

		public GameObject(string name) : this(name, false) { }

		// An asset (a prefab) is not part of the scene: nothing finds, updates or touches it.
		internal GameObject(string name, bool asset)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			if (!asset) Engine.scene.Add(this);
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		public T GetComponent<T>() where T : class
		{
			foreach (Component c in components)
				if (c is T) return c as T;
			return null;
		}

		public static GameObject Find(string name)
		{
			return Engine.scene.Find(g => g.name == name);
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			return Engine.scene.FindAll(g => g.tag == tag).ToArray();
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;

		public Transform transform { get { return gameObject.transform; } }

		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }

		public T GetComponent<T>() where T : class { return gameObject.GetComponent<T>(); }
	}

	// A child's world position and rotation follow its parent's.
	public class Transform : Component
	{
		internal Vector3 localPosition;
		internal Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = new Vector3(1, 1, 1);
		internal Transform parentTransform;
		internal List<Transform> children = new List<Transform>();

		public Vector3 position
		{
			get { return parentTransform == null ? localPosition : parentTransform.position + parentTransform.rotation * localPosition; }
			set { localPosition = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position); }
		}

		public Quaternion rotation
		{
			get { return parentTransform == null ? localRotation : parentTransform.rotation * localRotation; }
			set { localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
		}

		public Vector3 right { get { return rotation * new Vector3(1, 0, 0); } }

		// Keeps the world position and rotation, as the engine does.
		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				Vector3 p = position;
				Quaternion r = rotation;
				if (parentTransform != null) parentTransform.children.Remove(this);
				parentTransform = value;
				if (value != null) value.children.Add(this);
				position = p;
				rotation = r;
			}
		}

		// In local space.
		public void Rotate(Vector3 eulers)
		{
			localRotation = localRotation * Quaternion.Euler(eulers.x, eulers.y, eulers.z);
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;
		internal List<(IEnumerator routine, float due)> routines = new List<(IEnumerator, float)>();

		public static void print(object message)
		{
			System.Console.WriteLine(message);
		}

		// Runs to its first yield now, then on from the frame in which its wait ends.
		public void StartCoroutine(IEnumerator routine)
		{
			if (!routine.MoveNext()) return;
			WaitForSeconds wait = routine.Current as WaitForSeconds;
			routines.Add((routine, Time.time + (wait != null ? wait.seconds : 0)));
		}

		internal void Resume()
		{
			foreach ((IEnumerator routine, float due) r in routines.ToArray())
				if (r.due <= Time.time && !gameObject.destroyed)
				{
					routines.Remove(r);
					StartCoroutine(r.routine);
				}
		}
	}

	public class WaitForSeconds
	{
		internal float seconds;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public Vector3 centerOfMass;
		public float mass = 1;
		public float drag;
		public bool useGravity = true;

		public void AddForce(Vector3 force)
		{
			velocity = velocity + force / mass * Time.deltaTime;
		}
	}

	// A box of one unit a side about the object's position, scaled by its localScale.
	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
	}

	public class Renderer : Component
	{
		public bool enabled = true;
	}

	public class GUIText : Behaviour
	{
		public string text = "";
		public int fontSize;
	}

	// Placed by transform.position in fractions of the screen, then pixelInset in pixels from the bottom left.
	public class GUITexture : Behaviour
	{
		public Rect pixelInset;

		public Rect GetScreenRect()
		{
			Vector3 p = transform.position;
			return new Rect(p.x * Screen.width + pixelInset.x, p.y * Screen.height + pixelInset.y, pixelInset.width, pixelInset.height);
		}

		public bool HitTest(Vector3 screenPosition)
		{
			return GetScreenRect().Contains(screenPosition);
		}
	}

	public class Texture : Object { }

	public class Texture2D : Texture { }
}
