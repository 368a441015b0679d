// Stand-in for the engine's cameras, renderers, assets, animation and audio. Nothing is drawn or
// heard: each component keeps the state that scripts set, and cameras project with real math.
using System;
using System.Buffers.Binary;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;
        public bool orthographic;
        public float orthographicSize = 5f;
        public float nearClipPlane = 0.3f;

        public static Camera main
        {
            get { return allCameras.FirstOrDefault(c => c.CompareTag("MainCamera")); }
        }

        public static Camera[] allCameras
        {
            get { return FindObjectsOfType<Camera>().Where(c => c.enabled).ToArray(); }
        }

        /// <summary>
        /// Read-only here and always Screen.width over Screen.height, or 1 when the height is zero,
        /// whereas Unity lets scripts set a camera's aspect.
        /// </summary>
        public float aspect
        {
            get { return Screen.height == 0 ? 1f : (float)Screen.width / Screen.height; }
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 v = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float nx, ny;
            if (orthographic)
            {
                nx = v.x / (orthographicSize * aspect);
                ny = v.y / orthographicSize;
            }
            else
            {
                float tanHalf = Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
                nx = v.x / (v.z * tanHalf * aspect);
                ny = v.y / (v.z * tanHalf);
            }
            return new Vector3((nx + 1f) * 0.5f * Screen.width, (ny + 1f) * 0.5f * Screen.height, v.z);
        }

        public Ray ScreenPointToRay(Vector3 position)
        {
            float nx = position.x / Screen.width * 2f - 1f;
            float ny = position.y / Screen.height * 2f - 1f;
            if (orthographic)
            {
                Vector3 offset = new Vector3(nx * orthographicSize * aspect, ny * orthographicSize, nearClipPlane);
                return new Ray(transform.position + transform.rotation * offset, transform.forward);
            }
            float tanHalf = Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
            // The perspective ray starts at the camera's position, whereas Unity starts it on the
            // near clip plane.
            return new Ray(transform.position, transform.rotation * new Vector3(nx * tanHalf * aspect, ny * tanHalf, 1f));
        }
    }

    public class Texture : Object
    {
        public int width;
        public int height;
    }

    public class Texture2D : Texture
    {
        internal Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }

        /// <summary>A texture of the PNG's size, read from its header; the pixels are not kept.</summary>
        internal static Texture2D FromPng(string name, byte[] data)
        {
            Texture2D texture = new Texture2D(BinaryPrimitives.ReadInt32BigEndian(data.AsSpan(16)), BinaryPrimitives.ReadInt32BigEndian(data.AsSpan(20)));
            texture.name = name;
            return texture;
        }
    }

    public class Sprite : Object
    {
    }

    public class Font : Object
    {
        public Material material;
    }

    public class Material : Object
    {
        public Color color = Color.white;
        public Texture mainTexture;

        public Material(Material source)
        {
            color = source.color;
            mainTexture = source.mainTexture;
        }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material sharedMaterial;
        public string sortingLayerName = "Default";
        public int sortingOrder;
        /// <summary>Host entry: the mesh's size in its own space; the world bounds follow the transform.</summary>
        public Vector3 localSize = Vector3.one;

        /// <summary>Reading it gives this renderer its own copy, as the engine does.</summary>
        public Material material
        {
            get
            {
                if (sharedMaterial == null || !ownMaterial)
                {
                    sharedMaterial = sharedMaterial == null ? (Material)Activator.CreateInstance(typeof(Material), true) : new Material(sharedMaterial);
                    ownMaterial = true;
                }
                return sharedMaterial;
            }
            set
            {
                sharedMaterial = value;
                ownMaterial = true;
            }
        }

        [NonSerialized] bool ownMaterial;

        /// <summary>
        /// The box keeps the transform's position and lossy scale but ignores its rotation, whereas
        /// Unity's bounds are the world-aligned box around the rotated mesh.
        /// </summary>
        public Bounds bounds
        {
            get { return new Bounds(transform.position, Vector3.Scale(localSize, transform.lossyScale)); }
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
    }

    public class LineRenderer : Renderer
    {
        /// <summary>Nothing is drawn, so the points are not kept.</summary>
        public void SetPosition(int index, Vector3 position)
        {
        }
    }

    public class TextMesh : Component
    {
        public string text = string.Empty;
        public float characterSize = 1f;
        public Font font;
    }

    public class ParticleSystem : Component
    {
        public float emissionRate = 10f;
        public Color startColor = Color.white;
    }

    public class ParticleEmitter : Component
    {
        public Vector3 worldVelocity;
        public Vector3 localVelocity;
        public Vector3 rndVelocity;
        public float angularVelocity;
        public float rndAngularVelocity;
        public float maxSize = 1f;
    }

    public class AnimationState
    {
        public float speed = 1f;
        public float time;
        public float length;
    }

    public class Animation : Behaviour
    {
        readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
        [NonSerialized] string playing;

        /// <summary>The named clip's state, made on first use; the host sets its length.</summary>
        public AnimationState this[string clipName]
        {
            get
            {
                AnimationState state;
                if (!states.TryGetValue(clipName, out state))
                {
                    state = new AnimationState();
                    states[clipName] = state;
                }
                return state;
            }
        }

        public bool Play()
        {
            return states.Count > 0 && Play(states.Keys.First());
        }

        /// <summary>
        /// Always returns true without checking the clip name, whereas Unity returns false when
        /// there is no clip of that name.
        /// </summary>
        public bool Play(string clipName)
        {
            playing = clipName;
            return true;
        }
    }

    public struct AnimatorStateInfo
    {
        internal string state;

        /// <summary>True for the state's name, with or without its layer ("Base Layer.Done").</summary>
        public bool IsName(string name)
        {
            return state != null && (name == state || name == "Base Layer." + state);
        }
    }

    public class Animator : Behaviour
    {
        [NonSerialized] string state;

        /// <summary>Host entry: an animation reaches the named state, as its clip would.</summary>
        public void Play(string stateName)
        {
            state = stateName.StartsWith("Base Layer.") ? stateName.Substring("Base Layer.".Length) : stateName;
        }

        /// <summary>
        /// The layer index is ignored and one state serves every layer, unlike Unity, which keeps a
        /// state per layer.
        /// </summary>
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            return new AnimatorStateInfo { state = state };
        }
    }

    public class AudioClip : Object
    {
        public float length { get; private set; }

        /// <summary>A clip read from a PCM wave file: its length is the data size over the byte rate.</summary>
        internal static AudioClip FromWave(string name, byte[] data)
        {
            int byteRate = data.Length >= 32 ? BitConverter.ToInt32(data, 28) : 0;
            int dataSize = Math.Max(0, data.Length - 44);
            for (int i = 12; i + 8 <= data.Length; )
            {
                string chunk = System.Text.Encoding.ASCII.GetString(data, i, 4);
                int size = BitConverter.ToInt32(data, i + 4);
                if (chunk == "data")
                {
                    dataSize = size;
                    break;
                }
                i += 8 + size;
            }
            AudioClip clip = new AudioClip { length = byteRate > 0 ? (float)dataSize / byteRate : 0f };
            clip.name = name;
            return clip;
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public float pitch = 1f;
        public bool loop;
        [NonSerialized] bool playing;
        [NonSerialized] float position;

        /// <summary>
        /// Stays true until Stop or Pause, because time never advances here, whereas Unity turns it
        /// false when a clip that does not loop ends.
        /// </summary>
        public bool isPlaying
        {
            get { return playing; }
        }

        public float time
        {
            get { return position; }
            set { position = value; }
        }

        public void Play()
        {
            playing = clip != null;
        }

        public void Stop()
        {
            playing = false;
            position = 0f;
        }

        public void Pause()
        {
            playing = false;
        }

        /// <summary>
        /// Plays nothing and makes no object, whereas Unity creates a temporary audio source at the
        /// point.
        /// </summary>
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
        {
        }
    }
}
