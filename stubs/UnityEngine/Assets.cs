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
        public static T Load<T>(string path) where T : Object => AssetFiles.Load(Folder, path, typeof(T)) as T;
        public static ResourceRequest LoadAsync(string path) => LoadAsync(path, null);
        public static ResourceRequest LoadAsync(string path, Type type)
        {
            var r = new ResourceRequest { asset = AssetFiles.Load(Folder, path, type) };
            r.Complete();
            return r;
        }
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

        public T LoadAsset<T>(string assetName) where T : Object => LoadAsset(assetName, typeof(T)) as T;
        public Object LoadAsset(string assetName, Type type) => AssetFiles.Load(folder, assetName, type == typeof(Object) ? null : type);
        public void Unload(bool unloadAllLoadedObjects) { loaded.Remove(folder); destroyed = true; }
    }

    public static class Caching
    {
        public static bool ready => true;
    }

    // WWW: reads file:// addresses and plain paths; a bundle address loads the bundle folder.
    public class WWW : CustomYieldInstruction, IDisposable
    {
        public string url { get; }
        public string error { get; private set; }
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
        public AssetBundle assetBundle => error != null ? null : bundle ??= AssetBundle.LoadFromFile(localPath);
        public void Dispose() { }
    }

    public class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
    }
    public enum TextureFormat { ARGB32 = 5 }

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
        public void SetPixel(int x, int y, Color c) { if (x >= 0 && y >= 0 && x < width && y < height) pixels[y * width + x] = c; }
        // Uploads the set pixels to the GPU in Unity; here they are already what GetPixel reads.
        public void Apply() { }
    }

    public class Shader : Object
    {
        public static Shader Find(string name) => new Shader { name = name };
    }

    public class Material : Object
    {
        readonly Dictionary<string, object> props = new Dictionary<string, object>();
        public Material(Shader shader) { this.shader = shader; }
        public Shader shader { get; set; }
        public void SetColor(string prop, Color c) => props[prop] = c;
    }

    public class Renderer : Component
    {
        bool _enabled = true;
        Material[] _materials = new Material[0];
        public bool enabled { get => _enabled; set => _enabled = value; }
        public Material[] materials { get => _materials; set => _materials = value ?? new Material[0]; }
        public int sortingOrder { get; set; }
    }
    public class MeshRenderer : Renderer { }
    public class SpriteRenderer : Renderer { public Color color { get; set; } = Color.white; }
    public class TrailRenderer : Renderer
    {
        public Color startColor { get; set; } = Color.white;
        public Color endColor { get; set; } = Color.white;
    }

    // A camera keeps its values; screen and world points map one to one (no projection).
    public class Camera : Behaviour
    {
        public static Camera main => Scene.FindObjects(typeof(Camera), false).Cast<Camera>().FirstOrDefault(c => c.CompareTag("MainCamera"))
            ?? Scene.FindObjects(typeof(Camera), false).Cast<Camera>().FirstOrDefault();
        public float orthographicSize { get; set; } = 5f;
        public float fieldOfView { get; set; } = 60f;
        public Rect rect { get; set; } = new Rect(0, 0, 1, 1);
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
    }

    public class AudioClip : Object
    {
        public float length { get; set; } = 1f;
    }

    // Records what plays: the tests read `played` (clip names in order) and `isPlaying`.
    public class AudioSource : Behaviour
    {
        public static readonly List<string> played = new List<string>();
        static AudioSource() { EngineLoop.ResetHooks += () => played.Clear(); }
        bool started, paused;
        public AudioClip clip { get; set; }
        public float pitch { get; set; } = 1f;
        // As in Unity, a paused source is not playing.
        public bool isPlaying => started && !paused;
        public void Play()
        {
            if (paused && started) { paused = false; return; }
            started = true; paused = false;
            played.Add(clip != null ? clip.name : name);
        }
        public void Stop() { started = false; paused = false; }
        public void Pause() { if (started) paused = true; }
    }

    public class Collider : Component { }
    public class BoxCollider : Collider { }
}
