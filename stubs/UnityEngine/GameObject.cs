// Stand-in for the engine's (Unity 4) GameObject: components, activation, Find, messages by reflection.
// A name that nobody made is made blank on its first look-up (a placeholder for the missing scene), and a
// component asked of such a placeholder is added to it then.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Keeps a component list whose first entry is the Transform made in the constructor, registers
	/// itself with Engine, and passes activation changes and new components to Engine so Awake,
	/// OnEnable and OnDisable run. A placeholder adds any fillable component that is asked of it.
	/// </summary>
	public sealed class GameObject : Object
	{
		internal readonly List<Component> mComponents = new List<Component>();
		internal bool mActiveSelf = true;
		internal bool mKeepOnLoad;
		internal bool mIsAsset;
		/// <summary>Made blank for scene content that nobody made; filled with what is asked of it.</summary>
		public bool isPlaceholder { get; internal set; }
		public string tag = "Untagged";
		public int layer;
		public bool isStatic;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name, params Type[] components)
		{
			this.name = name;
			Transform t = new Transform();
			t.mGameObject = this;
			mComponents.Add(t);
			Engine.Register(this);
			foreach (Type c in components)
			{
				AddComponent(c);
			}
		}

		public Transform transform { get { return (Transform)mComponents[0]; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return mActiveSelf; } }
		public bool active { get { return activeInHierarchy; } set { SetActive(value); } }
		public bool activeInHierarchy
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent)
				{
					if (!t.gameObject.mActiveSelf)
					{
						return false;
					}
				}
				return !mDestroyed && !transform.root.gameObject.mIsAsset;
			}
		}

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public Light light { get { return GetComponent<Light>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public GUIText guiText { get { return GetComponent<GUIText>(); } }

		public void SetActive(bool value)
		{
			if (mActiveSelf == value)
			{
				return;
			}
			bool parentActive = transform.parent == null || transform.parent.gameObject.activeInHierarchy;
			if (!value && parentActive)
			{
				Engine.Deactivating(this);
			}
			mActiveSelf = value;
			if (value && parentActive)
			{
				Engine.Activated(this);
			}
		}

		public void SetActiveRecursively(bool value)
		{
			foreach (Transform t in transform.AllDescendants())
			{
				t.gameObject.mActiveSelf = t.gameObject == this ? t.gameObject.mActiveSelf : value;
			}
			mActiveSelf = !value;
			SetActive(value);
		}

		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			c.mGameObject = this;
			mComponents.Add(c);
			Engine.ComponentAdded(c);
			return c;
		}
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(string type) { return AddComponent(Engine.FindType(type)); }

		public Component GetComponent(Type type)
		{
			foreach (Component c in mComponents)
			{
				if (type.IsInstanceOfType(c) && !c.mDestroyed)
				{
					return c;
				}
			}
			// On a placeholder a missing component is added and returned, where Unity's
			// GetComponent returns null.
			return isPlaceholder && Engine.CanFill(type) ? AddComponent(Engine.Concrete(type)) : null;
		}
		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }
		public Component GetComponent(string type) { Type t = Engine.FindType(type); return t == null ? null : GetComponent(t); }

		public Component[] GetComponents(Type type) { return mComponents.Where(c => type.IsInstanceOfType(c) && !c.mDestroyed).ToArray(); }
		public T[] GetComponents<T>() where T : Component { return mComponents.OfType<T>().Where(c => !c.mDestroyed).ToArray(); }

		public Component[] GetComponentsInChildren(Type type, bool includeInactive)
		{
			List<Component> found = new List<Component>();
			foreach (Transform t in transform.AllDescendants())
			{
				if (includeInactive || t.gameObject.activeInHierarchy)
				{
					found.AddRange(t.gameObject.mComponents.Where(c => type.IsInstanceOfType(c) && !c.mDestroyed));
				}
			}
			if (found.Count == 0 && isPlaceholder && Engine.CanFill(type))
			{
				found.Add(AddComponent(Engine.Concrete(type)));
			}
			return found.ToArray();
		}
		public Component[] GetComponentsInChildren(Type type) { return GetComponentsInChildren(type, false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) where T : Component { return GetComponentsInChildren(typeof(T), includeInactive).Cast<T>().ToArray(); }
		public T[] GetComponentsInChildren<T>() where T : Component { return GetComponentsInChildren<T>(false); }
		public Component GetComponentInChildren(Type type) { return GetComponentsInChildren(type, false).FirstOrDefault(); }
		public T GetComponentInChildren<T>() where T : Component { return (T)GetComponentInChildren(typeof(T)); }
		public T GetComponentInChildren<T>(bool includeInactive) where T : Component { return GetComponentsInChildren<T>(includeInactive).FirstOrDefault(); }
		public T GetComponentInParent<T>() where T : Component
		{
			for (Transform t = transform; t != null; t = t.parent)
			{
				T c = t.gameObject.mComponents.OfType<T>().FirstOrDefault(x => !x.mDestroyed);
				if (c != null)
				{
					return c;
				}
			}
			return null;
		}

		public bool CompareTag(string t) { return tag == t; }

		public void SendMessage(string method) { SendMessage(method, null, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string method, object value) { SendMessage(method, value, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string method, SendMessageOptions options) { SendMessage(method, null, options); }
		public void SendMessage(string method, object value, SendMessageOptions options)
		{
			bool received = false;
			foreach (Component c in mComponents.ToArray())
			{
				if (c is MonoBehaviour && !c.mDestroyed)
				{
					received |= Engine.Call(c, method, value);
				}
			}
			if (!received && options == SendMessageOptions.RequireReceiver)
			{
				Debug.LogError("SendMessage " + method + " has no receiver on " + name);
			}
		}
		public void SendMessageUpwards(string method, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			for (Transform t = transform; t != null; t = t.parent)
			{
				// The options argument is ignored, so a missing receiver never logs here, unlike
				// Unity under RequireReceiver.
				t.gameObject.SendMessage(method, value, SendMessageOptions.DontRequireReceiver);
			}
		}
		public void BroadcastMessage(string method) { BroadcastMessage(method, null, SendMessageOptions.RequireReceiver); }
		public void BroadcastMessage(string method, object value) { BroadcastMessage(method, value, SendMessageOptions.RequireReceiver); }
		public void BroadcastMessage(string method, SendMessageOptions options) { BroadcastMessage(method, null, options); }
		public void BroadcastMessage(string method, object value, SendMessageOptions options)
		{
			foreach (Transform t in transform.AllDescendants())
			{
				if (t.gameObject.activeInHierarchy)
				{
					t.gameObject.SendMessage(method, value, SendMessageOptions.DontRequireReceiver);
				}
			}
		}

		/// <summary>Finds an active object by name or by a path of names ("/Root/Child"); one that nobody made is made blank.</summary>
		public static GameObject Find(string name)
		{
			string path = name.TrimStart('/');
			string[] parts = path.Split('/');
			foreach (GameObject root in Engine.Roots())
			{
				if (!root.activeInHierarchy)
				{
					continue;
				}
				if (parts.Length > 1 || name.StartsWith("/"))
				{
					if (root.name == parts[0])
					{
						Transform t = parts.Length == 1 ? root.transform : root.transform.FindNoFill(string.Join("/", parts, 1, parts.Length - 1));
						if (t != null && t.gameObject.activeInHierarchy)
						{
							return t.gameObject;
						}
					}
					continue;
				}
				foreach (Transform t in root.transform.AllDescendants())
				{
					if (t.name == name && t.gameObject.activeInHierarchy)
					{
						return t.gameObject;
					}
				}
			}
			// With no active match, a new placeholder root named by the first part is made instead
			// of returning null as Unity does.
			GameObject made = new GameObject(parts[0]) { isPlaceholder = true };
			return parts.Length == 1 ? made : made.transform.Find(string.Join("/", parts, 1, parts.Length - 1)).gameObject;
		}

		public static GameObject FindWithTag(string tag) { return FindGameObjectsWithTag(tag).FirstOrDefault(); }
		public static GameObject FindGameObjectWithTag(string tag) { return FindWithTag(tag); }
		public static GameObject[] FindGameObjectsWithTag(string tag) { return Engine.AllObjects().Where(g => g.tag == tag && g.activeInHierarchy).ToArray(); }

		public static GameObject CreatePrimitive(PrimitiveType type)
		{
			GameObject go = new GameObject(type.ToString());
			// Only a MeshFilter and a MeshRenderer are added; Unity's CreatePrimitive also adds a
			// collider.
			go.AddComponent<MeshFilter>();
			go.AddComponent<MeshRenderer>();
			return go;
		}
	}
}
