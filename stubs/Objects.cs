// Stand-in for the Unity 4 engine's object model: Object, GameObject, Component, Transform,
// MonoBehaviour. Not the engine: a plain replacement with the members the game calls, doing the real
// work (hierarchy, activity, components, messages, coroutines, Invoke, Destroy).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;

		public static void Destroy(Object obj) { Destroy(obj, 0); }
		public static void Destroy(Object obj, float t)
		{
			if (obj != null)
				Engine.destroyQueue.Add(new KeyValuePair<double, Object>(Engine.time + t, obj));
		}
		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component).gameObject;
			go.kept = true;
		}
		/// <summary>The active objects of that type; for GameObject an array that is a GameObject[].</summary>
		public static Object[] FindObjectsOfType(Type type)
		{
			List<Object> found = new List<Object>();
			foreach (GameObject go in Engine.objects)
				if (go.activeInHierarchy) {
					if (type.IsInstanceOfType(go))
						found.Add(go);
					foreach (Component c in go.components)
						if (type.IsInstanceOfType(c))
							found.Add(c);
				}
			Object[] result = (Object[])Array.CreateInstance(type, found.Count);
			found.CopyTo(result);
			return result;
		}
	}

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool kept;
		bool active = true;
		public string tag = "Untagged";
		public readonly Transform transform;

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		/// <summary>
		/// This only sets the flag. Unity also calls OnEnable and OnDisable on the object's
		/// scripts.
		/// </summary>
		public void SetActive(bool value) { active = value; }

		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }
		public Component GetComponent(Type type)
		{
			foreach (Component c in components)
				if (type.IsInstanceOfType(c))
					return c;
			return null;
		}
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type)
		{
			foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (GetComponent(r.m_Type0) == null)
					AddComponent(r.m_Type0);
			Component c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		public static GameObject Find(string name)
		{
			// The name must match exactly. Unity's Find also accepts a path such as "a/b".
			return Engine.objects.Find(go => go.name == name && go.activeInHierarchy);
		}
		public static GameObject FindWithTag(string tag)
		{
			// A tag that matches no object gives null here. Unity throws when the tag is not
			// defined.
			return Engine.objects.Find(go => go.tag == tag && go.activeInHierarchy);
		}

		/// <summary>Calls the method on every script of this object that has it, private ones too.</summary>
		public void SendMessage(string methodName, SendMessageOptions options)
		{
			// The options are ignored, so a missing receiver passes silently. With
			// RequireReceiver, Unity logs an error.
			foreach (Component c in components.ToArray())
				if (c is MonoBehaviour)
					Engine.Call((MonoBehaviour)c, methodName);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		/// <summary>
		/// Read-only here, while Unity's Component.tag can also be set.
		/// </summary>
		public string tag { get { return gameObject.tag; } }
		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
	}

	/// <summary>Position and rotation are kept relative to the parent, so children follow it.</summary>
	public class Transform : Component
	{
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;

		/// <summary>Setting the parent keeps the world position and rotation.</summary>
		public Transform parent
		{
			get { return parentTransform; }
			set {
				Vector3 p = position;
				Quaternion r = rotation;
				if (parentTransform != null)
					parentTransform.children.Remove(this);
				parentTransform = value;
				if (value != null)
					value.children.Add(this);
				position = p;
				rotation = r;
			}
		}
		public Vector3 position
		{
			// There is no scale here, so a parent changes a child's world position by rotation and
			// offset only.
			get { return parentTransform == null ? localPosition : parentTransform.rotation * localPosition + parentTransform.position; }
			set { localPosition = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position); }
		}
		public Quaternion rotation
		{
			get { return parentTransform == null ? localRotation : parentTransform.rotation * localRotation; }
			set { localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
		}
		public Vector3 eulerAngles
		{
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler(value); }
		}
		public void LookAt(Transform target)
		{
			Vector3 d = target.position - position;
			if (d.magnitude > 1e-5f)
				rotation = Quaternion.LookRotation(d);
		}
		public Vector3 TransformDirection(float x, float y, float z) { return rotation * new Vector3(x, y, z); }
		/// <summary>A direct child by name, inactive ones too.</summary>
		public Transform FindChild(string name) { return children.Find(c => c.gameObject.name == name); }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			Engine.Routine r = new Engine.Routine { owner = this, body = routine };
			if (r.Step())
				Engine.routines.Add(r);
			// The returned Coroutine is not tied to the routine. A body that yields it resumes on
			// the next frame, whereas Unity waits for that coroutine to finish.
			return new Coroutine();
		}
		public void Invoke(string methodName, float time)
		{
			Engine.invokes.Add(new Engine.Pending { owner = this, method = methodName, due = Engine.time + time });
		}
		public static void print(object message) { Debug.Log(message); }
	}

	public class YieldInstruction { }
	public sealed class Coroutine : YieldInstruction { }
	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		public Type m_Type0;
		public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute { }
}
