/*
 * Records placed scene objects and rebuilds them together with lighting settings. AddElement
 * groups objects by resource name into SceneItem entries, storing each instance's transform and
 * its renderers' lightmap index and tiling offset. The Start coroutine installs light probes and
 * lightmaps, applies fog, ambient, flare, halo and skybox settings, loads every item's asset
 * through ResourceCenter, and waits until all load callbacks have run. It then instantiates one
 * copy per recorded ObjectInfo under this object, restores the lightmap data, shares materials by
 * name and batches the children, while the progress field reports how far it has got.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

/// <summary>
/// 场景搭建工具类(修改场景配置、记录场景元素、动态加载场景)
/// </summary>
public class SceneSetup : MonoBehaviour
{
    /// <summary>
    /// 场景中的元素
    /// </summary>
    [Serializable]
    public class SceneElement
    {
        public string resName = string.Empty;
        public Vector3 worldPos = Vector3.zero;
        public Vector3 eulerAngles = Vector3.zero;
        public Vector3 scale = Vector3.one;
    }
    
    [Serializable]
    public class SceneItem
    {
        /// <summary>
        /// Filled only by the load callback in Start; NonSerialized keeps it out of the saved data.
        /// </summary>
        [NonSerialized]
        public UnityEngine.Object asset;
        public string res = string.Empty;
        public List<ObjectInfo> objects = new List<ObjectInfo>(); 
    }

    [Serializable]
    public class ObjectInfo
    {
        public Vector3 position;
        public Vector3 eulerAngles;
        public Vector3 scale;  
        
        /// <summary>
        /// One entry per renderer, in GetComponentsInChildren order including inactive ones; Start
        /// reapplies them by that index, so the asset must keep the same renderer count and order.
        /// </summary>
        public List<int> lightmapIndexs = new List<int>();
        public List<Vector4> lightmapTilingOffsets = new List<Vector4>();
    }

    /// <summary>
    /// Runs from 0 to 0.9 while assets load and is set to 1 once building is finished.
    /// </summary>
    public float progress = 0;

    /// <summary>
    /// 是否有雾
    /// </summary>
    [SerializeField]
    public bool fog = false;
    /// <summary>
    /// 雾的颜色
    /// </summary>
    [SerializeField]
    public Color fogColor = new Color(128f / 255f, 128f / 255f, 128f / 255f, 1f);
    /// <summary>
    /// 雾的密度
    /// </summary>
    [SerializeField]
    public float fogDensity = 0.001f;
    /// <summary>
    /// 雾的模式
    /// </summary>
    [SerializeField]
    public FogMode fogMode = FogMode.Exponential;
    /// <summary>
    /// 雾的开始
    /// </summary>
    [SerializeField]
    public float fogStart = 0f;
    /// <summary>
    /// 雾的结束
    /// </summary>
    [SerializeField]
    public float fogEnd = 0f;

    /// <summary>
    /// 环境色
    /// </summary>
    [SerializeField]
    public Color ambientLight = Color.white;
    /// <summary>
    /// 光晕的强度
    /// </summary>
    [SerializeField]
    public float HaloStrength = 0.5f;
    /// <summary>
    /// 光斑的强度
    /// </summary>
    [SerializeField]
    public float FlareStrength;
    /// <summary>
    /// 光斑的淡化速度
    /// </summary>
    [SerializeField]
    public float FadeSpeed;

    /// <summary>
    /// 天空盒
    /// </summary>
    [SerializeField]
    public string skyBoxMaterial;

    /// <summary>
    /// 场景中的元素
    /// </summary>
    public List<SceneElement> elements = new List<SceneElement>();

    
    [SerializeField]
    private LightProbes mLightProbes;

    [SerializeField]
    private Texture2D[] mLightmaps;

    /// <summary>
    /// 灯光贴图（光照探针）
    /// </summary>
    public LightProbes LightProbes
    {
        get { return mLightProbes; }
        set { mLightProbes = value; }
    }

    /// <summary>
    /// 光照贴图
    /// </summary>
    public Texture2D[] Lightmaps
    {
        get { return mLightmaps; }
        set { mLightmaps = value; }
    }

    [SerializeField]
    private List<SceneItem> mItems = new List<SceneItem>();
    /// <summary>
    /// 记录场景结合体
    /// </summary>
    public List<SceneItem> Items { get { return mItems; } set { mItems = value; } }

    public void AddElement(GameObject go, string resName)
    {
        // Items are keyed by resource name; another object with the same resName adds an
        // ObjectInfo to the existing item instead of creating a new one.
        SceneItem item = mItems.Find(delegate(SceneItem item_) { return item_.res == resName; });
        if (item == null)
        {
            item = new SceneItem();
            item.res = resName;
            mItems.Add(item);
        }

        ObjectInfo info = new ObjectInfo();
        info.position = go.transform.position;
        info.eulerAngles = go.transform.eulerAngles;
        // The world-space lossyScale is stored, and Start writes it back as localScale under this
        // object.
        info.scale = go.transform.lossyScale;

        Renderer[] renders = go.GetComponentsInChildren<Renderer>(true);
        foreach (Renderer r in renders)
        {
            info.lightmapIndexs.Add(r.lightmapIndex);
            info.lightmapTilingOffsets.Add(r.lightmapTilingOffset);
        }

        item.objects.Add(info);
    }

    /// <summary>
    /// Maps a material name to the first Material seen with that name across all loaded assets.
    /// </summary>
    private Dictionary<string, Material> mCacheMaterials = new Dictionary<string, Material>();
    /// <summary>
    /// 动态加载场景
    /// </summary>
    /// <returns></returns>
    public IEnumerator Start()
    {
        //灯光探针
        LightmapSettings.lightProbes = mLightProbes;

        //烘培枚图集长度
        int len = (mLightmaps.Length + 1) / 2;
        // Lightmaps are stored in pairs, far then near. Example: 6 textures give 3 LightmapData.
        // An odd count rounds up, and the last far map then has no near map.
        LightmapData[] lightmapDatas = new LightmapData[len];

        //把枚图赋值到对应的图集容器中
        for (int i = 0; i < len; i++)
        {
            lightmapDatas[i] = new LightmapData();
            lightmapDatas[i].lightmapFar = mLightmaps[2 * i];
            lightmapDatas[i].lightmapNear = 2 * i + 1 < mLightmaps.Length ? mLightmaps[2 * i + 1] : null;
        }
        // 创建乱容器
        LightmapSettings.lightmaps = lightmapDatas;
        progress = 0;
        //设置环境
        RenderSettings.ambientLight = ambientLight;
        RenderSettings.flareFadeSpeed = FadeSpeed;
        RenderSettings.flareStrength = FlareStrength;

        RenderSettings.fog = fog;
        RenderSettings.fogColor = fogColor;
        RenderSettings.fogDensity = fogDensity;
        RenderSettings.fogEndDistance = fogEnd;
        RenderSettings.fogMode = fogMode;
        RenderSettings.fogStartDistance = fogStart;
        RenderSettings.haloStrength = HaloStrength;
        if (string.IsNullOrEmpty(skyBoxMaterial))
        {
            RenderSettings.skybox = null;
        }
        else
        {
            // The skybox arrives through a callback that the coroutine does not wait for, so it
            // can be applied after progress reaches 1.
            Singleton<ResourceCenter>.instance.Load(skyBoxMaterial, ResourceCenter.AssetType.Metial, false,delegate(UnityEngine.Object o) {
                RenderSettings.skybox = o as Material;
            }, false);
        }

        int itemSuccess = 0;
        //加载场景闭合体
        for (int i = 0; i < mItems.Count; i++)
        {            
            SceneItem si = mItems[i];
            // The callback matches this si, not the loaded object's name, so an asset whose name
            // differs from its res path (a folder in the path) is still counted.
            Singleton<ResourceCenter>.instance.Load(si.res, false, delegate(UnityEngine.Object o)
            {
                for (int n = 0; n < mItems.Count; n++)
                {
                    if (mItems[n] == si)
                    {
                        si.asset = o;
                        Debug.Log("resname :" + si.res);
                        GameObject go = o as GameObject;
                        // The loaded asset has to be a GameObject here and for Instantiate below;
                        // its renderers' non-null materials go into the cache.
                        Renderer[] renderers = go.GetComponentsInChildren<Renderer>(true);
                        foreach (Renderer r in renderers)
                        {
                            Material[] materials = r.sharedMaterials;
                            foreach (Material m in materials)
                            {
                                if (m == null)
                                {
                                    continue;
                                }
                                if (!mCacheMaterials.ContainsKey(m.name))
                                {
                                    mCacheMaterials.Add(m.name,m);
                                }
                            }
                        }
                        // Counted once per item found in mItems; break ends the scan at the match.
                        itemSuccess++;
                        break;
                    }
                }
            }, false);                
        }

        for (;;)
        {
            // Example: 2 of 4 items loaded gives 0.9 * 0.5 = 0.45. With no items, 0/0 gives NaN
            // here once before the check exits the loop.
            progress = 0.9f*((float)itemSuccess/mItems.Count);
            if (itemSuccess >= mItems.Count)
            {
                break;
            }
            // Waits one frame per check; if a load never calls back, the coroutine stays in this
            // loop.
            yield return 0;
        }

        Debug.Log("init ok count :" + mItems.Count);

        for (int i = 0; i < mItems.Count; i++)
        {
            SceneItem si = mItems[i];

            for (int j = 0; j < si.objects.Count; j++)
            {
                GameObject go = Instantiate(si.asset) as GameObject;                
                // Parented before the world position and rotation are set, so those keep their
                // recorded values.
                go.transform.parent = gameObject.transform;

                ObjectInfo oi = si.objects[j];

                go.transform.position = oi.position;
                go.transform.eulerAngles = oi.eulerAngles;
                go.transform.localScale = oi.scale;

                Renderer[] renderers = go.transform.GetComponentsInChildren<Renderer>(true);
                for (int n = 0; n < renderers.Length; n++)
                {
                    // Indexing by n needs the recorded lists to be at least as long as this
                    // instance's renderer array; more renderers than entries throws
                    // ArgumentOutOfRangeException.
                    renderers[n].lightmapIndex = oi.lightmapIndexs[n];
                    renderers[n].lightmapTilingOffset = oi.lightmapTilingOffsets[n];
                }

                foreach (Renderer r in renderers)
                {
                    Material[] materials = r.sharedMaterials;
                    for (int k = 0; k < materials.Length; k++)
                    {
                        if (materials[k] == null)
                        {
                            continue;
                        }
                        if (mCacheMaterials.ContainsKey(materials[k].name))
                        {
                            // Swaps in the cached Material of the same name, so all instances end
                            // up sharing one object per material name.
                            materials[k] = mCacheMaterials[materials[k].name];
                        }
                    }
                    // sharedMaterials returns a copy of the array, so the edited array has to be
                    // assigned back.
                    r.sharedMaterials = materials;
                }
            }           
        }

        // Combines the meshes under this object for static batching after every instance is
        // placed, so they should not be moved afterwards.
        StaticBatchingUtility.Combine(gameObject);

        progress = 1f;
        // Yields once more after progress is set to 1, and then the coroutine ends.
        yield return 0;
    }
}
