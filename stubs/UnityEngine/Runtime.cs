// Stand-in for the engine's (Unity 4) runtime services: Time, Application (scene loads through the host's builder),
// Input (the host presses a key for a frame; axes read 0), Screen (1280x720), QualitySettings, RenderSettings,
// SystemInfo, Physics (a ray hits colliders' boxes; nothing is simulated), Debug, Resources (missing art is a blank
// placeholder), PlayerPrefs and the yield instructions.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Time
	{
		public const float FrameSeconds = 1f / 60f;
		public static float timeScale = 1f;
		public static float fixedDeltaTime = 0.02f;
		public static float deltaTime { get; private set; }
		public static float time { get; private set; }
		public static float unscaledDeltaTime { get { return FrameSeconds; } }
		public static float realtimeSinceStartup { get; private set; }
		/// <summary>
		/// Returns the same value as time; Unity's timeSinceLevelLoad counts from the last level
		/// load.
		/// </summary>
		public static float timeSinceLevelLoad { get { return time; } }
		public static int frameCount { get { return Engine.FrameCount; } }
		/// <summary>
		/// Each frame counts as exactly 1/60 of a second, whatever the wall clock does, so
		/// deltaTime, time and realtimeSinceStartup are all simulated. In Unity they are measured,
		/// and realtimeSinceStartup follows real time.
		/// </summary>
		internal static void Advance()
		{
			deltaTime = FrameSeconds * timeScale;
			time += deltaTime;
			realtimeSinceStartup += FrameSeconds;
		}
		internal static void Reset() { time = 0f; deltaTime = 0f; timeScale = 1f; }
	}

	public enum RuntimePlatform { Android, IPhonePlayer, WindowsPlayer, OSXPlayer, LinuxPlayer, WindowsEditor, OSXEditor }
	public enum SystemLanguage { English, Korean, Japanese, ChineseSimplified, ChineseTraditional, German, French, Spanish, Russian, Unknown }
	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

	public static class Application
	{
		public static string loadedLevelName { get; internal set; }
		public static int loadedLevel { get; internal set; }
		public static bool isPlaying { get { return true; } }
		public static bool isEditor { get { return false; } }
		public static int targetFrameRate = 60;
		public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
		public static SystemLanguage systemLanguage = SystemLanguage.English;
		public static NetworkReachability internetReachability { get { return NetworkReachability.NotReachable; } }
		/// <summary>Every address opened, in order (nothing is opened for real).</summary>
		public static readonly List<string> OpenedURLs = new List<string>();
		public static bool QuitRequested { get; private set; }

		/// <summary>$GAME_DATA_DIR when set, else a folder in the user's home.</summary>
		public static string persistentDataPath
		{
			get
			{
				string dir = Environment.GetEnvironmentVariable("GAME_DATA_DIR");
				if (string.IsNullOrEmpty(dir))
				{
					dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".game-data");
				}
				Directory.CreateDirectory(dir);
				return dir;
			}
		}

		public static void LoadLevel(string name) { Engine.RequestLoad(name); }
		public static AsyncOperation LoadLevelAsync(string name) { return Engine.RequestLoadAsync(name); }
		public static bool CanStreamedLevelBeLoaded(string name) { return Engine.SceneExists(name); }
		public static void OpenURL(string url) { OpenedURLs.Add(url); }
		/// <summary>
		/// Only sets QuitRequested; Unity's Quit ends the player.
		/// </summary>
		public static void Quit() { QuitRequested = true; }
	}

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float mSeconds;
		public WaitForSeconds(float seconds) { mSeconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction { }
	public sealed class WaitForFixedUpdate : YieldInstruction { }

	/// <summary>A scene load in the background: progress rises over a few frames, then the scene is made.</summary>
	public class AsyncOperation : YieldInstruction
	{
		internal string mLevel;
		internal float mProgress;
		internal bool mDone;
		public bool allowSceneActivation = true;
		public int priority;
		public bool isDone { get { return mDone; } }
		public float progress { get { return mProgress; } }
		internal void Tick() { mProgress = Math.Min(0.9f, mProgress + 0.3f); }
	}

	public enum KeyCode
	{
		None, Backspace, Tab, Return, Escape, Space, A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		UpArrow, DownArrow, RightArrow, LeftArrow, LeftShift, RightShift, LeftControl, RightControl, JoystickButton0, JoystickButton1
	}

	public static class Input
	{
		private static readonly HashSet<KeyCode> sDown = new HashSet<KeyCode>();
		private static readonly HashSet<string> sButtons = new HashSet<string>();
		public static bool multiTouchEnabled;
		public static int touchCount { get { return 0; } }
		public static Vector3 mousePosition { get { return Vector3.zero; } }
		public static Vector3 acceleration { get { return Vector3.zero; } }

		/// <summary>Presses a key for the next frame (the host's key command).</summary>
		public static void PressKey(KeyCode key) { sDown.Add(key); }
		/// <summary>Holds a named button down until released (the host or a test).</summary>
		public static void SetButton(string name, bool down) { if (down) sButtons.Add(name); else sButtons.Remove(name); }
		/// <summary>
		/// GetKeyDown and GetKey read the same set, which EndFrame clears, so a pressed key counts
		/// as held for one frame only. GetKeyUp never fires, whereas Unity reports the frame the
		/// key is released.
		/// </summary>
		public static bool GetKeyDown(KeyCode key) { return sDown.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return false; }
		public static bool GetKey(KeyCode key) { return sDown.Contains(key); }
		public static bool GetButton(string name) { return sButtons.Contains(name); }
		/// <summary>
		/// Same as GetButton, so it stays true on every frame the button is held; Unity's
		/// GetButtonDown is true only on the first of those frames.
		/// </summary>
		public static bool GetButtonDown(string name) { return sButtons.Contains(name); }
		public static float GetAxis(string name) { return 0f; }
		public static float GetAxisRaw(string name) { return 0f; }
		public static bool GetMouseButton(int b) { return false; }
		public static bool GetMouseButtonDown(int b) { return false; }
		internal static void EndFrame() { sDown.Clear(); }
		internal static void Reset() { sDown.Clear(); sButtons.Clear(); }
	}

	public static class SleepTimeout { public const int NeverSleep = -1; public const int SystemSetting = -2; }

	public static class Screen
	{
		public static int width { get { return 1280; } }
		public static int height { get { return 720; } }
		public static float dpi { get { return 160f; } }
		public static int sleepTimeout = SleepTimeout.SystemSetting;
		public static bool fullScreen = true;
	}

	public static class QualitySettings
	{
		public static readonly string[] names = { "Fastest", "Fast", "Simple", "Good", "Beautiful", "Fantastic" };
		private static int sLevel = 3;
		public static float shadowDistance = 40f;
		public static float lodBias = 1f;
		public static int antiAliasing;
		public static int vSyncCount;
		public static int GetQualityLevel() { return sLevel; }
		public static void SetQualityLevel(int index) { sLevel = index; }
		public static void SetQualityLevel(int index, bool applyExpensiveChanges) { sLevel = index; }
	}

	public enum FogMode { Linear = 1, Exponential, ExponentialSquared }

	public static class RenderSettings
	{
		public static Color ambientLight = Color.gray;
		public static bool fog;
		public static Color fogColor = Color.gray;
		public static float fogDensity;
	}

	public static class SystemInfo
	{
		public static int systemMemorySize { get { return 4096; } }
		public static int graphicsMemorySize { get { return 1024; } }
		public static string graphicsDeviceName { get { return "Stand-in"; } }
		public static int processorCount { get { return Environment.ProcessorCount; } }
		public static int graphicsShaderLevel { get { return 30; } }
		public static int graphicsPixelFillrate { get { return -1; } }
		public static string deviceUniqueIdentifier { get { return "stand-in-device"; } }
		public static string deviceModel { get { return "Stand-in"; } }
	}

	/// <summary>The immediate-mode GUI draws nothing.</summary>
	public static class GUI
	{
		public static void Label(Rect position, string text) { }
	}

	public static class Debug
	{
		/// <summary>Whether log lines are written to the console (the host turns it on with GAME_LOG=1).</summary>
		public static bool Verbose = Environment.GetEnvironmentVariable("GAME_LOG") == "1";
		public static readonly List<string> Errors = new List<string>();
		public static void Log(object message) { if (Verbose) Console.Error.WriteLine(message); }
		public static void Log(object message, Object context) { Log(message); }
		public static void LogWarning(object message) { Log(message); }
		public static void LogWarning(object message, Object context) { Log(message); }
		public static void LogError(object message) { Errors.Add(Convert.ToString(message)); Log(message); }
		public static void LogError(object message, Object context) { LogError(message); }
		public static void LogException(Exception e) { LogError(e.ToString()); }
		public static void DrawLine(Vector3 a, Vector3 b) { }
		public static void DrawLine(Vector3 a, Vector3 b, Color c) { }
		public static void DrawRay(Vector3 a, Vector3 d) { }
		public static void DrawRay(Vector3 a, Vector3 d, Color c) { }
		public static void Break() { }
		public static bool isDebugBuild { get { return false; } }
	}

	public static class Resources
	{
		/// <summary>Missing art and prefabs are blank placeholders of the asked type; a GameObject is named after the path.</summary>
		public static Object Load(string path) { return Load(path, typeof(GameObject)); }
		public static Object Load(string path, Type type)
		{
			if (type == typeof(GameObject) || type == typeof(Object))
			{
				return Engine.Asset(path, () => new GameObject(path.Substring(path.LastIndexOf('/') + 1)) { isPlaceholder = true });
			}
			if (typeof(Component).IsAssignableFrom(type))
			{
				GameObject go = (GameObject)Load(path, typeof(GameObject));
				return go.GetComponent(type);
			}
			// Any other type gets a new instance on every call. Unity hands back the same loaded
			// asset each time, and null when the path has no asset.
			Object o = (Object)Activator.CreateInstance(type);
			o.name = path.Substring(path.LastIndexOf('/') + 1);
			return o;
		}
		public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }
		public static void UnloadAsset(Object o) { }
		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { mDone = true, mProgress = 1f }; }
		public static Object[] FindObjectsOfTypeAll(Type type) { return Engine.FindObjects(type, true).ToArray(); }
	}

	/// <summary>Preferences kept in a plain file under persistentDataPath, so they survive a restart.</summary>
	public static class PlayerPrefs
	{
		private static Dictionary<string, string> sValues;
		private static string FilePath { get { return Path.Combine(Application.persistentDataPath, "playerprefs.txt"); } }
		private static Dictionary<string, string> Values
		{
			get
			{
				if (sValues == null)
				{
					sValues = new Dictionary<string, string>();
					if (File.Exists(FilePath))
					{
						foreach (string line in File.ReadAllLines(FilePath))
						{
							int i = line.IndexOf('=');
							if (i > 0) sValues[Uri.UnescapeDataString(line.Substring(0, i))] = Uri.UnescapeDataString(line.Substring(i + 1));
						}
					}
				}
				return sValues;
			}
		}
		public static void Forget() { sValues = null; }
		public static bool HasKey(string key) { return Values.ContainsKey(key); }
		public static string GetString(string key, string def = "") { string v; return Values.TryGetValue(key, out v) ? v : def; }
		/// <summary>
		/// Values are stored without a type, so GetInt parses whatever text the key holds and
		/// throws FormatException on text that is not an integer. Unity returns the default when a
		/// key was stored as another type.
		/// </summary>
		public static int GetInt(string key, int def = 0) { string v; return Values.TryGetValue(key, out v) ? int.Parse(v) : def; }
		public static float GetFloat(string key, float def = 0f) { string v; return Values.TryGetValue(key, out v) ? float.Parse(v, System.Globalization.CultureInfo.InvariantCulture) : def; }
		/// <summary>
		/// Each set rewrites the whole file at once; Unity keeps changes in memory until Save is
		/// called or the player quits.
		/// </summary>
		public static void SetString(string key, string v) { Values[key] = v; Save(); }
		public static void SetInt(string key, int v) { SetString(key, v.ToString()); }
		public static void SetFloat(string key, float v) { SetString(key, v.ToString(System.Globalization.CultureInfo.InvariantCulture)); }
		public static void DeleteKey(string key) { Values.Remove(key); Save(); }
		public static void DeleteAll() { Values.Clear(); Save(); }
		public static void Save()
		{
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, string> p in Values) lines.Add(Uri.EscapeDataString(p.Key) + "=" + Uri.EscapeDataString(p.Value));
			File.WriteAllLines(FilePath, lines);
		}
	}

	public struct RaycastHit
	{
		public Vector3 point;
		public Vector3 normal;
		public float distance;
		public Collider collider;
		public Transform transform { get { return collider == null ? null : collider.transform; } }
		public Rigidbody rigidbody { get { return collider == null ? null : collider.attachedRigidbody; } }
	}

	public struct Ray
	{
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
	}

	/// <summary>
	/// No physics is simulated. A ray hits the nearest enabled, solid collider of an active object on the masked layers,
	/// each taken as a box in its object's space (a box collider's own, else a unit box); as in the engine, a collider the
	/// ray starts inside is not hit.
	/// </summary>
	public static class Physics
	{
		public const int DefaultRaycastLayers = ~(1 << 2);
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);
		public static bool Raycast(Vector3 origin, Vector3 direction) { RaycastHit hit; return Raycast(origin, direction, out hit, Mathf.Infinity, DefaultRaycastLayers); }
		public static bool Raycast(Vector3 origin, Vector3 direction, float distance) { RaycastHit hit; return Raycast(origin, direction, out hit, distance, DefaultRaycastLayers); }
		public static bool Raycast(Vector3 origin, Vector3 direction, float distance, int mask) { RaycastHit hit; return Raycast(origin, direction, out hit, distance, mask); }
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit) { return Raycast(origin, direction, out hit, Mathf.Infinity, DefaultRaycastLayers); }
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float distance) { return Raycast(origin, direction, out hit, distance, DefaultRaycastLayers); }
		public static bool Raycast(Ray ray, out RaycastHit hit, float distance) { return Raycast(ray.origin, ray.direction, out hit, distance, DefaultRaycastLayers); }
		public static bool Raycast(Ray ray, out RaycastHit hit, float distance, int mask) { return Raycast(ray.origin, ray.direction, out hit, distance, mask); }

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float distance, int mask)
		{
			hit = new RaycastHit { distance = distance };
			Vector3 dir = direction.normalized;
			foreach (Collider c in Object.FindObjectsOfType<Collider>())
			{
				if (!c.enabled || c.isTrigger || (mask & (1 << c.gameObject.layer)) == 0)
				{
					continue;
				}
				// Slab test in the collider's space, where a step along the ray is still a world distance: the ray enters
				// the box at the latest of the three entries, through that axis's face.
				BoxCollider box = c as BoxCollider;
				Vector3 min = box == null ? Vector3.one * -0.5f : box.center - box.size * 0.5f, max = min + (box == null ? Vector3.one : box.size);
				Vector3 o = c.transform.InverseTransformPoint(origin), d = c.transform.InverseTransformPoint(origin + dir) - o;
				float enter = float.NegativeInfinity, exit = hit.distance;
				int axis = -1;
				bool miss = false;
				for (int i = 0; i < 3; i++)
				{
					if (Mathf.Abs(d[i]) < 1e-6f)
					{
						miss |= o[i] < min[i] || o[i] > max[i];
						continue;
					}
					float t1 = (min[i] - o[i]) / d[i], t2 = (max[i] - o[i]) / d[i];
					if (Mathf.Min(t1, t2) > enter)
					{
						enter = Mathf.Min(t1, t2);
						axis = i;
					}
					exit = Mathf.Min(exit, Mathf.Max(t1, t2));
				}
				if (!miss && axis >= 0 && enter >= 0f && enter <= exit)
				{
					Vector3 normal = Vector3.zero;
					normal[axis] = -Mathf.Sign(d[axis]);
					hit = new RaycastHit { point = origin + dir * enter, normal = c.transform.TransformDirection(normal), distance = enter, collider = c };
				}
			}
			return hit.collider != null;
		}

		/// <summary>
		/// Always empty here, and OverlapSphere below likewise; Unity returns every collider hit or
		/// overlapped.
		/// </summary>
		public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float distance) { return new RaycastHit[0]; }
		public static Collider[] OverlapSphere(Vector3 p, float r) { return new Collider[0]; }
		public static void IgnoreCollision(Collider a, Collider b) { }
		public static void IgnoreCollision(Collider a, Collider b, bool ignore) { }
		public static void IgnoreLayerCollision(int a, int b, bool ignore) { }
	}
}
