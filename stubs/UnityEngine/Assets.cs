// Stand-in for the Unity engine's assets and the components that show them: Resources (data and
// views from src/Resources, blank placeholders for art), TextAsset, Texture, Mesh, Material,
// Shader, AudioClip, AudioSource, Renderer, Camera and WWW. Nothing is drawn or heard here: these
// keep their state.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject, new()
        {
            return new T();
        }
    }

    public class TextAsset : Object
    {
        private readonly byte[] _bytes;

        public TextAsset() : this(new byte[0])
        {
        }

        internal TextAsset(byte[] bytes)
        {
            _bytes = bytes;
        }

        public string text => System.Text.Encoding.UTF8.GetString(_bytes).TrimStart('\uFEFF');
    }

    public class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }

        public Texture2D() : this(0, 0)
        {
        }

        /// <summary>Takes a PNG's size from its header; the pixels are not decoded (nothing is drawn here).</summary>
        public bool LoadImage(byte[] data)
        {
            if (data == null || data.Length < 24 || data[1] != 'P' || data[2] != 'N' || data[3] != 'G')
                return false;
            width = (data[16] << 24) | (data[17] << 16) | (data[18] << 8) | data[19];
            height = (data[20] << 24) | (data[21] << 16) | (data[22] << 8) | data[23];
            return true;
        }
    }

    public class Shader : Object
    {
        public static Shader Find(string name)
        {
            return new Shader { name = name };
        }
    }

    public class Material : Object
    {
        public Shader shader { get; set; }
        public Texture mainTexture { get; set; }
    }

    public class Mesh : Object
    {
        public Vector3[] vertices { get; set; } = new Vector3[0];
        public Color[] colors { get; set; } = new Color[0];
        public Bounds bounds { get; set; }

        public void RecalculateBounds()
        {
            if (vertices.Length == 0)
            {
                bounds = new Bounds();
                return;
            }
            var b = new Bounds(vertices[0], Vector3.zero);
            foreach (Vector3 v in vertices)
                b.Encapsulate(v);
            bounds = b;
        }
    }

    public class MeshFilter : Component
    {
        public Mesh mesh { get; set; }
        public Mesh sharedMesh
        {
            get { return mesh; }
            set { mesh = value; }
        }
    }

    public class Renderer : Component
    {
        public bool enabled { get; set; } = true;
        public Material material { get; set; } = new Material();

        /// <summary>The world box of the mesh that the object's MeshFilter holds, or a point at the object.</summary>
        public Bounds bounds
        {
            get
            {
                Mesh mesh = GetComponent<MeshFilter>()?.mesh;
                if (mesh == null || mesh.vertices.Length == 0)
                    return new Bounds(transform.position, Vector3.zero);
                var b = new Bounds(transform.TransformPoint(mesh.vertices[0]), Vector3.zero);
                foreach (Vector3 v in mesh.vertices)
                    b.Encapsulate(transform.TransformPoint(v));
                return b;
            }
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class AudioClip : Object
    {
        public float length { get; set; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public bool loop { get; set; }
        public bool playOnAwake { get; set; } = true;
        public float minDistance { get; set; } = 1f;
        public float maxDistance { get; set; } = 500f;
        public float time { get; set; }
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = clip != null;
            time = 0f;
        }

        public void Stop()
        {
            isPlaying = false;
        }

        public void Pause()
        {
            isPlaying = false;
        }

        public void UnPause()
        {
            isPlaying = clip != null;
        }
    }

    public class AudioListener : Behaviour
    {
    }

    public class Camera : Behaviour
    {
        public float orthographicSize { get; set; } = 360f;

        /// <summary>The camera tagged MainCamera.</summary>
        public static Camera main
        {
            get { return FindObjectsOfType<Camera>().FirstOrDefault(c => c.CompareTag("MainCamera")); }
        }

        /// <summary>Where the camera's position falls on the screen, in fractions of it: the middle,
        /// as the engine's orthographic camera has it; 2D Toolkit's camera sets the lower left.</summary>
        public Vector2 positionOnScreen = new Vector2(0.5f, 0.5f);

        private float UnitsPerPixel => orthographicSize * 2f / Screen.height;

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            Vector3 offset = new Vector3((position.x - Screen.width * positionOnScreen.x) * UnitsPerPixel, (position.y - Screen.height * positionOnScreen.y) * UnitsPerPixel, position.z);
            return transform.position + transform.rotation * offset;
        }

        /// <summary>An orthographic ray: from the screen point on the camera's plane, along its view.</summary>
        public Ray ScreenPointToRay(Vector3 position)
        {
            Vector3 origin = ScreenToWorldPoint(new Vector3(position.x, position.y, 0f));
            return new Ray(origin, transform.forward);
        }
    }

    public class AsyncOperation : YieldInstruction
    {
    }

    /// <summary>Loads a web address in the background, a local file at once; a coroutine may wait on it.</summary>
    public class WWW : IDisposable
    {
        private static readonly HttpClient _client = new HttpClient();
        private readonly Task<byte[]> _task;

        public WWW(string url)
        {
            _task = url.StartsWith("http://") || url.StartsWith("https://") ? _client.GetByteArrayAsync(url) : ReadFile(url);
        }

        /// <summary>A local file is read at once: it is done by the next frame, as the engine's are.</summary>
        private static Task<byte[]> ReadFile(string url)
        {
            string path = url.StartsWith("file://") ? url.Substring("file://".Length) : url;
            try
            {
                return Task.FromResult(File.ReadAllBytes(path));
            }
            catch (IOException e)
            {
                return Task.FromException<byte[]>(e);
            }
        }

        public bool isDone => _task.IsCompleted;

        public string error => _task.IsFaulted ? _task.Exception.GetBaseException().Message : null;

        public byte[] bytes => _task.IsCompletedSuccessfully ? _task.Result : new byte[0];

        public string text => System.Text.Encoding.UTF8.GetString(bytes);

        public Texture2D texture
        {
            get
            {
                var tex = new Texture2D(8, 8);
                tex.LoadImage(bytes);
                return tex;
            }
        }

        public void Dispose()
        {
        }
    }

    /// <summary>
    /// Loads from src/Resources (copied beside the program): a TextAsset from a .xml, .txt, .json
    /// or .bytes file; a GameObject from a view file (.prefab); for any other type, or a typed
    /// path with no file, a blank placeholder of the requested type. An untyped path with no
    /// file gives null, as the engine does for a missing asset.
    /// </summary>
    public static class Resources
    {
        private static readonly string[] TextExtensions = { ".xml", ".txt", ".json", ".bytes" };
        private static readonly Dictionary<(string, Type), Object> _cache = new Dictionary<(string, Type), Object>();

        private static string Root => Path.Combine(AppContext.BaseDirectory, "Resources");

        public static T Load<T>(string path) where T : Object
        {
            return Load(path, typeof(T)) as T;
        }

        public static Object Load(string path)
        {
            return Load(path, typeof(Object));
        }

        public static Object Load(string path, Type systemTypeInstance)
        {
            var key = (path, systemTypeInstance);
            if (_cache.TryGetValue(key, out Object cached) && cached)
                return cached;
            Object asset = LoadFresh(path, systemTypeInstance);
            if (asset != null)
                _cache[key] = asset;
            return asset;
        }

        private static Object LoadFresh(string path, Type type)
        {
            string basePath = Path.Combine(Root, path);
            if (type == typeof(Object) || type == typeof(TextAsset))
            {
                string file = TextExtensions.Select(e => basePath + e).FirstOrDefault(File.Exists);
                if (file != null)
                    return new TextAsset(File.ReadAllBytes(file)) { name = Path.GetFileName(path) };
            }
            if (type == typeof(Object) || type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
            {
                if (File.Exists(basePath + ".prefab"))
                {
                    GameObject view = ViewFile.Load(basePath + ".prefab");
                    return typeof(Component).IsAssignableFrom(type) ? view.GetComponent(type) : view;
                }
            }
            if (type == typeof(Object))
                return null;
            string name = Path.GetFileName(path);
            if (type == typeof(GameObject))
                return PlayerLoop.AsAsset(() => new GameObject(name));
            if (typeof(Component).IsAssignableFrom(type))
                return PlayerLoop.AsAsset(() => new GameObject(name, type)).GetComponent(type);
            var placeholder = (Object)Activator.CreateInstance(type, true);
            placeholder.name = name;
            return placeholder;
        }

        public static T[] LoadAll<T>(string path) where T : Object
        {
            string folder = Path.Combine(Root, path);
            if (!Directory.Exists(folder))
                return new T[0];
            return Directory.GetFiles(folder)
                .Select(f => Path.Combine(path, Path.GetFileNameWithoutExtension(f)))
                .Distinct()
                .Select(p => Load(p, typeof(T)) as T)
                .Where(a => a != null)
                .ToArray();
        }

        public static void UnloadAsset(Object assetToUnload)
        {
            foreach (var entry in _cache.Where(e => ReferenceEquals(e.Value, assetToUnload)).ToList())
                _cache.Remove(entry.Key);
        }

        public static AsyncOperation UnloadUnusedAssets()
        {
            return new AsyncOperation();
        }
    }
}
