// Stand-in for Unity's assets and the components that only draw or play: Resources and
// AssetBundle read folders of files, TextAsset holds a file's text, a GameObject asset is a
// placeholder prefab (see Scene.cs), other assets are blank. Cameras, renderers and materials
// keep their values and draw nothing; AudioSource records what plays.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        readonly string _text;
        public TextAsset() : this("") { }
        public TextAsset(string text) { _text = text ?? ""; }
        public string text => _text;
        public byte[] bytes => System.Text.Encoding.UTF8.GetBytes(_text);
        public override string ToString() => _text;
    }

    // Finds an asset file in a folder by name (any extension) and makes the asset of the asked type.
    internal static class AssetFiles
    {
        internal static string Locate(string folder, string name)
        {
            if (!Directory.Exists(folder)) return null;
            var exact = Path.Combine(folder, name);
            if (File.Exists(exact)) return exact;
            var dir = Path.GetDirectoryName(exact);
            if (!Directory.Exists(dir)) return null;
            var file = Path.GetFileName(name);
            return Directory.GetFiles(dir).FirstOrDefault(f => string.Equals(Path.GetFileNameWithoutExtension(f), file, StringComparison.OrdinalIgnoreCase))
                ?? Directory.GetFiles(dir).FirstOrDefault(f => string.Equals(Path.GetFileName(f), file, StringComparison.OrdinalIgnoreCase));
        }

        // Assets a stand-in makes up where no file is found (Spine's placeholder skeleton data):
        // each gets (path, type) and returns null for a path it doesn't serve.
        internal static readonly List<Func<string, Type, Object>> Fallbacks = new List<Func<string, Type, Object>>();

        // type null: decided by the file (".prefab": a GameObject; ".asset": a ScriptableObject whose
        // type the first line names; anything else: a TextAsset).
        internal static Object Load(string folder, string name, Type type)
        {
            var path = Locate(folder, name);
            string shortName = Path.GetFileName(name);
            if (type == typeof(GameObject) || (type == null && path != null && path.EndsWith(".prefab")))
                return Scene.MakePrefab(shortName, path != null && path.EndsWith(".prefab") ? path : null);
            if (path == null) return Fallbacks.Select(f => f(name, type)).FirstOrDefault(o => o != null);
            string text = File.ReadAllText(path);
            if (type == null && path.EndsWith(".asset"))
            {
                var nl = text.IndexOf('\n');
                var typeName = (nl < 0 ? text : text.Substring(0, nl)).Trim();
                type = Scene.FindType(typeName);
                text = nl < 0 ? "" : text.Substring(nl + 1);
            }
            if (type == null || type == typeof(TextAsset) || type == typeof(Object))
                return new TextAsset(text) { name = shortName };
            if (typeof(ScriptableObject).IsAssignableFrom(type))
            {
                var so = ScriptableObject.CreateInstance(type);
                so.name = shortName;
                so.LoadFromText(text);
                return so;
            }
            if (typeof(Texture).IsAssignableFrom(type)) return new Texture2D(2, 2) { name = shortName };
            if (typeof(AudioClip).IsAssignableFrom(type)) return new AudioClip { name = shortName };
            return null;
        }
    }

    public class ResourceRequest : AsyncOperation
    {
        public Object asset { get; internal set; }
    }

    // Resources: files under <StreamingAssets>/Resources.
    public static class Resources
    {
        static string Folder => Path.Combine(Application.streamingAssetsPath, "Resources");
        public static Object Load(string path) => AssetFiles.Load(Folder, path, null);
        public static Object Load(string path, Type type) => AssetFiles.Load(Folder, path, type);
        public static T Load<T>(string path) where T : Object => AssetFiles.Load(Folder, path, typeof(T)) as T;
        public static ResourceRequest LoadAsync(string path) => LoadAsync(path, null);
        public static ResourceRequest LoadAsync<T>(string path) where T : Object => LoadAsync(path, typeof(T));
        public static ResourceRequest LoadAsync(string path, Type type)
        {
            var r = new ResourceRequest { asset = AssetFiles.Load(Folder, path, type) };
            r.Complete();
            return r;
        }
        public static T[] LoadAll<T>(string path) where T : Object => new T[0];
        public static void UnloadAsset(Object o) { }
        public static AsyncOperation UnloadUnusedAssets() { var r = new AsyncOperation(); r.Complete(); return r; }
    }

    public class AssetBundleRequest : AsyncOperation
    {
        public Object asset { get; internal set; }
        public Object[] allAssets => asset == null ? new Object[0] : new[] { asset };
    }
    public class AssetBundleCreateRequest : AsyncOperation
    {
        public AssetBundle assetBundle { get; internal set; }
    }

    // An asset bundle is a folder; its assets are the files in it. As in Unity, a bundle that is
    // loaded already can't be loaded again until it is unloaded.
    public class AssetBundle : Object
    {
        static readonly Dictionary<string, AssetBundle> loaded = new Dictionary<string, AssetBundle>();
        readonly string folder;
        AssetBundle(string folder) { this.folder = folder; name = Path.GetFileName(folder); }

        static AssetBundle() { EngineLoop.ResetHooks += () => loaded.Clear(); }

        public static AssetBundle LoadFromFile(string path) => LoadFromFile(path, 0);
        public static AssetBundle LoadFromFile(string path, uint crc)
        {
            var full = Path.GetFullPath(path);
            if (loaded.ContainsKey(full))
            {
                Debug.LogError("The AssetBundle '" + path + "' can't be loaded because another AssetBundle with the same files is already loaded.");
                return null;
            }
            if (!Directory.Exists(full)) { Debug.LogError("Unable to open archive file: " + path); return null; }
            return loaded[full] = new AssetBundle(full);
        }
        public static AssetBundleCreateRequest LoadFromFileAsync(string path)
        {
            var r = new AssetBundleCreateRequest { assetBundle = LoadFromFile(path) };
            r.Complete();
            return r;
        }
        public static AssetBundle[] GetAllLoadedAssetBundles() => loaded.Values.ToArray();

        public T LoadAsset<T>(string assetName) where T : Object => LoadAsset(assetName, typeof(T)) as T;
        public Object LoadAsset(string assetName) => LoadAsset(assetName, typeof(Object));
        public Object LoadAsset(string assetName, Type type) => AssetFiles.Load(folder, assetName, type == typeof(Object) ? null : type);
        public AssetBundleRequest LoadAssetAsync<T>(string assetName) where T : Object
        {
            var r = new AssetBundleRequest { asset = LoadAsset<T>(assetName) };
            r.Complete();
            return r;
        }
        public AssetBundleRequest LoadAssetAsync(string assetName, Type type)
        {
            var r = new AssetBundleRequest { asset = LoadAsset(assetName, type) };
            r.Complete();
            return r;
        }
        public string[] GetAllAssetNames() => Directory.GetFiles(folder).Select(f => Path.GetFileName(f).ToLowerInvariant()).ToArray();
        public bool Contains(string assetName) => AssetFiles.Locate(folder, assetName) != null;
        public void Unload(bool unloadAllLoadedObjects) { loaded.Remove(folder); destroyed = true; }
        public static void UnloadAllAssetBundles(bool unloadAllObjects) { foreach (var b in loaded.Values.ToList()) b.Unload(unloadAllObjects); }
    }

    public static class Caching
    {
        public static bool ready => true;
        public static bool ClearCache() => true;
        public static bool IsVersionCached(string url, int version) => false;
    }

    // WWW: reads file:// addresses and plain paths; a bundle address loads the bundle folder.
    public class WWW : CustomYieldInstruction, IDisposable
    {
        public string url { get; }
        public string error { get; private set; }
        public bool isDone => true;
        public float progress => 1f;
        public override bool keepWaiting => false;
        readonly string localPath;
        AssetBundle bundle;

        public WWW(string url)
        {
            this.url = url;
            localPath = url.StartsWith("file://") ? url.Substring(7) : url.Contains("://") ? null : url;
            if (localPath == null || (!File.Exists(localPath) && !Directory.Exists(localPath))) error = "Cannot connect to destination host";
        }
        public static WWW LoadFromCacheOrDownload(string url, int version) => new WWW(url);
        public static WWW LoadFromCacheOrDownload(string url, int version, uint crc) => new WWW(url);
        public string text => error == null && File.Exists(localPath) ? File.ReadAllText(localPath) : "";
        public byte[] bytes => error == null && File.Exists(localPath) ? File.ReadAllBytes(localPath) : new byte[0];
        public AssetBundle assetBundle => error != null ? null : bundle ??= AssetBundle.LoadFromFile(localPath);
        public Texture2D texture => new Texture2D(2, 2);
        public void Dispose() { }
    }

    public class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
        public FilterMode filterMode { get; set; }
        public TextureWrapMode wrapMode { get; set; }
    }
    public enum FilterMode { Point, Bilinear, Trilinear }
    public enum TextureWrapMode { Repeat, Clamp }
    public enum TextureFormat { Alpha8 = 1, RGB24 = 3, RGBA32 = 4, ARGB32 = 5 }

    // A texture keeps its size and pixels; nothing is drawn. An image loaded into it (LoadImage) is
    // kept as it came, with the size a PNG's header gives, and encodes back to the same bytes (a
    // texture no image was loaded into encodes to none).
    public class Texture2D : Texture
    {
        Color[] pixels;
        byte[] image;
        public Texture2D(int width, int height) { this.width = width; this.height = height; pixels = new Color[Math.Max(0, width * height)]; }
        public Texture2D(int width, int height, TextureFormat format, bool mipChain) : this(width, height) { }
        public Texture2D(int width, int height, TextureFormat format, bool mipChain, bool linear) : this(width, height) { }
        public bool LoadImage(byte[] data)
        {
            if (data == null || data.Length == 0) return false;
            image = (byte[])data.Clone();
            if (data.Length >= 24 && data[1] == 'P' && data[2] == 'N' && data[3] == 'G')
            {
                width = (data[16] << 24) | (data[17] << 16) | (data[18] << 8) | data[19];
                height = (data[20] << 24) | (data[21] << 16) | (data[22] << 8) | data[23];
                pixels = new Color[Math.Max(0, width * height)];
            }
            return true;
        }
        public byte[] EncodeToPNG() => image != null ? (byte[])image.Clone() : new byte[0];
        public Color GetPixel(int x, int y) => x >= 0 && y >= 0 && x < width && y < height ? pixels[y * width + x] : Color.clear;
        public Color[] GetPixels() => (Color[])pixels.Clone();
        public Color[] GetPixels(int x, int y, int blockWidth, int blockHeight)
        {
            var r = new Color[blockWidth * blockHeight];
            for (int j = 0; j < blockHeight; j++) for (int i = 0; i < blockWidth; i++) r[j * blockWidth + i] = GetPixel(x + i, y + j);
            return r;
        }
        public void SetPixel(int x, int y, Color c) { if (x >= 0 && y >= 0 && x < width && y < height) pixels[y * width + x] = c; }
        public void SetPixels(Color[] colors) { Array.Copy(colors, pixels, Math.Min(colors.Length, pixels.Length)); }
        public void SetPixels(int x, int y, int blockWidth, int blockHeight, Color[] colors)
        {
            for (int j = 0; j < blockHeight; j++) for (int i = 0; i < blockWidth; i++) SetPixel(x + i, y + j, colors[j * blockWidth + i]);
        }
        public void Apply() { }
        public void Apply(bool updateMipmaps) { }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; set; }
        public Rect rect { get; set; }
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => new Sprite { texture = texture, rect = rect };
    }

    public class Shader : Object
    {
        public static Shader Find(string name) => new Shader { name = name };
    }

    public class Material : Object
    {
        readonly Dictionary<string, object> props = new Dictionary<string, object>();
        public Material(Shader shader) { this.shader = shader; }
        public Material(Material source) { shader = source?.shader; if (source != null) foreach (var kv in source.props) props[kv.Key] = kv.Value; }
        public Shader shader { get; set; }
        public Texture mainTexture { get; set; }
        public Color color { get => GetColor("_Color"); set => SetColor("_Color", value); }
        public int renderQueue { get; set; }
        public void SetColor(string prop, Color c) => props[prop] = c;
        public Color GetColor(string prop) => props.TryGetValue(prop, out var v) ? (Color)v : Color.white;
        public void SetFloat(string prop, float f) => props[prop] = f;
        public float GetFloat(string prop) => props.TryGetValue(prop, out var v) ? (float)v : 0f;
        public void SetTexture(string prop, Texture t) => props[prop] = t;
        public bool HasProperty(string prop) => true;
    }

    public class Renderer : Component
    {
        bool _enabled = true;
        Material[] _materials = new Material[0];
        public bool enabled { get => _enabled; set => _enabled = value; }
        public Material material { get => _materials.Length > 0 ? _materials[0] : null; set => _materials = new[] { value }; }
        public Material sharedMaterial { get => material; set => material = value; }
        public Material[] materials { get => _materials; set => _materials = value ?? new Material[0]; }
        public Material[] sharedMaterials { get => materials; set => materials = value; }
        public int sortingOrder { get; set; }
        public string sortingLayerName { get; set; } = "Default";
        public int sortingLayerID { get; set; }
        public bool isVisible => _enabled && gameObject.activeInHierarchy;
        public Bounds bounds => new Bounds(transform.position, Vector3.zero);
    }
    public class MeshRenderer : Renderer { }
    public class SpriteRenderer : Renderer { public Sprite sprite { get; set; } public Color color { get; set; } = Color.white; }
    public class TrailRenderer : Renderer
    {
        public float time { get; set; } = 5f;
        public float startWidth { get; set; } = 1f;
        public float endWidth { get; set; }
        public Color startColor { get; set; } = Color.white;
        public Color endColor { get; set; } = Color.white;
        public bool emitting { get; set; } = true;
        public void Clear() { }
    }
    public class MeshFilter : Component { }

    public enum CameraClearFlags { Skybox = 1, Color = 2, Depth = 3, Nothing = 4 }

    // A camera keeps its values; screen and world points map one to one (no projection).
    public class Camera : Behaviour
    {
        public static Camera main => Scene.FindObjects(typeof(Camera), false).Cast<Camera>().FirstOrDefault(c => c.CompareTag("MainCamera"))
            ?? Scene.FindObjects(typeof(Camera), false).Cast<Camera>().FirstOrDefault();
        public static Camera current => main;
        public static Camera[] allCameras => Scene.FindObjects(typeof(Camera), false).Cast<Camera>().ToArray();
        public float orthographicSize { get; set; } = 5f;
        public bool orthographic { get; set; } = true;
        public float fieldOfView { get; set; } = 60f;
        public float depth { get; set; }
        public int cullingMask { get; set; } = -1;
        public float aspect => (float)Screen.width / Screen.height;
        public Color backgroundColor { get; set; }
        public CameraClearFlags clearFlags { get; set; }
        public Rect rect { get; set; } = new Rect(0, 0, 1, 1);
        public float nearClipPlane { get; set; } = 0.3f;
        public float farClipPlane { get; set; } = 1000f;
        public int pixelWidth => (int)(Screen.width * rect.width);
        public int pixelHeight => (int)(Screen.height * rect.height);
        public void ResetAspect() { }
        public void ResetFieldOfView() => fieldOfView = 60f;
        public void ResetCullingMatrix() { }
        public void ResetProjectionMatrix() { }
        public void ResetWorldToCameraMatrix() { }
        public void Render() { }
        public Vector3 WorldToScreenPoint(Vector3 p) => p;
        public Vector3 ScreenToWorldPoint(Vector3 p) => p;
        public Vector3 WorldToViewportPoint(Vector3 p) => p;
        public Vector3 ViewportToWorldPoint(Vector3 p) => p;
        public Vector3 ScreenToViewportPoint(Vector3 p) => p;
        public Vector3 ViewportToScreenPoint(Vector3 p) => p;
    }

    public class AudioClip : Object
    {
        public float length { get; set; } = 1f;
    }
    public class AudioListener : Behaviour
    {
        public static float volume { get; set; } = 1f;
        public static bool pause { get; set; }
    }

    // Records what plays: the tests read `played` (clip names in order) and `isPlaying`.
    public class AudioSource : Behaviour
    {
        public static readonly List<string> played = new List<string>();
        static AudioSource() { EngineLoop.ResetHooks += () => played.Clear(); }
        bool started, paused;
        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public float pitch { get; set; } = 1f;
        public bool mute { get; set; }
        public bool loop { get; set; }
        public bool playOnAwake { get; set; } = true;
        public float time { get; set; }
        // As in Unity, a paused source is not playing.
        public bool isPlaying => started && !paused;
        public int priority { get; set; } = 128;
        public void Play()
        {
            if (paused && started) { paused = false; return; }
            started = true; paused = false;
            played.Add(clip != null ? clip.name : name);
        }
        public void Play(ulong delay) => Play();
        public void PlayDelayed(float delay) => Play();
        public void PlayOneShot(AudioClip c) { played.Add(c != null ? c.name : name); }
        public void PlayOneShot(AudioClip c, float volumeScale) => PlayOneShot(c);
        public void Stop() { started = false; paused = false; }
        public void Pause() { if (started) paused = true; }
        public void UnPause() { paused = false; }
    }

    public class Animator : Behaviour
    {
        public float speed { get; set; } = 1f;
        public void Play(string state) { }
        public void SetTrigger(string name) { }
        public void SetBool(string name, bool value) { }
        public void SetInteger(string name, int value) { }
        public void SetFloat(string name, float value) { }
    }
    public class Animation : Behaviour
    {
        public bool Play() => true;
        public bool Play(string name) => true;
        public bool isPlaying => false;
        public void Stop() { }
    }
    public class Collider : Component { public bool enabled { get; set; } = true; }
    public class BoxCollider : Collider { public Vector3 size { get; set; } = Vector3.one; public Vector3 center { get; set; } }
    public class BoxCollider2D : Collider { public Vector2 size { get; set; } = Vector2.one; }
    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
        public void Play(bool withChildren) => isPlaying = true;
        public void Stop() => isPlaying = false;
        public void Stop(bool withChildren) => isPlaying = false;
        public void Clear() { }
    }
}
