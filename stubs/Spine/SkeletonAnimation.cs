// Stand-in for spine-unity 3.x: SkeletonAnimation (a MonoBehaviour that advances its
// AnimationState in Update on the engine clock, times its own timeScale), SkeletonDataAsset (the
// skeleton data read from a text ".asset" file, format in Skeleton.cs) and AtlasAsset (materials
// only; nothing is drawn).
// Placeholder data: a SkeletonAnimation without a data asset, and any "..._SkeletonData" asset
// that Resources or a bundle lacks, use <StreamingAssets>/Spine/placeholder.asset.
using System;
using System.IO;
using UnityEngine;

namespace Spine.Unity
{
    public class AtlasAsset : ScriptableObject
    {
        public Material[] materials = { new Material(Shader.Find("Spine/Skeleton")) };
    }

    public class SkeletonDataAsset : ScriptableObject
    {
        public AtlasAsset[] atlasAssets = { new AtlasAsset() };
        public float scale = 0.01f;
        string text = "";
        SkeletonData skeletonData;

        protected internal override void LoadFromText(string text)
        {
            this.text = text ?? "";
            skeletonData = null;
            foreach (var raw in this.text.Split('\n'))
            {
                var p = raw.Trim().Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
                if (p.Length >= 2 && p[0] == "scale") scale = SkeletonData.Num(p[1]);
            }
        }

        // Built once, at the scale the asset has then (as spine-unity caches it).
        public SkeletonData GetSkeletonData(bool quiet) => skeletonData ??= SkeletonData.Parse(text, scale, name);

        // ---- the placeholder ----
        static SkeletonDataAsset placeholder;
        static SkeletonDataAsset() { EngineLoop.ResetHooks += () => placeholder = null; }

        internal static SkeletonDataAsset Placeholder
        {
            get
            {
                if (placeholder != null) return placeholder;
                var folder = Path.Combine(Application.streamingAssetsPath, "Spine");
                placeholder = AssetFiles.Load(folder, "placeholder", typeof(SkeletonDataAsset)) as SkeletonDataAsset;
                if (placeholder == null)
                {
                    Debug.LogError("Spine placeholder skeleton data not found in " + folder);
                    placeholder = CreateInstance<SkeletonDataAsset>();
                    placeholder.name = "placeholder";
                }
                return placeholder;
            }
        }

        // Registered with the engine's asset loading: a missing "<...>_SkeletonData" asset is the placeholder.
        internal static UnityEngine.Object Fallback(string path, Type type) =>
            path.EndsWith("_SkeletonData", StringComparison.OrdinalIgnoreCase)
            && (type == null || type.IsAssignableFrom(typeof(SkeletonDataAsset))) ? Placeholder : null;

#pragma warning disable CA2255 // the stand-ins' one library registers its own asset fallback
        [System.Runtime.CompilerServices.ModuleInitializer]
        internal static void RegisterFallback() => AssetFiles.Fallbacks.Add(Fallback);
#pragma warning restore CA2255
    }

    public class SkeletonAnimation : MonoBehaviour
    {
        [SerializeField] SkeletonDataAsset dataAsset;
        public float timeScale = 1f;
        Skeleton _skeleton;
        Spine.AnimationState _state;

        // Never null: without an asset of its own the placeholder data serves.
        public SkeletonDataAsset skeletonDataAsset
        {
            get => dataAsset != null ? dataAsset : SkeletonDataAsset.Placeholder;
            set => dataAsset = value;
        }

        public Skeleton skeleton { get { Initialize(false); return _skeleton; } }
        public Spine.AnimationState state { get { Initialize(false); return _state; } }
        public Spine.AnimationState AnimationState => state;

        // Builds the skeleton and a fresh AnimationState from the data asset; with overwrite false
        // it does nothing once built. A new state drops the old one's handlers, as in spine-unity.
        public void Initialize(bool overwrite)
        {
            if (_state != null && !overwrite) return;
            var data = skeletonDataAsset.GetSkeletonData(false);
            _skeleton = new Skeleton(data);
            _state = new Spine.AnimationState(data);
        }

        void Awake()
        {
            // spine-unity requires a MeshRenderer beside it; the game sets its sorting order.
            if (GetComponent<MeshRenderer>() == null) gameObject.AddComponent<MeshRenderer>();
            Initialize(false);
        }

        void Update()
        {
            if (_state == null) return;
            _state.Update(Time.deltaTime * timeScale);
            _state.Apply();
        }
    }
}
