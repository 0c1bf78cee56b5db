// Stand-in for the engine's (Unity 4) built-in components and assets: cameras, renderers, materials, textures,
// rigidbodies, colliders, lights, particles, audio sources, meshes, joints. They keep their values; nothing is drawn,
// simulated or heard.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		private static readonly List<Camera> sAll = new List<Camera>();
		public bool orthographic;
		public float orthographicSize = 1f;
		public float fieldOfView = 60f;
		public float nearClipPlane = 0.3f;
		public float farClipPlane = 1000f;
		public float depth;
		public int cullingMask = -1;
		public Color backgroundColor = Color.black;
		public Rect rect = new Rect(0, 0, 1, 1);
		/// <summary>
		/// This follows the whole screen and ignores rect, whereas Unity's default aspect follows
		/// the camera's viewport.
		/// </summary>
		public float aspect { get { return Screen.width / (float)Screen.height; } }
		public CameraClearFlags clearFlags;
		public RenderTexture targetTexture;
		public DepthTextureMode depthTextureMode;
		public float[] layerCullDistances = new float[32];
		public bool useOcclusionCulling = true;
		public bool layerCullSpherical;
		public int pixelWidth { get { return (int)(Screen.width * rect.width); } }
		public int pixelHeight { get { return (int)(Screen.height * rect.height); } }

		/// <summary>The first enabled camera tagged MainCamera.</summary>
		public static Camera main
		{
			get
			{
				foreach (Camera c in allCameras)
				{
					if (c.gameObject.tag == "MainCamera")
					{
						return c;
					}
				}
				return null;
			}
		}

		public static Camera[] allCameras { get { return Array.ConvertAll(Engine.FindObjects(typeof(Camera), false).ToArray(), o => (Camera)o); } }
		public static Camera current { get { return main; } }
		/// <summary>
		/// There is no projection, unlike Unity: the point's camera-local x and y become pixel
		/// offsets from the screen centre. For example, with the camera at the origin and unrotated
		/// on an 800x600 screen, (10, 5, 20) gives (410, 305, 20).
		/// </summary>
		public Vector3 WorldToScreenPoint(Vector3 p) { Vector3 l = transform.InverseTransformPoint(p); return new Vector3(Screen.width / 2f + l.x, Screen.height / 2f + l.y, l.z); }
		public Vector3 WorldToViewportPoint(Vector3 p) { Vector3 s = WorldToScreenPoint(p); return new Vector3(s.x / Screen.width, s.y / Screen.height, s.z); }
		public Vector3 ScreenToWorldPoint(Vector3 p) { return transform.TransformPoint(new Vector3(p.x - Screen.width / 2f, p.y - Screen.height / 2f, p.z)); }
		public Vector3 ViewportToWorldPoint(Vector3 p) { return ScreenToWorldPoint(new Vector3(p.x * Screen.width, p.y * Screen.height, p.z)); }
		/// <summary>
		/// The point is ignored, so every ray starts at the camera and runs along its forward,
		/// unlike Unity's ray through the given pixel.
		/// </summary>
		public Ray ScreenPointToRay(Vector3 p) { return new Ray(transform.position, transform.forward); }
		public void Render() { }
	}

	public enum CameraClearFlags { Skybox = 1, SolidColor, Depth, Nothing }
	[Flags] public enum DepthTextureMode { None = 0, Depth = 1, DepthNormals = 2 }

	public class Shader : Object
	{
		public static int globalMaximumLOD = int.MaxValue;
		public int maximumLOD = int.MaxValue;
		/// <summary>
		/// An unknown name still gives a new shader here, whereas Unity returns null.
		/// </summary>
		public static Shader Find(string name) { return new Shader { name = name }; }
		public static void SetGlobalColor(string name, Color c) { }
		public static void SetGlobalFloat(string name, float v) { }
		public static void SetGlobalTexture(string name, Texture t) { }
		public static int PropertyToID(string name) { return name.GetHashCode(); }
	}

	public class Material : Object
	{
		private readonly Dictionary<string, object> mValues = new Dictionary<string, object>();
		public Shader shader = new Shader();
		public int renderQueue = 2000;
		public Material() { }
		public Material(Shader shader) { this.shader = shader; }
		public Material(Material source) { shader = source.shader; name = source.name; foreach (KeyValuePair<string, object> p in source.mValues) mValues[p.Key] = p.Value; }
		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }
		/// <summary>
		/// These are plain values, not tied to _MainTex, so SetTextureOffset("_MainTex", v), stored
		/// under "_MainTex_ST", is not seen here, unlike in Unity.
		/// </summary>
		public Vector2 mainTextureOffset { get; set; }
		public Vector2 mainTextureScale { get; set; }
		/// <summary>
		/// Every name counts as present, even where Unity would answer false for a property the
		/// shader lacks.
		/// </summary>
		public bool HasProperty(string name) { return true; }
		public void SetColor(string name, Color c) { mValues[name] = c; }
		public Color GetColor(string name) { object v; return mValues.TryGetValue(name, out v) ? (Color)v : Color.white; }
		public void SetFloat(string name, float f) { mValues[name] = f; }
		public float GetFloat(string name) { object v; return mValues.TryGetValue(name, out v) ? (float)v : 0f; }
		public void SetTexture(string name, Texture t) { mValues[name] = t; }
		public Texture GetTexture(string name) { object v; return mValues.TryGetValue(name, out v) ? (Texture)v : null; }
		public void SetVector(string name, Vector4 v) { mValues[name] = v; }
		public void SetTextureOffset(string name, Vector2 v) { mValues[name + "_ST"] = v; }
		public void CopyPropertiesFromMaterial(Material m) { foreach (KeyValuePair<string, object> p in m.mValues) mValues[p.Key] = p.Value; }
	}

	public class PhysicMaterial : Object
	{
		public float dynamicFriction, staticFriction, bounciness;
	}

	public enum TextureFormat { Alpha8 = 1, ARGB4444, RGB24, RGBA32, ARGB32, RGB565 = 7, DXT1 = 10, DXT5 = 12, PVRTC_RGB4 = 32, ETC_RGB4 = 34 }
	public enum FilterMode { Point, Bilinear, Trilinear }
	public enum TextureWrapMode { Repeat, Clamp }

	public class Texture : Object
	{
		public virtual int width { get; set; }
		public virtual int height { get; set; }
		public FilterMode filterMode;
		public TextureWrapMode wrapMode;
		public int anisoLevel;
	}

	public class Texture2D : Texture
	{
		private Color[] mPixels;
		public Texture2D() : this(2, 2) { }
		public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, false) { }
		public Texture2D(int width, int height, TextureFormat format, bool mipmap) { this.width = width; this.height = height; mPixels = new Color[width * height]; }
		public void SetPixel(int x, int y, Color c) { mPixels[y * width + x] = c; }
		public Color GetPixel(int x, int y) { return mPixels[y * width + x]; }
		public void SetPixels(Color[] c) { mPixels = (Color[])c.Clone(); }
		public Color[] GetPixels() { return (Color[])mPixels.Clone(); }
		public void Apply() { }
		/// <summary>
		/// Nothing is decoded and the size stays the same, so any non-empty data gives true,
		/// whereas Unity returns false for data that is not an image and resizes to it.
		/// </summary>
		public bool LoadImage(byte[] data) { return data != null && data.Length > 0; }
		public byte[] EncodeToPNG() { return new byte[0]; }
		public void ReadPixels(Rect r, int x, int y) { }
		public bool Resize(int w, int h) { width = w; height = h; mPixels = new Color[w * h]; return true; }
	}

	public class Cubemap : Texture { }
	public class RenderTexture : Texture { public RenderTexture(int w, int h, int d) { width = w; height = h; } public RenderTexture() { } }

	public class LightmapData
	{
		public Texture2D lightmapFar, lightmapNear;
	}

	public static class LightmapSettings
	{
		public static LightmapData[] lightmaps = new LightmapData[0];
	}

	public class Mesh : Object
	{
		public Vector3[] vertices = new Vector3[0];
		public int[] triangles = new int[0];
		public Vector2[] uv = new Vector2[0];
		public Vector3[] normals = new Vector3[0];
		public Color[] colors = new Color[0];
		/// <summary>
		/// Normals and colors survive here, whereas Unity's Clear drops all vertex data.
		/// </summary>
		public void Clear() { vertices = new Vector3[0]; triangles = new int[0]; uv = new Vector2[0]; }
		public void RecalculateNormals() { }
		public void RecalculateBounds() { }
	}

	public class MeshFilter : Component
	{
		public Mesh mesh = new Mesh();
		public Mesh sharedMesh { get { return mesh; } set { mesh = value; } }
	}

	public class Renderer : Component
	{
		private Material[] mMaterials = { new Material() };
		public bool enabled = true;
		public bool castShadows, receiveShadows;
		public int lightmapIndex = -1;
		public bool isVisible { get { return enabled && gameObject.activeInHierarchy; } }
		/// <summary>
		/// The getter hands out the shared instance itself, which is also sharedMaterial, whereas
		/// Unity's material getter makes a copy for this renderer.
		/// </summary>
		public Material material { get { return mMaterials.Length > 0 ? mMaterials[0] : null; } set { if (mMaterials.Length == 0) mMaterials = new Material[1]; mMaterials[0] = value; } }
		public Material sharedMaterial { get { return material; } set { material = value; } }
		public Material[] materials { get { return mMaterials; } set { mMaterials = value; } }
		public Material[] sharedMaterials { get { return mMaterials; } set { mMaterials = value; } }
	}

	public class MeshRenderer : Renderer { }
	public class SkinnedMeshRenderer : Renderer { public Mesh sharedMesh; }
	public class LineRenderer : Renderer { public void SetPosition(int i, Vector3 p) { } public void SetVertexCount(int n) { } }
	public class TrailRenderer : Renderer { public float time; }

	public enum ForceMode { Force, Impulse, VelocityChange = 2, Acceleration = 5 }
	public enum RigidbodyInterpolation { None, Interpolate, Extrapolate }
	public enum CollisionDetectionMode { Discrete, Continuous, ContinuousDynamic }

	public class Rigidbody : Component
	{
		public Vector3 velocity, angularVelocity, centerOfMass, inertiaTensor;
		public float mass = 1f, drag, angularDrag = 0.05f, maxAngularVelocity = 7f;
		public bool isKinematic, useGravity = true, detectCollisions = true, freezeRotation;
		public RigidbodyInterpolation interpolation;
		public CollisionDetectionMode collisionDetectionMode;
		public Vector3 position { get { return transform.position; } set { transform.position = value; } }
		public Quaternion rotation { get { return transform.rotation; } set { transform.rotation = value; } }
		public void AddForce(Vector3 f) { }
		public void AddForce(Vector3 f, ForceMode mode) { }
		public void AddForceAtPosition(Vector3 f, Vector3 p) { }
		public void AddForceAtPosition(Vector3 f, Vector3 p, ForceMode mode) { }
		public void AddTorque(Vector3 t) { }
		public void AddTorque(Vector3 t, ForceMode mode) { }
		public void AddRelativeForce(Vector3 f) { }
		public void AddExplosionForce(float force, Vector3 p, float radius) { }
		public void AddExplosionForce(float force, Vector3 p, float radius, float up) { }
		public void MovePosition(Vector3 p) { transform.position = p; }
		public void MoveRotation(Quaternion r) { transform.rotation = r; }
		/// <summary>
		/// The angular velocity is ignored, unlike Unity, where a point off the centre of mass also
		/// moves with the spin.
		/// </summary>
		public Vector3 GetPointVelocity(Vector3 p) { return velocity; }
		public void Sleep() { }
		public void WakeUp() { }
	}

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		public PhysicMaterial material, sharedMaterial;
		public Rigidbody attachedRigidbody { get { return GetComponentInParent<Rigidbody>(); } }
		/// <summary>
		/// This is always a unit box at the transform's position, whatever the collider's size,
		/// centre or scale.
		/// </summary>
		public Bounds bounds { get { return new Bounds(transform.position, Vector3.one); } }
	}

	public class BoxCollider : Collider { public Vector3 center, size = Vector3.one; }
	public class SphereCollider : Collider { public Vector3 center; public float radius = 0.5f; }
	public class CapsuleCollider : Collider { public Vector3 center; public float radius = 0.5f, height = 2f; }
	public class MeshCollider : Collider { public Mesh sharedMesh; public bool convex; }
	public class CharacterController : Collider { public Vector3 velocity; }
	public class TerrainCollider : Collider { }

	public struct Bounds
	{
		public Vector3 center, size;
		public Bounds(Vector3 center, Vector3 size) { this.center = center; this.size = size; }
		public Vector3 extents { get { return size * 0.5f; } }
		public Vector3 min { get { return center - extents; } }
		public Vector3 max { get { return center + extents; } }
	}

	public struct ContactPoint
	{
		public Vector3 point, normal;
		public Collider thisCollider, otherCollider;
	}

	public class Collision
	{
		public Collider collider;
		public Vector3 relativeVelocity;
		public ContactPoint[] contacts = new ContactPoint[0];
		public Transform transform { get { return collider == null ? null : collider.transform; } }
		public GameObject gameObject { get { return collider == null ? null : collider.gameObject; } }
		public Rigidbody rigidbody { get { return collider == null ? null : collider.attachedRigidbody; } }
	}

	public struct JointSpring
	{
		public float spring, damper, targetPosition;
	}

	public class Joint : Component
	{
		public Rigidbody connectedBody;
		public Vector3 anchor, axis;
		public float breakForce = float.PositiveInfinity, breakTorque = float.PositiveInfinity;
	}

	public class HingeJoint : Joint
	{
		public JointSpring spring;
		public bool useSpring, useLimits, useMotor, autoConfigureConnectedAnchor = true;
		public float angle;
	}

	public class FixedJoint : Joint { }

	public enum LightType { Spot, Directional, Point }
	public enum LightShadows { None, Hard, Soft }

	public class Light : Behaviour
	{
		public Color color = Color.white;
		public float intensity = 1f, range = 10f, spotAngle = 30f;
		public LightType type = LightType.Point;
		public LightShadows shadows;
		public int cullingMask = -1;
	}

	public class LensFlare : Behaviour { public float brightness = 1f; public Color color = Color.white; }
	public class Flare : Object { }

	public class Projector : Behaviour
	{
		public Material material;
		public float nearClipPlane = 0.1f, farClipPlane = 100f, fieldOfView = 30f, aspectRatio = 1f, orthographicSize = 10f;
		public bool orthographic;
		public int ignoreLayers;
	}

	public class ParticleSystem : Component
	{
		private bool mPlaying;
		public bool loop = true;
		public bool playOnAwake = true;
		public float duration = 5f, startSpeed = 5f, startSize = 1f, startLifetime = 5f, emissionRate = 10f, playbackSpeed = 1f, startDelay;
		public Color startColor = Color.white;
		public bool enableEmission = true;
		public bool isPlaying { get { return mPlaying; } }
		public bool isStopped { get { return !mPlaying; } }
		public int particleCount { get { return 0; } }
		public void Play() { mPlaying = true; }
		public void Play(bool withChildren) { mPlaying = true; }
		public void Stop() { mPlaying = false; }
		public void Stop(bool withChildren) { mPlaying = false; }
		/// <summary>
		/// After Pause, isStopped reads true here, whereas in Unity a paused system is not stopped.
		/// </summary>
		public void Pause() { mPlaying = false; }
		public void Clear() { }
		public void Clear(bool withChildren) { }
		public void Emit(int count) { }
		public bool IsAlive() { return mPlaying; }
		public bool IsAlive(bool withChildren) { return mPlaying; }
		public void Simulate(float t) { }
	}

	public class ParticleEmitter : Component { public bool emit; public float minEmission, maxEmission; }

	public class AudioClip : Object { public float length; }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f, pitch = 1f, minDistance = 1f, maxDistance = 500f, time;
		public bool loop, mute, playOnAwake = true;
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; }
		public void PlayOneShot(AudioClip c) { }
		public void PlayOneShot(AudioClip c, float v) { }
		public void Stop() { isPlaying = false; }
		public void Pause() { isPlaying = false; }
	}

	public class AudioListener : Behaviour { public static float volume = 1f; public static bool pause; }

	public enum WrapMode { Default, Once, Loop = 2, PingPong = 4, ClampForever = 8 }

	public class AnimationState
	{
		public string name;
		public float speed = 1f, time, length = 1f, normalizedTime, weight;
		public WrapMode wrapMode;
		public bool enabled;
	}

	public class Animation : Behaviour, System.Collections.IEnumerable
	{
		private readonly Dictionary<string, AnimationState> mStates = new Dictionary<string, AnimationState>();
		public AnimationClip clip;
		public bool playAutomatically = true;
		public WrapMode wrapMode;
		public bool isPlaying { get; private set; }
		/// <summary>
		/// Any name yields a state, made on first use, whereas Unity returns null for a clip it
		/// lacks.
		/// </summary>
		public AnimationState this[string name] { get { AnimationState s; if (!mStates.TryGetValue(name, out s)) mStates[name] = s = new AnimationState { name = name }; return s; } }
		public bool Play() { isPlaying = true; return true; }
		public bool Play(string name) { isPlaying = true; return true; }
		public void CrossFade(string name) { isPlaying = true; }
		public void CrossFade(string name, float t) { isPlaying = true; }
		public void Stop() { isPlaying = false; }
		public void Stop(string name) { isPlaying = false; }
		/// <summary>
		/// The name is ignored, so this reports whether anything plays.
		/// </summary>
		public bool IsPlaying(string name) { return isPlaying; }
		public void Sample() { }
		public System.Collections.IEnumerator GetEnumerator() { return mStates.Values.GetEnumerator(); }
	}

	public class AnimationClip : Object { public float length = 1f; }

	public class GUIText : Behaviour
	{
		public string text = string.Empty;
		public Material material;
		public Color color = Color.white;
		public int fontSize;
	}

	public class Font : Object { }

	public class TerrainData : Object { public PhysicMaterial physicMaterial; }

	public class Terrain : Behaviour
	{
		public static Terrain activeTerrain { get { return (Terrain)Object.FindObjectOfType(typeof(Terrain)); } }
		public TerrainData terrainData = new TerrainData();
		public float basemapDistance, detailObjectDistance, treeDistance, heightmapPixelError = 5f;
		public bool castShadows;
		public int lightmapIndex = -1;
		/// <summary>
		/// The height is always 0 here, not sampled from a heightmap.
		/// </summary>
		public float SampleHeight(Vector3 p) { return 0f; }
	}

	public class Skybox : Behaviour { public Material material; }
	public class OcclusionArea : Component { }
	public class LODGroup : Component { }
}
