// Stand-in for the Unity engine's built-in components. Physics, rendering, sound and animation
// are not rebuilt: each keeps the state the game sets, readable by a host or a test.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Texture : Object
	{
		public int width, height;
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
		}
	}

	public class Material : Object
	{
		private readonly Dictionary<string, Vector4> vectors = new Dictionary<string, Vector4>();
		private readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
		private readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();

		public Material()
		{
		}

		public Material(Material source)
		{
			name = source.name;
			vectors = new Dictionary<string, Vector4>(source.vectors);
			textures = new Dictionary<string, Texture>(source.textures);
			offsets = new Dictionary<string, Vector2>(source.offsets);
		}

		public Texture mainTexture
		{
			get { return GetTexture("_MainTex"); }
			set { SetTexture("_MainTex", value); }
		}

		public Vector2 mainTextureOffset
		{
			get { return GetTextureOffset("_MainTex"); }
			set { SetTextureOffset("_MainTex", value); }
		}

		public void SetVector(string name, Vector4 value) { vectors[name] = value; }
		public void SetTexture(string name, Texture value) { textures[name] = value; }
		public void SetTextureOffset(string name, Vector2 value) { offsets[name] = value; }

		public Vector4 GetVector(string name)
		{
			Vector4 v;
			vectors.TryGetValue(name, out v);
			return v;
		}

		public Texture GetTexture(string name)
		{
			Texture t;
			textures.TryGetValue(name, out t);
			return t;
		}

		public Vector2 GetTextureOffset(string name)
		{
			Vector2 v;
			offsets.TryGetValue(name, out v);
			return v;
		}
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		private Material instanceMaterial;

		public Material material
		{
			get
			{
				// Unity's getter hands out a per-renderer copy of the shared material. Here it is
				// a blank Material made on first use, and a material that is set is kept as given.
				if (instanceMaterial == null) instanceMaterial = new Material();
				return instanceMaterial;
			}
			set { instanceMaterial = value; }
		}

		/// <summary>
		/// Unity's isVisible means some camera renders it; here it only checks that the renderer is
		/// enabled and its object is active.
		/// </summary>
		public bool isVisible { get { return enabled && gameObject.activeInHierarchy; } }
	}

	public class MeshRenderer : Renderer
	{
	}

	public class SkinnedMeshRenderer : Renderer
	{
	}

	public class TextMesh : Component
	{
		public string text = string.Empty;
		public Color color;
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60;

		/// <summary>The first active camera tagged MainCamera.</summary>
		public static Camera main
		{
			get
			{
				foreach (GameObject go in EngineHost.LiveObjects())
				{
					// Checks that the object is active but not that the Camera component is
					// enabled, which Unity's Camera.main requires.
					if (go.activeInHierarchy && go.tag == "MainCamera" && go.GetComponent<Camera>() != null) return go.GetComponent<Camera>();
				}
				return null;
			}
		}
	}

	public class AudioClip : Object
	{
		public float length = 1f;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop, mute;
		public float pitch = 1, volume = 1;
		private bool playing;
		private float endsAt;
		/// <summary>Every clip played, in order: a record of what would have sounded.</summary>
		public readonly List<AudioClip> played = new List<AudioClip>();

		public bool isPlaying { get { return playing && (loop || Time.time < endsAt); } }

		public void Play()
		{
			playing = true;
			endsAt = Time.time + (clip != null ? clip.length : 1f);
			played.Add(clip);
		}

		public void Stop()
		{
			playing = false;
		}

		public void PlayOneShot(AudioClip oneShot)
		{
			played.Add(oneShot);
		}
	}

	public class Animator : Behaviour
	{
		private readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
		private readonly Dictionary<int, float> layers = new Dictionary<int, float>();
		public float speed = 1;

		public void SetBool(string name, bool value) { parameters[name] = value; }
		public void SetInteger(string name, int value) { parameters[name] = value; }
		public void SetLayerWeight(int layer, float weight) { layers[layer] = weight; }

		public bool GetBool(string name)
		{
			object v;
			return parameters.TryGetValue(name, out v) && v is bool && (bool)v;
		}

		public float GetLayerWeight(int layer)
		{
			float w;
			layers.TryGetValue(layer, out w);
			return w;
		}
	}

	/// <summary>Keeps the clip that is playing; nothing is animated.</summary>
	public class Animation : Behaviour
	{
		public string playing;

		public bool isPlaying { get { return playing != null; } }

		public bool Play()
		{
			playing = "default";
			return true;
		}

		public bool Play(string clip)
		{
			playing = clip;
			return true;
		}

		public void Stop()
		{
			playing = null;
		}

		public void Stop(string clip)
		{
			if (playing == clip) playing = null;
		}

		public void Rewind()
		{
		}

		public void Rewind(string clip)
		{
		}
	}

	/// <summary>A box of the given size around the object's position plus center.</summary>
	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		public Vector3 center;
		public Vector3 size = Vector3.one;

		public virtual Bounds bounds { get { return new Bounds(transform.position + center, Vector3.Scale(size, transform.lossyScale)); } }

		public Rigidbody attachedRigidbody
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent)
				{
					Rigidbody body = t.GetComponent<Rigidbody>();
					if (body != null) return body;
				}
				return null;
			}
		}
	}

	public class SphereCollider : Collider
	{
		public float radius = 0.5f;

		/// <summary>
		/// Unlike Unity, this leaves out center and the transform's scale.
		/// </summary>
		public override Bounds bounds { get { return new Bounds(transform.position, Vector3.one * radius * 2); } }
	}

	public enum ForceMode { Force, Impulse }

	/// <summary>Forces are kept as velocity; nothing moves by itself.</summary>
	public class Rigidbody : Component
	{
		public bool isKinematic;
		public Vector3 velocity;

		public void AddForce(float x, float y, float z, ForceMode mode)
		{
			// The mode and mass are ignored: every force adds straight to velocity, whereas Unity
			// scales ForceMode.Force by mass and the physics step.
			velocity += new Vector3(x, y, z);
		}
	}

	public class Collision
	{
		public readonly Collider collider;

		public Collision(Collider collider)
		{
			this.collider = collider;
		}

		public GameObject gameObject { get { return collider.gameObject; } }
	}
}
