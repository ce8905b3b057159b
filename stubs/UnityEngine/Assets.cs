// Stand-in for the Unity engine (UnityEngine): a plain replacement so the game's code runs outside Unity.
// Loading content: WWW (file:// urls under Assets/StreamingAssets), AssetBundle (one JSON asset,
// see BundleLoader), TextAsset and Resources (Assets/Resources/NAME.bytes).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        private readonly byte[] m_bytes;

        internal TextAsset(string name, byte[] bytes)
        {
            this.name = name;
            m_bytes = bytes;
        }

        public string text
        {
            get { return Encoding.UTF8.GetString(m_bytes); }
        }

        public byte[] bytes
        {
            get { return m_bytes; }
        }
    }

    public static class Resources
    {
        public static Object Load(string path)
        {
            // Only NAME.bytes files load, each as a TextAsset named after the path's last part,
            // unlike Unity, where Resources.Load returns any asset type kept under a Resources
            // folder; a missing file gives null, as in Unity.
            string file = Path.Combine(Application.dataPath, "Resources", path + ".bytes");
            if (!File.Exists(file))
            {
                return null;
            }
            return new TextAsset(Path.GetFileName(path), File.ReadAllBytes(file));
        }
    }

    public sealed class AssetBundleRequest : YieldInstruction
    {
        private readonly Object m_asset;

        internal AssetBundleRequest(Object asset)
        {
            m_asset = asset;
        }

        public Object asset
        {
            get { return m_asset; }
        }
    }

    public sealed class AssetBundle : Object
    {
        private readonly Object m_mainAsset;
        private readonly TextAsset m_header;
        private readonly List<Object> m_loaded = new List<Object>();

        internal AssetBundle(Object mainAsset, TextAsset header)
        {
            m_mainAsset = mainAsset;
            m_header = header;
        }

        public Object mainAsset
        {
            get { return Loaded(m_mainAsset); }
        }

        private Object Loaded(Object asset)
        {
            if (asset != null && !m_loaded.Contains(asset))
            {
                m_loaded.Add(asset);
            }
            return asset;
        }

        public bool Contains(string name)
        {
            if (name == "header")
            {
                return m_header != null;
            }
            return (object)m_mainAsset != null && m_mainAsset.name == name;
        }

        public Object Load(string name)
        {
            return Load(name, typeof(Object));
        }

        /// <summary>The bundle holds one asset: it is returned when it is of that type, whatever the name.</summary>
        public Object Load(string name, Type type)
        {
            if (m_destroyed)
            {
                return null;
            }
            if (name == "header" && m_header != null && type.IsInstanceOfType(m_header))
            {
                return Loaded(m_header);
            }
            if ((object)m_mainAsset != null && type.IsInstanceOfType(m_mainAsset))
            {
                return Loaded(m_mainAsset);
            }
            return null;
        }

        public AssetBundleRequest LoadAsync(string name, Type type)
        {
            // Loads at once, so the request already holds its asset, unlike Unity, where the load
            // runs in the background.
            return new AssetBundleRequest(Load(name, type));
        }

        /// <summary>Unload(true) also destroys the assets loaded from the bundle.</summary>
        public void Unload(bool unloadAllLoadedObjects)
        {
            if (unloadAllLoadedObjects)
            {
                foreach (Object asset in m_loaded)
                {
                    BundleLoader.DestroyAsset(asset);
                }
            }
            m_loaded.Clear();
            m_destroyed = true;
        }
    }

    public sealed class WWW : IDisposable
    {
        private readonly string m_path;
        private readonly string m_error;
        private AssetBundle m_bundle;
        private Texture2D m_texture;

        public WWW(string url)
        {
            const string prefix = "file://";
            if (!url.StartsWith(prefix, StringComparison.Ordinal))
            {
                m_error = "Unsupported URL " + url;
                return;
            }
            m_path = Path.Combine(Application.streamingAssetsPath, url.Substring(prefix.Length));
            if (!File.Exists(m_path))
            {
                m_error = "Couldn't open file " + m_path;
            }
        }

        public string error
        {
            get { return m_error; }
        }

        public AssetBundle assetBundle
        {
            get
            {
                if (m_bundle == null && m_error == null)
                {
                    m_bundle = BundleLoader.LoadBundle(m_path);
                }
                return m_bundle;
            }
        }

        public Texture2D texture
        {
            get
            {
                if (m_texture == null && m_error == null)
                {
                    m_texture = BundleLoader.LoadTexture(m_path);
                }
                return m_texture;
            }
        }

        public Texture2D textureNonReadable
        {
            get { return texture; }
        }

        public void Dispose()
        {
        }
    }
}
