// Stand-in for the Unity engine, which can't be had here: the members the game calls, plus the
// host's part that Unity plays (object life cycle, copies made by Instantiate). Not Unity's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class ExecuteInEditMode : Attribute { }

	public class Object
	{
		public string name;

		public static implicit operator bool(Object o) { return o != null; }

		// The copy is a live scene object: its components wake at once when it is active.
		public static Object Instantiate(Object original)
		{
			GameObject copy = ((GameObject)original).Copy(null);
			copy.name = original.name + "(Clone)";
			copy.Enter();
			if(copy.activeInHierarchy) copy.Wake();
			return copy;
		}
	}

	public class GameObject : Object
	{
		internal static List<GameObject> scene = new List<GameObject>();
		List<Component> components = new List<Component>();
		bool in_scene;
		public Transform transform;
		public bool activeSelf { get; private set; } = true;
		public bool activeInHierarchy { get { return in_scene && activeSelf && (!transform.parent || transform.parent.gameObject.activeInHierarchy); } }

		public GameObject(string name) : this(name, true) { }

		// Objects outside the scene (prefab templates) are never found and never run.
		internal GameObject(string name, bool in_scene)
		{
			this.name = name;
			transform = (Transform)Attach(new Transform());
			if(in_scene) Enter();
		}

		public static GameObject Find(string name) { return scene.Find(go => go.name == name && go.activeInHierarchy); }

		public T AddComponent<T>() where T : Component, new() { return (T)Attach(new T()); }

		public T GetComponent<T>()
		{
			foreach(Component c in components)
				if(c is T found) return found;
			return default(T);
		}

		internal T GetComponentInChildren<T>()
		{
			T found = GetComponent<T>();
			for(int i = 0; found == null && i < transform.children.Count; i++)
				found = transform.children[i].gameObject.GetComponentInChildren<T>();
			return found;
		}

		public void SetActive(bool value)
		{
			bool was_active = activeInHierarchy;
			activeSelf = value;
			if(!was_active && activeInHierarchy) Wake();
		}

		internal Component Attach(Component c)
		{
			c.gameObject = this;
			components.Add(c);
			if(transform && activeInHierarchy) c.Wake();
			return c;
		}

		internal void Enter()
		{
			in_scene = true;
			scene.Add(this);
			foreach(Transform child in transform.children) child.gameObject.Enter();
		}

		internal void Wake()
		{
			foreach(Component c in components.ToArray()) c.Wake();
			foreach(Transform child in transform.children.ToArray())
				if(child.gameObject.activeSelf) child.gameObject.Wake();
		}

		// Components are new ones of the same types, given the fields that Unity would serialize
		// (values, strings and references to engine objects).
		internal GameObject Copy(Transform parent)
		{
			GameObject copy = new GameObject(name, false);
			copy.activeSelf = activeSelf;
			copy.transform.parent = parent;
			foreach(Component c in components)
			{
				Component c_copy = c is Transform ? copy.transform : copy.Attach((Component)Activator.CreateInstance(c.GetType()));
				foreach(FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
					if(f.FieldType.IsValueType || f.FieldType == typeof(string) || typeof(Object).IsAssignableFrom(f.FieldType))
						f.SetValue(c_copy, f.GetValue(c));
			}
			foreach(Transform child in transform.children) child.gameObject.Copy(copy.transform);
			return copy;
		}
	}

	public class Component : Object
	{
		bool awake;
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }

		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
		public T GetComponentInChildren<T>() { return gameObject.GetComponentInChildren<T>(); }

		// Awake once, then OnEnable on every activation, whether the script's methods are public or not.
		internal void Wake()
		{
			if(!awake) { awake = true; Call("Awake"); }
			Call("OnEnable");
		}

		void Call(string method)
		{
			MethodInfo m = GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if(m != null) m.Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null);
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		public void StartCoroutine(IEnumerator routine) { Time.Run(routine); }
	}

	// Positions add up along the hierarchy; no rotation or scale maths.
	public class Transform : Component
	{
		internal List<Transform> children = new List<Transform>();
		Transform _parent;
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Vector3 position
		{
			get { return _parent ? _parent.position + localPosition : localPosition; }
			set { localPosition = _parent ? value - _parent.position : value; }
		}

		// Keeps the world position, as Unity does.
		public Transform parent
		{
			get { return _parent; }
			set
			{
				Vector3 world = position;
				if(_parent) _parent.children.Remove(this);
				_parent = value;
				if(value) value.children.Add(this);
				position = world;
			}
		}

		public Transform FindChild(string name) { return children.Find(t => t.gameObject.name == name); }
	}
}
