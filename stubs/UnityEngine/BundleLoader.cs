// Stand-in for the Unity engine (UnityEngine): a plain replacement so the game's code runs outside Unity.
// BundleLoader: reads a bundle file (JSON, see the bundle format agreed with the content) into its
// asset: a prefab GameObject (an asset, not in the scene), a Material, an AudioClip or a Texture2D.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    internal static class BundleLoader
    {
        private const BindingFlags kFields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        private static Dictionary<string, Type> s_componentTypes;

        private static readonly JsonDocumentOptions kOptions = new JsonDocumentOptions
        {
            CommentHandling = JsonCommentHandling.Skip,
            AllowTrailingCommas = true,
        };

        internal static AssetBundle LoadBundle(string path)
        {
            try
            {
                using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(path), kOptions))
                {
                    JsonElement top = doc.RootElement;
                    string type = Str(top, "type", string.Empty);
                    string name = Str(top, "name", Path.GetFileNameWithoutExtension(path));
                    Object asset = null;
                    switch (type)
                    {
                        case "GameObject":
                            JsonElement root;
                            if (!top.TryGetProperty("root", out root))
                            {
                                Debug.LogError("Bundle " + path + ": no root node");
                                break;
                            }
                            asset = BuildPrefab(root, name);
                            break;
                        case "Material":
                            Material mat = new Material(Shader.Find(Str(top, "shader", "Diffuse")));
                            mat.name = name;
                            string tex = Str(top, "mainTexture", null);
                            if (tex != null)
                            {
                                // The texture is a 0×0 placeholder that has only the given name,
                                // unlike Unity, where a material points at a real texture with
                                // pixels.
                                mat.mainTexture = NewTexture(tex, 0, 0);
                            }
                            JsonElement color;
                            if (top.TryGetProperty("color", out color))
                            {
                                mat.color = (Color)Convert(color, typeof(Color), null);
                            }
                            asset = mat;
                            break;
                        case "AudioClip":
                            AudioClip clip = new AudioClip();
                            clip.name = name;
                            // A clip here has only a name and a length and no sample data, unlike
                            // Unity's audio clips.
                            clip.length = Num(top, "length", 0f);
                            asset = clip;
                            break;
                        case "Texture2D":
                            asset = NewTexture(name, (int)Num(top, "width", 0f), (int)Num(top, "height", 0f));
                            break;
                        default:
                            Debug.LogError("Bundle " + path + ": unknown asset type '" + type + "'");
                            break;
                    }
                    string header = Str(top, "header", null);
                    TextAsset headerAsset = header == null ? null : new TextAsset("header", System.Text.Encoding.UTF8.GetBytes(header));
                    return new AssetBundle(asset, headerAsset);
                }
            }
            catch (Exception e)
            {
                Debug.LogError("Bundle " + path + " could not be read: " + e.Message);
                return null;
            }
        }

        internal static Texture2D LoadTexture(string path)
        {
            try
            {
                using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(path), kOptions))
                {
                    JsonElement top = doc.RootElement;
                    return NewTexture(Str(top, "name", Path.GetFileNameWithoutExtension(path)),
                        (int)Num(top, "width", 0f), (int)Num(top, "height", 0f));
                }
            }
            catch (Exception)
            {
                return NewTexture(Path.GetFileNameWithoutExtension(path), 0, 0);
            }
        }

        private static Texture2D NewTexture(string name, int width, int height)
        {
            Texture2D tex = new Texture2D(width, height);
            tex.name = name;
            return tex;
        }

        internal static void DestroyAsset(Object asset)
        {
            // Destroying only sets flags, on the asset and, for a prefab, on each of its
            // components and descendants; unlike Unity's Destroy, nothing is released here.
            GameObject go = asset as GameObject;
            if (go != null)
            {
                foreach (Component c in go.m_components)
                {
                    c.m_destroyed = true;
                }
                foreach (Transform child in go.transform.m_children)
                {
                    DestroyAsset(child.m_gameObject);
                }
            }
            asset.m_destroyed = true;
        }

        // ---------------------------------------------------------------- prefabs

        private static GameObject BuildPrefab(JsonElement rootNode, string name)
        {
            List<KeyValuePair<Component, JsonElement>> pending = new List<KeyValuePair<Component, JsonElement>>();
            GameObject root = BuildNode(rootNode, null, name, pending);
            foreach (KeyValuePair<Component, JsonElement> p in pending)
            {
                foreach (JsonProperty field in p.Value.EnumerateObject())
                {
                    SetMember(p.Key, field.Name, field.Value, root);
                }
            }
            return root;
        }

        private static GameObject BuildNode(JsonElement node, Transform parent, string defaultName,
            List<KeyValuePair<Component, JsonElement>> pending)
        {
            GameObject go = new GameObject(Str(node, "name", defaultName), true);
            go.m_activeSelf = Bool(node, "active", true);
            go.tag = Str(node, "tag", "Untagged");
            go.layer = (int)Num(node, "layer", 0f);
            Transform t = go.transform;
            JsonElement v;
            if (node.TryGetProperty("position", out v))
            {
                t.m_localPosition = (Vector3)Convert(v, typeof(Vector3), null);
            }
            if (node.TryGetProperty("rotation", out v))
            {
                t.m_localRotation = Quaternion.Euler((Vector3)Convert(v, typeof(Vector3), null));
            }
            if (node.TryGetProperty("scale", out v))
            {
                t.m_localScale = (Vector3)Convert(v, typeof(Vector3), null);
            }
            if (parent != null)
            {
                t.m_parent = parent;
                parent.m_children.Add(t);
            }

            if (node.TryGetProperty("components", out v))
            {
                foreach (JsonElement comp in v.EnumerateArray())
                {
                    string typeName = Str(comp, "type", string.Empty);
                    Type type = FindComponentType(typeName);
                    if (type == null)
                    {
                        Debug.LogError("Bundle: unknown component type '" + typeName + "' on " + go.name);
                        continue;
                    }
                    Component c = type == typeof(Transform) ? t : Engine.CreateComponent(go, type);
                    bool enabled = Bool(comp, "enabled", true);
                    if (c is Behaviour)
                    {
                        ((Behaviour)c).m_enabled = enabled;
                    }
                    else if (c is Collider)
                    {
                        ((Collider)c).m_enabled = enabled;
                    }
                    else if (c is Renderer)
                    {
                        ((Renderer)c).enabled = enabled;
                    }
                    JsonElement fields;
                    if (comp.TryGetProperty("fields", out fields))
                    {
                        pending.Add(new KeyValuePair<Component, JsonElement>(c, fields));
                    }
                }
            }
            if (node.TryGetProperty("children", out v))
            {
                foreach (JsonElement child in v.EnumerateArray())
                {
                    BuildNode(child, t, "GameObject", pending);
                }
            }
            return go;
        }

        private static Type FindComponentType(string name)
        {
            if (s_componentTypes == null)
            {
                s_componentTypes = new Dictionary<string, Type>();
                foreach (Type t in Assembly.GetExecutingAssembly().GetTypes())
                {
                    if (typeof(Component).IsAssignableFrom(t) && !t.IsAbstract && !t.IsGenericTypeDefinition &&
                        !s_componentTypes.ContainsKey(t.Name))
                    {
                        s_componentTypes[t.Name] = t;
                    }
                }
            }
            Type type;
            return s_componentTypes.TryGetValue(name, out type) ? type : null;
        }

        // ---------------------------------------------------------------- fields

        /// <summary>Sets a saved field (public or [SerializeField]; an engine field m_NAME too) or a
        /// public settable property of target by name.</summary>
        private static void SetMember(object target, string name, JsonElement value, GameObject root)
        {
            Type type = target.GetType();
            FieldInfo field = FindField(type, name) ?? FindField(type, "m_" + name);
            if (field != null)
            {
                field.SetValue(target, Convert(value, field.FieldType, root));
                return;
            }
            PropertyInfo prop = type.GetProperty(name, BindingFlags.Instance | BindingFlags.Public);
            if (prop != null && prop.GetSetMethod() != null && prop.GetIndexParameters().Length == 0)
            {
                prop.SetValue(target, Convert(value, prop.PropertyType, root));
                return;
            }
            Debug.LogError("Bundle: unknown field '" + name + "' on " + type.Name);
        }

        private static FieldInfo FindField(Type type, string name)
        {
            for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
            {
                FieldInfo f = t.GetField(name, kFields);
                if (f != null && !f.IsStatic && !f.IsInitOnly && (f.IsPublic || f.IsDefined(typeof(SerializeField), false)))
                {
                    return f;
                }
            }
            return null;
        }

        private static object Convert(JsonElement v, Type type, GameObject root)
        {
            if (v.ValueKind == JsonValueKind.Null)
            {
                return null;
            }
            if (type == typeof(string))
            {
                return v.ValueKind == JsonValueKind.String ? v.GetString() : v.GetRawText();
            }
            if (type == typeof(bool))
            {
                return v.GetBoolean();
            }
            if (type.IsEnum)
            {
                return v.ValueKind == JsonValueKind.String ? Enum.Parse(type, v.GetString(), true) : Enum.ToObject(type, v.GetInt64());
            }
            if (type.IsPrimitive)
            {
                return System.Convert.ChangeType(v.GetDouble(), type);
            }
            if (type == typeof(Vector2) || type == typeof(Vector3) || type == typeof(Vector4) ||
                type == typeof(Quaternion) || type == typeof(Color) || type == typeof(Rect))
            {
                float[] n = new float[4];
                int count = 0;
                foreach (JsonElement e in v.EnumerateArray())
                {
                    if (count < 4)
                    {
                        n[count] = (float)e.GetDouble();
                    }
                    count++;
                }
                if (type == typeof(Vector2)) return new Vector2(n[0], n[1]);
                if (type == typeof(Vector3)) return new Vector3(n[0], n[1], n[2]);
                if (type == typeof(Vector4)) return new Vector4(n[0], n[1], n[2], n[3]);
                if (type == typeof(Quaternion)) return new Quaternion(n[0], n[1], n[2], n[3]);
                if (type == typeof(Color)) return new Color(n[0], n[1], n[2], count > 3 ? n[3] : 1f);
                return new Rect(n[0], n[1], n[2], n[3]);
            }
            if (type.IsArray)
            {
                List<object> items = new List<object>();
                foreach (JsonElement e in v.EnumerateArray())
                {
                    items.Add(Convert(e, type.GetElementType(), root));
                }
                Array array = Array.CreateInstance(type.GetElementType(), items.Count);
                for (int i = 0; i < items.Count; ++i)
                {
                    array.SetValue(items[i], i);
                }
                return array;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList list = (IList)Activator.CreateInstance(type);
                foreach (JsonElement e in v.EnumerateArray())
                {
                    list.Add(Convert(e, type.GetGenericArguments()[0], root));
                }
                return list;
            }
            JsonElement refPath;
            if (v.ValueKind == JsonValueKind.Object && v.TryGetProperty("ref", out refPath))
            {
                return Resolve(refPath.GetString(), type, root);
            }
            if (typeof(Object).IsAssignableFrom(type) && v.ValueKind == JsonValueKind.String)
            {
                // A string names an asset, and a new placeholder is made on each call, so two
                // fields naming the same asset get distinct objects, unlike Unity, where
                // references to one asset share it.
                return NamedAsset(v.GetString(), type);
            }
            if (v.ValueKind == JsonValueKind.Object)
            {
                object obj = typeof(Object).IsAssignableFrom(type) ? Activator.CreateInstance(type, true) : Serialization.NewPlain(type);
                foreach (JsonProperty p in v.EnumerateObject())
                {
                    SetMember(obj, p.Name, p.Value, root);
                }
                return obj;
            }
            Debug.LogError("Bundle: cannot read " + v.GetRawText() + " as " + type.Name);
            return type.IsValueType ? Activator.CreateInstance(type) : null;
        }

        private static object Resolve(string path, Type type, GameObject root)
        {
            Transform node = string.IsNullOrEmpty(path) ? root.transform : root.transform.Find(path);
            if (node == null)
            {
                Debug.LogError("Bundle: no node '" + path + "' under " + root.name);
                return null;
            }
            if (type == typeof(GameObject))
            {
                return node.gameObject;
            }
            Component c = node.gameObject.GetComponent(type);
            if (c == null)
            {
                Debug.LogError("Bundle: no " + type.Name + " on node '" + path + "' under " + root.name);
            }
            return c;
        }

        /// <summary>A placeholder asset of that name: a material, a clip, a texture.</summary>
        private static Object NamedAsset(string name, Type type)
        {
            Object asset;
            if (typeof(Material).IsAssignableFrom(type))
            {
                asset = new Material(Shader.Find("Diffuse"));
            }
            else if (typeof(Texture).IsAssignableFrom(type))
            {
                asset = new Texture2D(0, 0);
            }
            else if (type == typeof(AnimationClip) || type == typeof(AudioClip) || type == typeof(Sprite))
            {
                asset = (Object)Activator.CreateInstance(type);
            }
            else
            {
                Debug.LogError("Bundle: cannot make a " + type.Name + " named " + name);
                return null;
            }
            asset.name = name;
            return asset;
        }

        private static string Str(JsonElement e, string name, string fallback)
        {
            JsonElement v;
            return e.TryGetProperty(name, out v) && v.ValueKind == JsonValueKind.String ? v.GetString() : fallback;
        }

        private static float Num(JsonElement e, string name, float fallback)
        {
            JsonElement v;
            return e.TryGetProperty(name, out v) && v.ValueKind == JsonValueKind.Number ? (float)v.GetDouble() : fallback;
        }

        private static bool Bool(JsonElement e, string name, bool fallback)
        {
            JsonElement v;
            return e.TryGetProperty(name, out v) && (v.ValueKind == JsonValueKind.True || v.ValueKind == JsonValueKind.False) ? v.GetBoolean() : fallback;
        }
    }
}
