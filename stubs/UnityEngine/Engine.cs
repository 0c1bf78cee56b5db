// Stand-in for the engine's (Unity 4) player loop. It runs the game's scripts and draws nothing, simulates no physics.
// Messages by reflection as the engine calls them (Awake, OnEnable, Start, Update, LateUpdate, FixedUpdate,
// OnDisable, OnDestroy), coroutines, Invoke, the end-of-frame Destroy, and scene loads through a builder the host sets.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Keeps every object, coroutine, Invoke timer and queued destroy in static lists shared by the
	/// whole process, which Reset clears. GameObject calls back into it as objects are made, given
	/// components or switched on and off. Step moves everything forward one frame, and Run repeats
	/// Step at sixty frames per game second: 0.5 seconds gives 30 frames, and 0 seconds still gives
	/// one.
	/// </summary>
	public static class Engine
	{
		private static readonly List<GameObject> sObjects = new List<GameObject>();
		private static readonly List<Coroutine> sCoroutines = new List<Coroutine>();
		private static readonly List<InvokeEntry> sInvokes = new List<InvokeEntry>();
		private static readonly List<KeyValuePair<Object, float>> sDestroyQueue = new List<KeyValuePair<Object, float>>();
		private static readonly Dictionary<string, MethodInfo> sMethods = new Dictionary<string, MethodInfo>();
		private static readonly Dictionary<string, GameObject> sAssets = new Dictionary<string, GameObject>();
		private static string sPendingLevel;
		private static AsyncOperation sPendingAsync;

		/// <summary>Makes what a scene would have started; set by the host. Gets the scene's name.</summary>
		public static Action<string> SceneBuilder;
		/// <summary>Tells whether a scene exists; set by the host.</summary>
		public static Func<string, bool> SceneExists = name => true;
		public static int FrameCount { get; private set; }

		private class InvokeEntry
		{
			public MonoBehaviour Owner;
			public string Method;
			public float Due;
			public float Rate;
		}

		/// <summary>Forgets every object and timer and starts the clock again, as a fresh start of the player.</summary>
		public static void Reset()
		{
			foreach (GameObject root in Roots())
			{
				DestroyNow(root);
			}
			sObjects.Clear();
			sAssets.Clear();
			sCoroutines.Clear();
			sInvokes.Clear();
			sDestroyQueue.Clear();
			sPendingLevel = null;
			sPendingAsync = null;
			Time.Reset();
			Input.Reset();
			Application.loadedLevelName = string.Empty;
		}

		internal static void Register(GameObject go) { sObjects.Add(go); }

		/// <summary>A prefab or other asset: loaded once per path, outside every scene.</summary>
		internal static GameObject Asset(string path, Func<GameObject> make)
		{
			GameObject go;
			if (!sAssets.TryGetValue(path, out go) || go.mDestroyed)
			{
				go = make();
				sObjects.Remove(go);
				go.mIsAsset = true;
				sAssets[path] = go;
			}
			return go;
		}
		internal static IEnumerable<GameObject> AllObjects() { return sObjects.Where(g => !g.mDestroyed).ToArray(); }
		internal static IEnumerable<GameObject> Roots() { return sObjects.Where(g => !g.mDestroyed && g.transform.parent == null).ToArray(); }

		/// <summary>A type by name, first among the assemblies loaded beside the engine's (a run may load the game more than once).</summary>
		public static Type FindType(string name)
		{
			foreach (Assembly a in System.Runtime.Loader.AssemblyLoadContext.GetLoadContext(typeof(Engine).Assembly).Assemblies.Concat(AppDomain.CurrentDomain.GetAssemblies()))
			{
				Type t = a.GetType(name);
				if (t != null)
				{
					return t;
				}
			}
			return null;
		}

		internal static bool CanFill(Type type) { return typeof(Component).IsAssignableFrom(type) && type != typeof(Transform) && Concrete(type) != null; }
		internal static Type Concrete(Type type)
		{
			if (!type.IsAbstract && !type.IsInterface)
			{
				return type;
			}
			if (type == typeof(Renderer)) return typeof(MeshRenderer);
			if (type == typeof(Collider)) return typeof(BoxCollider);
			return null;
		}

		internal static MethodInfo FindMethod(Type type, string name)
		{
			string key = type.FullName + ":" + name;
			MethodInfo mi;
			if (!sMethods.TryGetValue(key, out mi))
			{
				for (Type t = type; t != null && mi == null; t = t.BaseType)
				{
					mi = t.GetMethods(BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.Where(m => m.Name == name && m.GetParameters().Length <= 1)
						.OrderBy(m => m.GetParameters().Length).FirstOrDefault();
				}
				sMethods[key] = mi;
			}
			return mi;
		}

		/// <summary>Calls a message on a component by reflection, as the engine does. Tells whether it had a receiver.</summary>
		public static bool Call(Component c, string method, object value = null)
		{
			MethodInfo mi = FindMethod(c.GetType(), method);
			if (mi == null)
			{
				return false;
			}
			object[] args = mi.GetParameters().Length == 0 ? null : new object[] { value };
			try
			{
				object r = mi.Invoke(mi.IsStatic ? null : c, args);
				if (r is IEnumerator && c is MonoBehaviour)
				{
					StartCoroutine((MonoBehaviour)c, (IEnumerator)r, method);
				}
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException);
			}
			return true;
		}

		internal static void ComponentAdded(Component c)
		{
			SerializedDefaults(c);
			Behaviour b = c as Behaviour;
			if (b != null && c.gameObject.activeInHierarchy)
			{
				Wake(b);
			}
		}

		/// <summary>Whether the engine's serializer keeps a script's field: public or [SerializeField], neither [NonSerialized] nor readonly.</summary>
		public static bool IsSerialized(FieldInfo f)
		{
			return (f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && !f.IsNotSerialized && !f.IsInitOnly;
		}

		/// <summary>A new script's serialized arrays and lists start empty, not null, as the engine's serializer makes them.</summary>
		private static void SerializedDefaults(Component c)
		{
			for (Type t = c.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (!IsSerialized(f) || f.GetValue(c) != null)
					{
						continue;
					}
					if (f.FieldType.IsArray && f.FieldType.GetArrayRank() == 1)
					{
						f.SetValue(c, Array.CreateInstance(f.FieldType.GetElementType(), 0));
					}
					else if (f.FieldType.IsGenericType && f.FieldType.GetGenericTypeDefinition() == typeof(List<>))
					{
						f.SetValue(c, Activator.CreateInstance(f.FieldType));
					}
				}
			}
		}

		private static void Wake(Behaviour b)
		{
			if (!b.mAwoken)
			{
				b.mAwoken = true;
				Call(b, "Awake");
			}
			if (b.enabled && !b.mDestroyed && b.gameObject.activeInHierarchy)
			{
				Call(b, "OnEnable");
			}
		}

		internal static void Activated(GameObject go)
		{
			foreach (Transform t in go.transform.AllDescendants())
			{
				if (t.gameObject.activeInHierarchy)
				{
					foreach (Behaviour b in t.gameObject.mComponents.OfType<Behaviour>().ToArray())
					{
						Wake(b);
					}
				}
			}
		}

		internal static void Deactivating(GameObject go)
		{
			foreach (Transform t in go.transform.AllDescendants())
			{
				if (t.gameObject.activeInHierarchy)
				{
					foreach (Behaviour b in t.gameObject.mComponents.OfType<Behaviour>().ToArray())
					{
						StopCoroutines(b as MonoBehaviour, c => true);
						if (b.enabled && b.mAwoken)
						{
							Call(b, "OnDisable");
						}
					}
				}
			}
		}

		internal static void ParentChanged(GameObject go, bool wasActive)
		{
			bool isActive = go.activeInHierarchy;
			if (wasActive && !isActive)
			{
				go.mActiveSelf = true;
				Deactivating(go);
			}
			else if (!wasActive && isActive)
			{
				Activated(go);
			}
		}

		internal static void QueueDestroy(Object o, float t) { sDestroyQueue.Add(new KeyValuePair<Object, float>(o, Time.time + t)); }

		internal static void DestroyNow(Object o)
		{
			GameObject go = o as GameObject;
			if (go == null)
			{
				Component c = (Component)o;
				if (c is Behaviour && c.gameObject.activeInHierarchy && ((Behaviour)c).enabled && ((Behaviour)c).mAwoken)
				{
					Call(c, "OnDisable");
				}
				if (c is Behaviour && ((Behaviour)c).mAwoken)
				{
					Call(c, "OnDestroy");
				}
				StopCoroutines(c as MonoBehaviour, x => true);
				CancelInvokes(c as MonoBehaviour, null);
				c.gameObject.mComponents.Remove(c);
				c.mDestroyed = true;
				return;
			}
			if (go.activeInHierarchy)
			{
				Deactivating(go);
			}
			foreach (Transform t in go.transform.AllDescendants().Reverse())
			{
				foreach (Component c in t.gameObject.mComponents.ToArray())
				{
					if (c is Behaviour && ((Behaviour)c).mAwoken)
					{
						Call(c, "OnDestroy");
					}
					StopCoroutines(c as MonoBehaviour, x => true);
					CancelInvokes(c as MonoBehaviour, null);
					c.mDestroyed = true;
				}
				t.gameObject.mDestroyed = true;
				sObjects.Remove(t.gameObject);
			}
			if (go.transform.parent != null)
			{
				go.transform.parent.mChildren.Remove(go.transform);
			}
		}

		public static List<Object> FindObjects(Type type, bool includeInactive)
		{
			List<Object> found = new List<Object>();
			foreach (GameObject go in sObjects.ToArray())
			{
				if (go.mDestroyed || (!includeInactive && !go.activeInHierarchy))
				{
					continue;
				}
				if (type.IsInstanceOfType(go))
				{
					found.Add(go);
				}
				foreach (Component c in go.mComponents)
				{
					if (type.IsInstanceOfType(c) && !c.mDestroyed)
					{
						found.Add(c);
					}
				}
			}
			return found;
		}

		// ---- Instantiate ----

		internal static Object Clone(Object original, Vector3? position, Quaternion? rotation, Transform parent)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			GameObject copy = CopyTree(source, null, map);
			foreach (KeyValuePair<Object, Object> pair in map.ToArray())
			{
				if (pair.Key is MonoBehaviour)
				{
					CopyFields(pair.Key, pair.Value, map);
				}
			}
			copy.name = source.name + "(Clone)";
			if (position.HasValue)
			{
				copy.transform.position = position.Value;
				copy.transform.rotation = rotation.Value;
			}
			if (copy.activeInHierarchy)
			{
				Activated(copy);
			}
			return original is GameObject ? copy : map[original];
		}

		private static GameObject CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject(source.name) { isPlaceholder = source.isPlaceholder, tag = source.tag, layer = source.layer };
			copy.mActiveSelf = parent == null ? source.mActiveSelf : source.mActiveSelf;
			if (parent != null)
			{
				copy.transform.Attach(parent);
			}
			Transform st = source.transform, ct = copy.transform;
			ct.localPosition = st.localPosition;
			ct.localRotation = st.localRotation;
			ct.localScale = st.localScale;
			map[source] = copy;
			map[st] = ct;
			foreach (Component c in source.mComponents)
			{
				if (c is Transform || c.mDestroyed)
				{
					continue;
				}
				Component cc = (Component)Activator.CreateInstance(c.GetType(), true);
				cc.mGameObject = copy;
				if (c is Behaviour)
				{
					((Behaviour)cc).enabled = ((Behaviour)c).enabled;
				}
				copy.mComponents.Add(cc);
				map[c] = cc;
				if (!(c is MonoBehaviour))
				{
					CopyFields(c, cc, map);
				}
			}
			foreach (Transform child in st.mChildren)
			{
				CopyTree(child.gameObject, ct, map);
			}
			return copy;
		}

		private static void CopyFields(object source, object target, Dictionary<Object, Object> map)
		{
			for (Type t = source.GetType(); t != null && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Object); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (source is MonoBehaviour ? !IsSerialized(f) : f.IsNotSerialized || f.IsInitOnly)
					{
						continue;
					}
					f.SetValue(target, CopyValue(f.GetValue(source), map));
				}
			}
		}

		private static object CopyValue(object v, Dictionary<Object, Object> map)
		{
			Object o = v as Object;
			if (!ReferenceEquals(o, null))
			{
				Object mapped;
				return map.TryGetValue(o, out mapped) ? mapped : o;
			}
			Array a = v as Array;
			if (a != null)
			{
				Array c = (Array)a.Clone();
				for (int i = 0; i < c.Length; i++) c.SetValue(CopyValue(c.GetValue(i), map), i);
				return c;
			}
			if (v is IList && v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>))
			{
				IList l = (IList)Activator.CreateInstance(v.GetType());
				foreach (object e in (IList)v) l.Add(CopyValue(e, map));
				return l;
			}
			return v;
		}

		// ---- Coroutines and Invoke ----

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string method)
		{
			Coroutine c = new Coroutine { mOwner = owner, mRoot = routine, mMethod = method };
			c.mStack.Push(routine);
			sCoroutines.Add(c);
			Advance(c);
			return c;
		}

		internal static void StopCoroutines(MonoBehaviour owner, Func<Coroutine, bool> which)
		{
			if (owner == null && ReferenceEquals(owner, null))
			{
				return;
			}
			foreach (Coroutine c in sCoroutines.Where(c => ReferenceEquals(c.mOwner, owner) && which(c)).ToArray())
			{
				c.mDone = true;
				sCoroutines.Remove(c);
			}
		}

		/// <summary>Runs a coroutine until its next wait.</summary>
		private static void Advance(Coroutine c)
		{
			c.mWait = null;
			while (!c.mDone)
			{
				if (c.mOwner.mDestroyed)
				{
					c.mDone = true;
					break;
				}
				IEnumerator top = c.mStack.Peek();
				bool more;
				try
				{
					more = top.MoveNext();
				}
				catch (Exception e)
				{
					Debug.LogException(e);
					more = false;
					c.mStack.Clear();
				}
				if (!more)
				{
					if (c.mStack.Count > 0)
					{
						c.mStack.Pop();
					}
					if (c.mStack.Count == 0)
					{
						c.mDone = true;
					}
					continue;
				}
				object y = top.Current;
				if (y is IEnumerator)
				{
					c.mStack.Push((IEnumerator)y);
					continue;
				}
				c.mWait = y ?? new object();
				if (y is WaitForSeconds)
				{
					c.mWaitUntil = Time.time + ((WaitForSeconds)y).mSeconds;
				}
				return;
			}
			sCoroutines.Remove(c);
		}

		private static bool Ready(Coroutine c, bool endOfFrame)
		{
			object w = c.mWait;
			if (w is WaitForEndOfFrame) return endOfFrame;
			if (endOfFrame) return false;
			if (w is WaitForSeconds) return Time.time >= c.mWaitUntil - 1e-5f;
			if (w is Coroutine) return ((Coroutine)w).mDone;
			if (w is AsyncOperation) return ((AsyncOperation)w).isDone;
			return true;
		}

		private static void RunCoroutines(bool endOfFrame)
		{
			foreach (Coroutine c in sCoroutines.ToArray())
			{
				if (!c.mDone && c.mWait != null && Ready(c, endOfFrame))
				{
					Advance(c);
				}
			}
		}

		internal static void AddInvoke(MonoBehaviour owner, string method, float time, float rate)
		{
			sInvokes.Add(new InvokeEntry { Owner = owner, Method = method, Due = Time.time + time, Rate = rate });
		}

		internal static void CancelInvokes(MonoBehaviour owner, string method)
		{
			sInvokes.RemoveAll(i => ReferenceEquals(i.Owner, owner) && (method == null || i.Method == method));
		}

		internal static bool IsInvoking(MonoBehaviour owner, string method)
		{
			return sInvokes.Any(i => ReferenceEquals(i.Owner, owner) && (method == null || i.Method == method));
		}

		private static void RunInvokes()
		{
			foreach (InvokeEntry i in sInvokes.ToArray())
			{
				if (!sInvokes.Contains(i) || Time.time < i.Due - 1e-5f)
				{
					continue;
				}
				if (i.Owner.mDestroyed)
				{
					sInvokes.Remove(i);
					continue;
				}
				if (i.Rate >= 0f)
				{
					i.Due += Math.Max(i.Rate, 1e-4f);
				}
				else
				{
					sInvokes.Remove(i);
				}
				// As in the engine, an invoke runs even while its object is switched off.
				Call(i.Owner, i.Method);
			}
		}

		// ---- The frame ----

		private static void CallAll(string method)
		{
			foreach (GameObject go in sObjects.ToArray())
			{
				if (go.mDestroyed || !go.activeInHierarchy)
				{
					continue;
				}
				foreach (Component c in go.mComponents.ToArray())
				{
					MonoBehaviour b = c as MonoBehaviour;
					if (b == null || !b.enabled || !b.mAwoken || !go.activeInHierarchy)
					{
						continue;
					}
					if (method == null)
					{
						if (!b.mStarted)
						{
							b.mStarted = true;
							Call(b, "Start");
						}
					}
					else if (b.mStarted)
					{
						Call(b, method);
					}
				}
			}
		}

		/// <summary>Runs one frame: Start, FixedUpdate, Update, coroutines, Invoke, LateUpdate, end of frame, Destroy, scene load.</summary>
		public static void Step()
		{
			FrameCount++;
			Time.Advance();
			CallAll(null);
			// FixedUpdate runs exactly once per frame here, whereas Unity runs it zero or more
			// times per frame to keep a fixed timestep.
			CallAll("FixedUpdate");
			CallAll("Update");
			// A coroutine started earlier in this frame, in Start or Update, that yielded null
			// resumes here in that same frame, because a null wait counts as ready at once; in
			// Unity it would resume only in the next frame.
			RunCoroutines(false);
			RunInvokes();
			CallAll("LateUpdate");
			RunCoroutines(true);
			Input.EndFrame();
			foreach (KeyValuePair<Object, float> d in sDestroyQueue.ToArray())
			{
				if (Time.time >= d.Value - 1e-5f)
				{
					sDestroyQueue.Remove(d);
					if (d.Key)
					{
						DestroyNow(d.Key);
					}
				}
			}
			if (sPendingAsync != null)
			{
				sPendingAsync.Tick();
				if (sPendingAsync.progress >= 0.9f && sPendingAsync.allowSceneActivation)
				{
					AsyncOperation op = sPendingAsync;
					sPendingAsync = null;
					LoadNow(op.mLevel);
					op.mDone = true;
					op.mProgress = 1f;
				}
			}
			if (sPendingLevel != null)
			{
				string level = sPendingLevel;
				sPendingLevel = null;
				LoadNow(level);
			}
		}

		/// <summary>Runs frames for the given seconds of game time.</summary>
		public static void Run(float seconds)
		{
			int frames = Math.Max(1, (int)Math.Ceiling(seconds * 60f - 1e-3f));
			for (int i = 0; i < frames; i++)
			{
				Step();
			}
		}

		internal static void RequestLoad(string level) { sPendingLevel = level; }

		internal static AsyncOperation RequestLoadAsync(string level)
		{
			sPendingAsync = new AsyncOperation { mLevel = level };
			return sPendingAsync;
		}

		/// <summary>Destroys every object not kept by DontDestroyOnLoad and has the host's builder make the scene.</summary>
		public static void LoadNow(string level)
		{
			foreach (GameObject root in Roots())
			{
				if (!root.mKeepOnLoad && !root.mDestroyed)
				{
					DestroyNow(root);
				}
			}
			sCoroutines.RemoveAll(c => c.mOwner.mDestroyed);
			Application.loadedLevelName = level;
			// loadedLevel counts loads here, one more for each load, and that count is passed to
			// OnLevelWasLoaded; in Unity both are the loaded scene's index in the build settings.
			Application.loadedLevel++;
			if (SceneBuilder != null)
			{
				SceneBuilder(level);
			}
			foreach (GameObject go in AllObjects())
			{
				if (go.activeInHierarchy)
				{
					foreach (MonoBehaviour b in go.mComponents.OfType<MonoBehaviour>().ToArray())
					{
						Call(b, "OnLevelWasLoaded", Application.loadedLevel);
					}
				}
			}
		}
	}
}
