/*
 * Loads, owns and decorates the pet's model object. LoadRes instantiates the named model and
 * passes it first to this controller's onSetModel, then to the owner's onSetModel, then to the
 * caller's callback. This controller's onSetModel replaces any previous model, parents and resets
 * it, enables light probes and builds the skin list. Update drives the skin list each frame, and
 * further methods switch skins, swap the mesh material and attach or remove named child prefabs.
 */
using UnityEngine;
using System.Collections.Generic;

public class ModelController
{
    protected MaoMiObjectInfo mOwner;
    GameObject mModel;
    /// <summary>
    /// Skins in priority order: the first active, available one becomes the source skin for all the
    /// others.
    /// </summary>
    protected List<UnitSkin> mSkins;

    SkinnedMeshRenderer skinedrender;
    /// <summary>
    /// Every Renderer under the model, not only skinned ones; cleared when the model is replaced.
    /// </summary>
    protected Renderer[] mCacheSkinnedMeshRenderer;

    protected string modelName = string.Empty;
    /// <summary>
    /// Prefabs attached by AddPrefab, keyed by prefab name.
    /// </summary>
    private Dictionary<string, GameObject> cacheAddPrefabs = new Dictionary<string, GameObject>(); 

    public ModelController(MaoMiObjectInfo owner)
    {
        mOwner = owner;
        attackedPos = Vector3.zero;

    }
    // 模型
    public GameObject Model
    {
        get { return mModel; }
        set { mModel = value; }
    }

    public Renderer[] CachedSkinnedMeshRenderer
    {
        get
        {
            // Requires Model to be set; the renderers are collected once and reused until
            // onSetModel clears them.
            if (mCacheSkinnedMeshRenderer == null)
            {
                mCacheSkinnedMeshRenderer = Model.GetComponentsInChildren<Renderer>();

            }

            return mCacheSkinnedMeshRenderer;

        }

    }
    /// <summary>
    /// 皮肤
    /// </summary>
    public virtual void Update(float deltaTime)
    {
        UpdateSkin(deltaTime);
    }

    public virtual void UpdateSkin(float deltaTime)
    {

        if (mSkins != null && mSkins.Count > 0)
        {
            UnitSkin sourceSkin = null;
            // The index only advances on kept skins: an unavailable skin is disposed and removed,
            // and the next skin slides into position i.
            for (int i = 0; i < mSkins.Count; )
            {
                UnitSkin skin = mSkins[i];
                if (skin.isAvailable)
                {
                    if (skin.isActived)
                    {
                        // With Outline and then Normal both active, Outline becomes the source and
                        // is applied if it is not already applying, and Normal is updated against
                        // it.
                        if (sourceSkin == null)
                        {
                            if (!skin.applying) skin.Apply();
                            sourceSkin = skin;
                        }
                        skin.UpdateProcess(deltaTime, sourceSkin);
                    }
                }
                else
                {
                    skin.Dispose();
                    mSkins.RemoveAt(i);
                    continue;
                }

                i++;
            }
        }
    }

    //加载模型 需要重写
    public virtual void LoadRes(Utility.UnitDelegate calback)
    {
        Singleton<ResourceCenter>.instance.Load(modelName, false, delegate(UnityEngine.Object obj)
        {
            GameObject modelObject = Utility.Instantiate(obj) as GameObject;
            onSetModel(modelObject);
            mOwner.onSetModel(modelObject);
            if (calback != null)
            {
                calback(mOwner);
            }
        });

    }

    public virtual void Init(MaoMiUnitInfo unitInfo)
    {
        // The model name is fixed; unitInfo is not read.
        modelName = "cat_3_black";
    }

    public virtual void onSetModel(GameObject go)
    {
        // Detaching and clearing both renderer caches before destroying ensures
        // CachedSkinnedMeshRenderer and skinedrender are rebuilt from the new model.
        if (Model != null)
        {
            Model.transform.parent = null;
            mCacheSkinnedMeshRenderer = null;
            skinedrender = null;
            Utility.Destroy(Model);
        }
        mModel = go;


        Utility.ResetShader(Model);
        // If the owner has no gameObject yet, CachedTransform is null and the model is left
        // unparented.
        Model.transform.parent = mOwner.CachedTransform;
        Model.transform.localPosition = Vector3.zero;
        Model.transform.localRotation = Quaternion.identity;
        Model.transform.localScale = Vector3.one * 10f;

        skinedrender = Utility.FindNode<SkinnedMeshRenderer>(Model, "cu_cat2_mesh");
        if (skinedrender == null)
        {
            Logger.Error("render  not found");
        }
        Renderer[] rs = Model.GetComponentsInChildren<Renderer>();
        for (int i = 0, l = rs.Length; i < l; i++)
        {
            Renderer r = rs[i];
            // Light probes are switched on for a renderer if any of its materials uses a shader
            // whose name contains CharacterDiffuse.
            for (int j = 0, jl = r.sharedMaterials.Length; j < jl; j++)
            {
                if (r.sharedMaterials[j] && r.sharedMaterials[j].shader.name.Contains("CharacterDiffuse"))
                {
                    r.useLightProbes = true;
                }
            }
        }
        InitSkinList();
        // The Normal skin is applied at once, so it cannot put the prefab's material back over the
        // skin material that the owner sets next.
        UpdateSkin(0f);

        string boneNode = string.Empty;

        if (string.IsNullOrEmpty(boneNode))
        {
            return;


        }
        GameObject node = Utility.FindNode(mModel, boneNode);
        if (node == null)
        {
            return;
        }
        attackedPos = node.transform.position - mOwner.moveControler.Position;
    }



    //初始化镞 需要重写
    protected virtual void InitSkinList()
    {
        // Both skins start inactive; only Normal is activated.
        mSkins = new List<UnitSkin>() { new UnitOutlineSkin().Init("Outline", this, CachedSkinnedMeshRenderer, (int)SkinType.SKINTYPE_OUTLINE, false)
										, new UnitSkin().Init("Normal", this, CachedSkinnedMeshRenderer, (int)SkinType.SKINTYPE_NORMAL, false) };
        ActiveSkin("Normal");
    }

    public void ActiveSkin(string name)
    {
        if (mSkins == null)
            return;

        for (int i = 0; i < mSkins.Count; ++i)
        {
            UnitSkin skin = mSkins[i];
            // Every skin with the name is affected, not just the first.
            if (skin.name == name)
                skin.Active();
        }
    }

    public void InactiveSkin(string name)
    {
        if (mSkins == null)
            return;

        for (int i = 0; i < mSkins.Count; ++i)
        {
            UnitSkin skin = mSkins[i];
            if (skin.name == name)
                skin.Stop();
        }
    }

    public UnitSkin FindSkin(string name)
    {
        if (mSkins == null)
            return null;

        for (int i = 0; i < mSkins.Count; ++i)
        {
            UnitSkin skin = mSkins[i];
            if (skin.name == name)
                return skin;
        }

        return null;
    }

    public void ChangeRenderMetial(string texRes)
    {
        Singleton<ResourceCenter>.instance.Load(texRes, ResourceCenter.AssetType.Metial, false, (UnityEngine.Object obj) =>
        {
            Material mt = obj as Material;
            if (mt != null)
            {
                // Requires skinedrender, which is null when the mesh node was not found.
                skinedrender.material = mt;
            }
        });

    }

    public virtual void UpdateOutLook(byte pos)
    {
       
    }
 

    public void AddPrefab(string objPrefab, string objPos, Vector3 pos)
    {
        if (null == mModel) return;
        // objPos is a path under the model's transform; an unknown path or a missing model makes
        // the call a no-op.
        Transform trans = mModel.transform.Find(objPos);
        if (null == trans) return;
        Singleton<ResourceCenter>.instance.Load(objPrefab, false, delegate(UnityEngine.Object obj)
        {
            GameObject prefabObj = Utility.Instantiate(obj) as GameObject;
            prefabObj.name = objPrefab;
            prefabObj.transform.parent = trans;
            prefabObj.transform.localPosition = pos;
            prefabObj.transform.localRotation = Quaternion.identity;
            prefabObj.transform.localScale = Vector3.one;

            // Dictionary.Add throws for a name already present, so a prefab name can be attached
            // again only after RemovePrefab.
            cacheAddPrefabs.Add(objPrefab, prefabObj);
        });
    }

    public void RemovePrefab(string objPrefab)
    {
        GameObject prefabObj = null;

        cacheAddPrefabs.TryGetValue(objPrefab, out prefabObj);

        // An unknown name is a no-op.
        if (null == prefabObj) return;
        prefabObj.transform.parent = null;
        GameObject.Destroy(prefabObj);

        cacheAddPrefabs.Remove(objPrefab);
    }
    public Vector3 attackedPos {
        get;
        set;
    }
}
