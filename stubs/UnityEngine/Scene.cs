// Stand-in for the engine's scene: the registry of live objects, the lifecycle calls in Unity's
// order (Awake and OnEnable when an object becomes active, OnDisable when it stops being active,
// OnDestroy), Destroy, Find, Instantiate, and the placeholders that stand where the game's scene
// and prefabs would be:
// - a prefab named N is a GameObject named N carrying the game's MonoBehaviour named N, where the
//   game has one, or the component types listed in a ".prefab" file of that name (beside the
//   bundle's assets, or in <StreamingAssets>/Prefabs);
// - when a game component wakes, each serialized reference field still null is filled as a scene
//   would hold it: a child named after the field, else the component on the object itself, else a
//   singleton of the game's that already stands in the scene; otherwise a Component or GameObject
//   field gets a fresh child carrying that type (depth and cycles guarded); a field that the
//   prefab file names "empty" stays null;
//   null arrays, lists, strings and serializable classes become empty ones, as Unity's serializer
//   leaves them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    internal static class Scene
    {
        internal static readonly List<GameObject> Objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> Behaviours = new List<MonoBehaviour>();

        internal static void Register(GameObject g) => Objects.Add(g);
        internal static void RegisterBehaviour(MonoBehaviour mb) { if (!mb.go.isAsset) Behaviours.Add(mb); }

        internal static void Reset()
        {
            // Objects are only marked destroyed and no OnDisable or OnDestroy runs, whereas Unity
            // calls both on the objects of a scene it unloads.
            foreach (var g in Objects) { g.destroyed = true; foreach (var c in g.components) c.destroyed = true; }
            Objects.Clear();
            Behaviours.Clear();
        }

        // ---- lifecycle ----
        internal static void Wake(Component c)
        {
            if (c is MonoBehaviour mb)
            {
                if (!mb.awoken && !mb.destroyed && mb.go.activeInHierarchy)
                {
                    mb.awoken = true;
                    FillSerializedFields(mb);
                    Messages.Call(mb, "Awake");
                }
                RefreshEnabled(mb);
            }
            else if (c is Behaviour b) RefreshEnabled(b);
        }

        internal static void RefreshEnabled(Behaviour b)
        {
            if (b is not MonoBehaviour mb) { b.OnEnabledChanged(); return; }
            if (!mb.awoken) { if (mb.go != null && mb.go.activeInHierarchy) Wake(mb); return; }
            bool want = mb.isActiveAndEnabled;
            if (want == mb.liveEnabled) return;
            mb.liveEnabled = want;
            if (want) { Messages.Call(mb, "OnEnable"); }
            else Messages.Call(mb, "OnDisable");
        }

        internal static void ActiveChanged(GameObject root, bool nowActive)
        {
            var list = Subtree(root, true).SelectMany(g => g.components).ToList();
            foreach (var c in list)
            {
                if (c.destroyed) continue;
                if (nowActive) Wake(c);
                else
                {
                    if (c is Behaviour b) RefreshEnabled(b);
                    if (c is MonoBehaviour mb && !mb.go.activeInHierarchy) EngineLoop.StopAllCoroutines(mb);
                }
            }
        }

        // The object and its descendants, parents first; with includeInactive false only the
        // active ones (an inactive object hides its whole subtree).
        internal static IEnumerable<GameObject> Subtree(GameObject root, bool includeInactive)
        {
            if (root == null || root.destroyed) yield break;
            if (!includeInactive && !root.activeInHierarchy) yield break;
            yield return root;
            foreach (var c in root.transform.children.ToList())
                foreach (var g in Subtree(c.go, includeInactive)) yield return g;
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            if (obj is GameObject g) DestroyGameObject(g);
            else if (obj is Transform t) DestroyGameObject(t.go);
            else if (obj is Component c)
            {
                DestroyComponent(c);
                c.go.components.Remove(c);
            }
            else obj.destroyed = true;
        }

        static void DestroyComponent(Component c)
        {
            if (c.destroyed) return;
            if (c is MonoBehaviour mb)
            {
                if (mb.liveEnabled) { mb.liveEnabled = false; Messages.Call(mb, "OnDisable"); }
                EngineLoop.StopAllCoroutines(mb);
                EngineLoop.CancelInvoke(mb, null);
                if (mb.awoken) Messages.Call(mb, "OnDestroy");
                Behaviours.Remove(mb);
            }
            c.destroyed = true;
        }

        static void DestroyGameObject(GameObject g)
        {
            if (g.destroyed) return;
            var all = Subtree(g, true).ToList();
            foreach (var o in all) foreach (var c in o.components.ToList()) if (c is MonoBehaviour) DestroyComponent(c);
            g.transform.parentTr?.children.Remove(g.transform);
            g.transform.parentTr = null;
            foreach (var o in all)
            {
                foreach (var c in o.components) c.destroyed = true;
                o.destroyed = true;
                Objects.Remove(o);
            }
        }

        // ---- queries ----
        internal static IEnumerable<Object> FindObjects(Type type, bool includeInactive)
        {
            if (type == typeof(GameObject))
                return Objects.Where(g => includeInactive || g.activeInHierarchy).Cast<Object>().ToList();
            return Objects.Where(g => includeInactive || g.activeInHierarchy)
                .SelectMany(g => g.components)
                .Where(c => !c.destroyed && type.IsInstanceOfType(c)
                    && (includeInactive || c is not Behaviour b || b.enabled))
                .Cast<Object>().ToList();
        }

        // GameObject.Find: an active object by name, or by a path ("/Root/Child" from a root).
        internal static GameObject Find(string name)
        {
            if (string.IsNullOrEmpty(name)) return null;
            if (name.Contains('/'))
            {
                bool rooted = name.StartsWith("/");
                var parts = name.Trim('/').Split('/');
                foreach (var g in Objects)
                {
                    if (!g.activeInHierarchy || g.name != parts[0]) continue;
                    if (rooted && g.transform.parentTr != null) continue;
                    var t = parts.Length == 1 ? g.transform : g.transform.Find(string.Join("/", parts.Skip(1)));
                    if (t != null && t.go.activeInHierarchy) return t.go;
                }
                return null;
            }
            return Objects.FirstOrDefault(g => g.activeInHierarchy && g.name == name);
        }

        // ---- prefabs ----
        static readonly Dictionary<string, Type> typeByName = new Dictionary<string, Type>();

        internal static Type FindType(string name)
        {
            lock (typeByName)
            {
                if (typeByName.TryGetValue(name, out var t)) return t;
                t = AppDomain.CurrentDomain.GetAssemblies()
                    .Where(a => !a.IsDynamic)
                    .SelectMany(a => { try { return a.GetTypes(); } catch (ReflectionTypeLoadException e) { return e.Types.Where(x => x != null); } })
                    .Where(x => x.FullName == name || x.Name == name)
                    .OrderBy(x => x.FullName == name ? 0 : 1).FirstOrDefault();
                typeByName[name] = t;
                return t;
            }
        }

        // A prefab asset: not in the scene, never awake; Instantiate makes live copies.
        // `file` is an optional ".prefab" file: one component type name a line; a line
        // "child <name>" starts a child object that the following lines fill; a line
        // "empty <field>" names a field of the object's components that the prefab holds empty;
        // "asset <field> <name>" sets that field of them to the asset <name> beside the file.
        internal static GameObject MakePrefab(string name, string file)
        {
            // The scene's own prefabs: <StreamingAssets>/Prefabs/<name>.prefab where one is listed.
            file ??= Path.Combine(Application.streamingAssetsPath, "Prefabs", name + ".prefab");
            var root = new GameObject(name, true);
            if (file != null && File.Exists(file))
            {
                var current = root;
                foreach (var raw in File.ReadAllLines(file))
                {
                    var line = raw.Trim();
                    if (line.Length == 0 || line.StartsWith("#")) continue;
                    if (line.StartsWith("child "))
                    {
                        current = new GameObject(line.Substring(6).Trim(), true);
                        current.transform.parentTr = root.transform;
                        root.transform.children.Add(current.transform);
                        continue;
                    }
                    if (line.StartsWith("empty "))
                    {
                        (current.emptyFields ??= new HashSet<string>()).Add(line.Substring(6).Trim());
                        continue;
                    }
                    if (line.StartsWith("asset "))
                    {
                        var p = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
                        foreach (var c in current.components)
                        {
                            var f = c.GetType().GetField(p[1], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                            f?.SetValue(c, AssetFiles.Load(Path.GetDirectoryName(file), p[2], f.FieldType));
                        }
                        continue;
                    }
                    var t = FindType(line);
                    if (t != null && typeof(Component).IsAssignableFrom(t)) current.AddComponent(t);
                    else Debug.LogWarning("prefab " + name + ": no component type " + line);
                }
            }
            else
            {
                var t = FindType(name);
                if (t != null && typeof(MonoBehaviour).IsAssignableFrom(t) && !t.IsAbstract && !t.IsGenericTypeDefinition)
                    root.AddComponent(t);
            }
            return root;
        }

        // ---- Instantiate ----
        internal static Object Clone(Object original, Transform parent, bool worldStays, Vector3? pos, Quaternion? rot)
        {
            if (original is null) throw new ArgumentException("The Object you want to instantiate is null.");
            if (original is ScriptableObject so)
            {
                var copy = (ScriptableObject)Activator.CreateInstance(so.GetType(), true);
                CopyFields(so, copy, new Dictionary<Object, Object>());
                copy.name = so.name + "(Clone)";
                return copy;
            }
            GameObject src = original is Component comp ? comp.go : original as GameObject;
            // Any Object that is neither a GameObject, a component nor a ScriptableObject, such as
            // a texture, comes back as the original itself, while Unity's Instantiate returns a
            // copy.
            if (src == null) return original;
            var map = new Dictionary<Object, Object>();
            var clone = CloneTree(src, map);
            clone.name = src.name + "(Clone)";
            clone.suspended++;
            if (parent != null) clone.transform.SetParent(parent, worldStays);
            if (pos.HasValue) clone.transform.position = pos.Value;
            if (rot.HasValue) clone.transform.rotation = rot.Value;
            foreach (var pair in map)
                if (pair.Key is Component && !(pair.Key is Transform)) CopyFields(pair.Key, pair.Value, map);
            clone.suspended--;
            if (clone.activeInHierarchy) ActiveChanged(clone, true);
            return original is Component ? map[original] : clone;
        }

        static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map)
        {
            var g = new GameObject(src.name);
            map[src] = g;
            map[src.transform] = g.transform;
            g.tag = src.tag; g.layer = src.layer; g.activeSelfFlag = src.activeSelfFlag;
            g.emptyFields = src.emptyFields;
            g.transform.localPosition = src.transform.localPosition;
            g.transform.localRotation = src.transform.localRotation;
            g.transform.localScale = src.transform.localScale;
            foreach (var c in src.components)
            {
                if (c is Transform || c.destroyed) continue;
                var nc = (Component)Activator.CreateInstance(c.GetType(), true);
                nc.go = g;
                g.components.Add(nc);
                if (nc is MonoBehaviour mb) RegisterBehaviour(mb);
                if (c is Behaviour b) ((Behaviour)nc).SetEnabledSilently(b.enabled);
                map[c] = nc;
            }
            foreach (var child in src.transform.children.ToList())
            {
                var cg = CloneTree(child.go, map);
                cg.transform.parentTr = g.transform;
                g.transform.children.Add(cg.transform);
            }
            return g;
        }

        static void CopyFields(object from, object to, Dictionary<Object, Object> map)
        {
            for (var t = from.GetType(); t != null && t != typeof(Object); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute))) continue;
                    // Serialized fields; on the stand-ins' own components also the values behind
                    // their properties (an AudioSource's clip, volume, ...).
                    bool serialized = f.IsPublic || f.IsDefined(typeof(SerializeField))
                        || (!IsGameType(t) && f.Name.EndsWith("k__BackingField")
                            && (f.FieldType.IsValueType || f.FieldType == typeof(string) || typeof(Object).IsAssignableFrom(f.FieldType)));
                    if (serialized) f.SetValue(to, Remap(f.GetValue(from), map));
                }
        }

        // Object references inside the copied hierarchy point at the copies; arrays, lists and
        // serializable classes are copied, as Unity's serializer does.
        static object Remap(object v, Dictionary<Object, Object> map)
        {
            switch (v)
            {
                case null: return null;
                case Object o: return map.TryGetValue(o, out var m) ? m : o;
                // A delegate is shared with the copy, while Unity's serializer does not store
                // delegates, so a Unity copy keeps whatever its constructor gave the field.
                case string or Delegate: return v;
                case Array arr:
                    var a = (Array)arr.Clone();
                    for (int i = 0; i < a.Length; i++) a.SetValue(Remap(a.GetValue(i), map), i);
                    return a;
                case IList list when v.GetType().IsGenericType:
                    var l = (IList)Activator.CreateInstance(v.GetType());
                    foreach (var e in list) l.Add(Remap(e, map));
                    return l;
            }
            var t = v.GetType();
            if (!t.IsClass || !t.IsSerializable) return v;
            var copy = Activator.CreateInstance(t, true);
            // Every instance field of the nested object is copied, private ones too, while Unity's
            // serializer copies only public fields and those marked SerializeField.
            foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                if (!f.IsDefined(typeof(NonSerializedAttribute))) f.SetValue(copy, Remap(f.GetValue(v), map));
            return copy;
        }

        // ---- serialized fields, filled as a scene would hold them ----
        [ThreadStatic] static List<Type> filling;
        const int MaxFillDepth = 6;

        internal static bool IsGameType(Type t) => t.Assembly != typeof(Object).Assembly;

        static void FillSerializedFields(MonoBehaviour mb)
        {
            var type = mb.GetType();
            if (!IsGameType(type)) return;
            filling ??= new List<Type>();
            filling.Add(type);
            try
            {
                foreach (var f in SerializedFields(type))
                {
                    var v = f.GetValue(mb);
                    if (v == null && mb.go.emptyFields != null && mb.go.emptyFields.Contains(f.Name)) continue;
                    if (v == null) v = MakeFieldValue(mb, f);
                    else if (v.GetType().IsSerializable && IsGameType(v.GetType()) && !v.GetType().IsEnum) FillNested(mb, v);
                    if (v != null) f.SetValue(mb, v);
                }
            }
            finally { filling.RemoveAt(filling.Count - 1); }
        }

        // A serializable struct or class of the game's inside a component (a group of sound
        // sources, say): its Component and GameObject fields are filled the same way.
        static void FillNested(MonoBehaviour owner, object nested)
        {
            foreach (var f in nested.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
                if ((typeof(Component).IsAssignableFrom(f.FieldType) || f.FieldType == typeof(GameObject)) && f.GetValue(nested) == null)
                    f.SetValue(nested, MakeFieldValue(owner, f));
        }

        static readonly Dictionary<Type, FieldInfo[]> fieldCache = new Dictionary<Type, FieldInfo[]>();
        static FieldInfo[] SerializedFields(Type type)
        {
            lock (fieldCache)
            {
                if (fieldCache.TryGetValue(type, out var fs)) return fs;
                var list = new List<FieldInfo>();
                for (var t = type; t != null && IsGameType(t); t = t.BaseType)
                    foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if ((f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute)))
                            list.Add(f);
                return fieldCache[type] = list.ToArray();
            }
        }

        static object MakeFieldValue(MonoBehaviour owner, FieldInfo f)
        {
            var ft = f.FieldType;
            if (ft == typeof(string)) return "";
            if (ft.IsArray) return Array.CreateInstance(ft.GetElementType(), 0);
            if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)) return Activator.CreateInstance(ft);
            // A child the prefab names after the field comes first.
            var named = owner.transform.Find(f.Name);
            if (ft == typeof(GameObject))
            {
                if (named != null) return named.gameObject;
                if (filling.Count > MaxFillDepth) return null;
                var g = new GameObject(f.Name);
                g.transform.SetParent(owner.transform, false);
                return g;
            }
            if (typeof(Component).IsAssignableFrom(ft))
            {
                if (ft.IsAbstract || ft.IsInterface || ft.ContainsGenericParameters) return null;
                var found = named != null ? named.gameObject.GetComponent(ft) : null;
                // Then the component on the object itself (a prefab wires its own parts).
                found ??= owner.gameObject.GetComponent(ft);
                if (found != null) return found;
                if (IsGameType(ft) && IsSingleton(ft))
                {
                    var existing = FindObjects(ft, true).FirstOrDefault();
                    if (existing != null) return existing;
                }
                if (filling.Count > MaxFillDepth || filling.Contains(ft)) return null;
                var g = new GameObject(f.Name);
                g.transform.SetParent(owner.transform, false);
                return g.AddComponent(ft);
            }
            if (typeof(Object).IsAssignableFrom(ft)) return null;
            if (ft.IsClass && !ft.IsAbstract && ft.IsSerializable && !typeof(Delegate).IsAssignableFrom(ft)
                && ft.GetConstructor(Type.EmptyTypes) != null)
                return Activator.CreateInstance(ft);
            return null;
        }

        static bool IsSingleton(Type t)
        {
            for (var b = t; b != null; b = b.BaseType)
            {
                if (b.IsGenericType && b.GetGenericTypeDefinition().Name.StartsWith("Singleton")) return true;
            }
            return t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic).Any(x => x.FieldType == t);
        }
    }

    // Calls by method name, as Unity's messages, Invoke and SendMessage do (private methods too).
    internal static class Messages
    {
        static readonly Dictionary<(Type, string, int), MethodInfo> cache = new Dictionary<(Type, string, int), MethodInfo>();

        internal static MethodInfo Find(Type type, string name, int argCount)
        {
            lock (cache)
            {
                if (cache.TryGetValue((type, name, argCount), out var m)) return m;
                for (var t = type; t != null && m == null; t = t.BaseType)
                    m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .Where(x => x.Name == name && !x.IsGenericMethodDefinition)
                        .OrderBy(x => x.GetParameters().Length == argCount ? 0 : 1)
                        .FirstOrDefault(x => x.GetParameters().Length == argCount || (argCount == 1 && x.GetParameters().Length == 0)
                            || x.GetParameters().Skip(argCount).All(p => p.IsOptional));
                return cache[(type, name, argCount)] = m;
            }
        }

        // Lifecycle callbacks: an exception is logged and the loop goes on, as in Unity.
        internal static void Call(MonoBehaviour mb, string name)
        {
            var m = Find(mb.GetType(), name, 0);
            if (m == null) return;
            var r = Invoke(mb, m, null);
            if (r is IEnumerator e && (name == "Start" || name == "OnEnable")) EngineLoop.StartCoroutine(mb, e);
        }

        internal static bool Send(MonoBehaviour mb, string name, object value)
        {
            var m = Find(mb.GetType(), name, value == null ? 0 : 1);
            if (m == null) return false;
            var ps = m.GetParameters();
            object[] args = null;
            if (ps.Length > 0)
            {
                args = new object[ps.Length];
                for (int i = 0; i < ps.Length; i++)
                    args[i] = i == 0 && value != null ? Convert(value, ps[0].ParameterType) : ps[i].HasDefaultValue ? ps[i].DefaultValue : null;
            }
            var r = Invoke(mb, m, args);
            if (r is IEnumerator e) EngineLoop.StartCoroutine(mb, e);
            return true;
        }

        static object Convert(object value, Type to)
        {
            if (value == null || to.IsInstanceOfType(value)) return value;
            if (value is string s)
            {
                if (to.IsEnum) return Enum.Parse(to, s, true);
                if (to == typeof(bool)) return bool.Parse(s);
                // A drag's delta as "x,y".
                if (to == typeof(Vector2)) { var xy = s.Split(','); return new Vector2(float.Parse(xy[0], System.Globalization.CultureInfo.InvariantCulture), float.Parse(xy[1], System.Globalization.CultureInfo.InvariantCulture)); }
                return System.Convert.ChangeType(s, to, System.Globalization.CultureInfo.InvariantCulture);
            }
            return to.IsEnum ? Enum.ToObject(to, value) : System.Convert.ChangeType(value, to);
        }

        internal static object Invoke(object target, MethodInfo m, object[] args)
        {
            try { return m.Invoke(target, args); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); return null; }
        }
    }
}
