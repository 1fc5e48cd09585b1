// Stand-ins for Unity's built-in components: physics (no solver), rendering (no renderer), audio (no output),
// legacy animation (clips and states, no skinning). Each keeps its values and does the plain thing its name says.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum ForceMode { Force, Acceleration, Impulse }
	public enum RigidbodyConstraints { None = 0, FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64, FreezeRotation = 112, FreezeAll = 126 }

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public Vector3 angularVelocity;
		public float mass = 1f;
		public bool isKinematic;
		public bool useGravity = true;
		public RigidbodyConstraints constraints;

		public Vector3 position { get { return transform.position; } set { transform.position = value; } }
		public Quaternion rotation { get { return transform.rotation; } set { transform.rotation = value; } }

		public void AddForce(Vector3 force) { AddForce(force, ForceMode.Force); }

		public void AddForce(Vector3 force, ForceMode mode)
		{
			if (isKinematic)
				return;
			// Velocity changes at once and nothing moves the body by it; Unity applies forces in
			// the next physics step.
			switch (mode)
			{
				case ForceMode.Force: velocity += force * (Time.fixedDeltaTime / mass); break;
				case ForceMode.Acceleration: velocity += force * Time.fixedDeltaTime; break;
				case ForceMode.Impulse: velocity += force / mass; break;
				default: velocity += force; break;
			}
		}

		public void AddForce(float x, float y, float z) { AddForce(new Vector3(x, y, z)); }
		public void MovePosition(Vector3 target) { position = target; }
	}

	public class CharacterJoint : Component
	{
	}

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		public Rigidbody attachedRigidbody { get { return GetComponentInParent<Rigidbody>(); } }
		/// <summary>Half the size of its box in the world, about the object's position (rotation left out).</summary>
		internal virtual Vector3 extents { get { return Vector3.Scale(transform.lossyScale, Vector3.one * 0.5f); } }
	}

	public class BoxCollider : Collider
	{
		public Vector3 size = Vector3.one;
		internal override Vector3 extents { get { return Vector3.Scale(transform.lossyScale, size * 0.5f); } }
	}

	public class SphereCollider : Collider
	{
		public float radius = 0.5f;
		internal override Vector3 extents { get { return transform.lossyScale * radius; } }
	}

	public class CapsuleCollider : Collider
	{
	}

	/// <summary>What a script's OnCollisionEnter gets; the host makes one when it sends a contact.</summary>
	public class Collision
	{
		public Collider collider;
		public Vector3 relativeVelocity;
		public GameObject gameObject { get { return collider != null ? collider.gameObject : null; } }
		public Transform transform { get { return collider != null ? collider.transform : null; } }
	}

	public struct RaycastHit
	{
		public Vector3 point;
		public Vector3 normal;
		public Collider collider;
		public Transform transform { get { return collider != null ? collider.transform : null; } }
		public Rigidbody rigidbody { get { return collider != null ? collider.attachedRigidbody : null; } }
	}

	/// <summary>
	/// No solver: gravity is a value. A cast tests the enabled colliders of the active objects on the mask's layers by their
	/// boxes, and gives the nearest hit; a collider that holds the cast's start is not hit, as in Unity.
	/// </summary>
	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask) { return SphereCast(origin, 0f, direction, out hitInfo, maxDistance, layerMask); }
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask) { return SphereCast(ray.origin, 0f, ray.direction, out hitInfo, maxDistance, layerMask); }

		/// <summary>A sphere moved along the direction hits a box grown by its radius.</summary>
		public static bool SphereCast(Vector3 origin, float radius, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			hitInfo = default(RaycastHit);
			Vector3 dir = direction.normalized;
			float nearest = maxDistance;
			bool found = false;
			foreach (Collider c in Object.FindObjectsOfType<Collider>())
			{
				if (!c.enabled || (layerMask & (1 << c.gameObject.layer)) == 0)
					continue;
				// The box grows by the radius on each axis, so near its corners a sphere hits
				// where Unity's rounded sweep passes by.
				Vector3 e = c.extents + Vector3.one * radius, o = origin - c.transform.position;
				float[] start = { o.x, o.y, o.z }, step = { dir.x, dir.y, dir.z }, half = { e.x, e.y, e.z };
				float enter = float.MinValue, exit = float.MaxValue;
				int face = -1;
				for (int i = 0; i < 3; i++)
				{
					if (Mathf.Abs(step[i]) < 1e-6f)
					{
						if (Mathf.Abs(start[i]) > half[i])
							exit = float.MinValue;
						continue;
					}
					float near = (-System.Math.Sign(step[i]) * half[i] - start[i]) / step[i], far = (System.Math.Sign(step[i]) * half[i] - start[i]) / step[i];
					if (near > enter)
					{
						enter = near;
						face = i;
					}
					exit = Mathf.Min(exit, far);
				}
				if (face < 0 || enter < 0f || enter > exit || enter > nearest)
					continue;
				float[] normal = new float[3];
				normal[face] = -System.Math.Sign(step[face]);
				nearest = enter;
				found = true;
				hitInfo = new RaycastHit { point = origin + dir * enter, normal = new Vector3(normal[0], normal[1], normal[2]), collider = c };
			}
			return found;
		}
	}

	public class Shader : Object
	{
		/// <summary>
		/// Any name gives a new shader here, where Unity returns null for a shader it can't find.
		/// </summary>
		public static Shader Find(string name) { return new Shader { name = name }; }
	}

	public class Texture : Object
	{
		public int width;
		public int height;
		public TextureWrapMode wrapMode;
	}

	public enum TextureWrapMode { Repeat, Clamp }
	public enum TextureFormat { RGB24 = 3, RGBA32 = 4, ARGB32 = 5 }

	/// <summary>Keeps the bytes it was given; no image decoding.</summary>
	public class Texture2D : Texture
	{
		public byte[] data;
		public TextureFormat format = TextureFormat.RGBA32;

		public Texture2D() : this(2, 2) { }
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
		public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height) { this.format = format; }

		public bool LoadImage(byte[] bytes)
		{
			if (bytes == null || bytes.Length == 0)
				return false;
			// Width and height keep their values, where Unity resizes the texture to the decoded
			// image.
			data = bytes;
			return true;
		}

		public void Apply() { }
		public void ReadPixels(Rect source, int destX, int destY) { }
	}

	public class Material : Object
	{
		public Shader shader;
		public Color color = Color.white;
		public Texture mainTexture;
		readonly Dictionary<string, object> properties = new Dictionary<string, object>();

		public Material() { }
		public Material(Shader shader) { this.shader = shader; }
		/// <summary>
		/// Only these four values are copied, not textures set under other names, where Unity
		/// copies every property.
		/// </summary>
		public Material(Material source) { shader = source.shader; color = source.color; mainTexture = source.mainTexture; name = source.name; }

		public void SetTexture(string propertyName, Texture value) { properties[propertyName] = value; if (propertyName == "_MainTex") mainTexture = value; }
	}

	public class Mesh : Object { }
	public class Font : Object { }
	public class TextAsset : Object { public string text = ""; }

	public class Renderer : Component
	{
		public bool enabled = true;
		Material[] shared = new Material[0];
		bool instanced;

		public Material sharedMaterial
		{
			get { return shared.Length > 0 ? shared[0] : null; }
			set { shared = new[] { value }; }
		}

		public Material[] sharedMaterials { get { return shared; } set { shared = value; } }

		/// <summary>As in Unity, the first read gives the renderer its own copies.</summary>
		public Material material
		{
			get { return materials.Length > 0 ? materials[0] : null; }
			set { shared = new[] { value }; instanced = true; }
		}

		public Material[] materials
		{
			get
			{
				if (!instanced)
				{
					shared = System.Array.ConvertAll(shared, m => m == null ? null : new Material(m));
					instanced = true;
				}
				// The array itself is returned, so setting an element changes the renderer; Unity
				// returns a copy that must be assigned back.
				return shared;
			}
			set { shared = value; instanced = true; }
		}
	}

	public class MeshRenderer : Renderer { }

	public class SkinnedMeshRenderer : Renderer
	{
		public Transform rootBone;
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying { get; private set; }
		public Color startColor = Color.white;
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public class ParticleEmitter : Component
	{
		public bool emit = true;
		public float maxEnergy;
	}

	public class TextMesh : Component
	{
		public string text = "";
	}

	public class Projector : Behaviour
	{
		public float orthographicSize = 10f;
		public float farClipPlane = 100f;
	}

	public enum CameraClearFlags { Skybox = 1, SolidColor = 2 }

	public class Camera : Behaviour
	{
		public float farClipPlane = 1000f;
		public Color backgroundColor = Color.black;
		public CameraClearFlags clearFlags = CameraClearFlags.Skybox;
		public float[] layerCullDistances = new float[32];

		public static Camera main
		{
			get
			{
				// The camera's enabled state is not checked here, while Unity's main looks only at
				// enabled cameras tagged MainCamera.
				GameObject go = GameObject.FindGameObjectWithTag("MainCamera");
				return go != null ? go.GetComponent<Camera>() : null;
			}
		}

		public Ray ScreenPointToRay(Vector3 position)
		{
			// Offsets the direction by a fraction of the screen, ignoring field of view: the right
			// edge gives forward plus half of right, about 26.6 degrees off, on any camera.
			Vector3 dir = transform.forward + transform.right * (position.x / Screen.width - 0.5f) + transform.up * (position.y / Screen.height - 0.5f);
			return new Ray(transform.position, dir);
		}
	}

	public class AudioClip : Object
	{
		public float length = 1f;
	}

	/// <summary>No audio output: Play marks it playing for the clip's length.</summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public float pitch = 1f;
		public bool loop;
		public bool mute;
		float playingUntil = -1f;

		public bool isPlaying { get { return playingUntil >= 0 && (loop || Time.time < playingUntil); } }

		public void Play() { playingUntil = Time.time + (clip != null ? clip.length / Mathf.Max(0.01f, Mathf.Abs(pitch)) : 0f); }
		public void Stop() { playingUntil = -1f; }
	}


	public enum WrapMode { Default = 0, Loop = 2, PingPong = 4, ClampForever = 8 }
	public enum PlayMode { StopSameLayer = 0, StopAll = 4 }

	public class AnimationClip : Object
	{
		public float length = 1f;
		public WrapMode wrapMode;
	}

	public class AnimationState
	{
		public AnimationClip clip;
		public string name;
		public float speed = 1f;
		public float time;
		public bool enabled;
		public int layer;
		public WrapMode wrapMode;
		public float length { get { return clip != null ? clip.length : 0f; } }
	}

	/// <summary>Legacy animation: clips by name, the playing state advances with the frame clock; no skinning.</summary>
	public class Animation : Behaviour, IEnumerable
	{
		public AnimationClip clip;
		public WrapMode wrapMode;
		readonly List<AnimationState> states = new List<AnimationState>();

		public AnimationState this[string name]
		{
			get
			{
				AnimationState s = states.Find(x => x.name == name);
				// An unknown name makes a new state with a one-second clip, so Play with any name
				// returns true; Unity returns null here and Play returns false.
				if (s == null)
				{
					s = new AnimationState { name = name, clip = new AnimationClip { name = name } };
					states.Add(s);
				}
				return s;
			}
		}

		public AnimationClip GetClip(string name) { AnimationState s = states.Find(x => x.name == name); return s != null ? s.clip : null; }

		public void AddClip(AnimationClip clip, string newName)
		{
			states.RemoveAll(x => x.name == newName);
			states.Add(new AnimationState { name = newName, clip = clip, wrapMode = clip != null ? clip.wrapMode : WrapMode.Default });
		}

		public bool isPlaying { get { return states.Exists(s => s.enabled); } }
		public bool IsPlaying(string name) { AnimationState s = states.Find(x => x.name == name); return s != null && s.enabled; }

		public bool Play() { return clip != null && Play(clip.name); }

		public bool Play(string animation) { return Play(animation, PlayMode.StopSameLayer); }

		public bool Play(string animation, PlayMode mode)
		{
			AnimationState target = this[animation];
			foreach (AnimationState s in states)
				if (s != target && (mode == PlayMode.StopAll || s.layer == target.layer))
					s.enabled = false;
			target.enabled = true;
			target.time = 0;
			return true;
		}

		/// <summary>
		/// Switches at once as Play does, where Unity blends the clips over the fade length.
		/// </summary>
		public void CrossFade(string animation) { Play(animation); }
		public void CrossFade(string animation, float fadeLength) { Play(animation); }

		public void Stop() { foreach (AnimationState s in states) { s.enabled = false; s.time = 0; } }
		public void Rewind() { foreach (AnimationState s in states) s.time = 0; }
		public IEnumerator GetEnumerator() { return states.ToArray().GetEnumerator(); }

		void Update()
		{
			foreach (AnimationState s in states)
			{
				if (!s.enabled)
					continue;
				s.time += Time.deltaTime * s.speed;
				WrapMode mode = s.wrapMode != WrapMode.Default ? s.wrapMode : wrapMode;
				if (s.time >= s.length && mode != WrapMode.Loop && mode != WrapMode.PingPong && mode != WrapMode.ClampForever)
				{
					s.enabled = false;
					s.time = 0;
				}
			}
		}
	}
}
