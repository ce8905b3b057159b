/*
 * Manages a timed appearance change on a unit's renderers. Init caches each renderer in a
 * RenderInfo and calls the virtual InitMaterial to fill its materials. Apply writes those
 * materials to the renderers. Active and Stop toggle the active and applying flags and reset the
 * timer. UpdateProcess, called each frame with the current skin, clears applying on skins that are
 * not current and stops a timed skin once its duration is used up. Subclasses override
 * InitMaterial to substitute cloned materials with another shader.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 角色相关外观效果
/// 区域边沿高亮效果,对象销毁时材质释放
/// </summary>
public class UnitSkin
{
    protected bool mActived = false;                                    // 是否激活
    protected bool mApplying = false;                                   // 是否已经生效
    protected bool mAutoDestory = false;                                // 自动销毁
    protected int mPriority = 0;                                        // 优先级

    protected ModelController mModelControl;
    protected List<RenderInfo> mCacheRendererInfos = null;

    protected float mDuration = 0f;                                     // 持续时间,秒(负数代表永久)
    protected float mTime = 0;                                          // 计时

    #region Property

    /// <summary>
    /// 是否易用
    /// </summary>
    public bool isAvailable { get { if (mAutoDestory == true && mActived == false) return false; return true; } }

    /// <summary>
    /// 是否激活
    /// </summary>
    public bool isActived { get { return mActived; } }

    /// <summary>
    /// 是否生效
    /// </summary>
    public bool applying
    {
        get { return this.mApplying; }
        set { this.mApplying = value; }
    }

    /// <summary>
    /// 名称
    /// </summary>
    public string name { get; private set; }

    /// <summary>
    /// 优先级
    /// </summary>
    public int priority { get { return mPriority; } }
    #endregion

    #region Event

    /// <summary>
    /// 初始化
    /// </summary>
    public virtual UnitSkin Init(string name, ModelController unit, Renderer[] renderer, int priorty = 0, bool autoDestory = false, float duration = -1)
    {
        this.name = name;
        mModelControl = unit;
        mCacheRendererInfos = new List<RenderInfo>();
        // The renderer array must be non-null. InitMaterial runs after the list is filled so
        // overrides can read it, and the skin is returned for chaining.
        for (int i = 0; i < renderer.Length; i++)
        {
            mCacheRendererInfos.Add(new RenderInfo() { renderer = renderer[i] });
        }
        mPriority = priorty;
        mAutoDestory = autoDestory;
        mDuration = duration;

        InitMaterial();
        return this;
    }

    protected virtual void InitMaterial()
    {
        for (int i = 0; i < mCacheRendererInfos.Count; i++)
        {
            // The base version reuses the renderer's own shared material array, so Apply writes
            // back the same materials.
            mCacheRendererInfos[i].materials = mCacheRendererInfos[i].renderer.sharedMaterials;
        }
    }

    /// <summary>
    /// 激活
    /// </summary>
    public virtual void Active()
    {
        mApplying = false;
        mActived = true;
        mTime = 0;
    }

    /// <summary>
    /// 应用
    /// </summary>
    public virtual void Apply()
    {
        mApplying = true;
        for (int i = 0; i < mCacheRendererInfos.Count; i++)
        {
            // Each renderer receives its own materials array. The skin's materials stay on the
            // renderer until something else assigns them.
            mCacheRendererInfos[i].renderer.sharedMaterials = mCacheRendererInfos[i].materials;
        }
    }

    /// <summary>
    /// 停止
    /// </summary>
    public virtual void Stop()
    {
        mActived = false;
        mApplying = false;
        mTime = 0;
    }

    /// <summary>
    /// 更新
    /// </summary>
    /// <param name="deltaTime"></param>
    /// <param name="skin">是否是当前active的</param>
    public virtual void UpdateProcess(float deltaTime, UnitSkin skin)
    {
        if (skin != this)
            mApplying = false;

        // A negative duration skips timing. For example, with duration 2 and deltaTime 0.5, the
        // fourth call reaches 2.0 and calls Stop. The timer runs whether or not the skin is active
        // or applying.
        if (mDuration >= 0)
        {
            mTime += deltaTime;
            if (mTime >= mDuration)
                Stop();
        }
    }

    /// <summary>
    /// 对象销毁,进行资源的清理,状态重置
    /// </summary>
    public virtual void Dispose()
    {
        this.mModelControl = null;
        // Init must have run before Dispose, since the renderer list is created there.
        for (int i = 0; i < mCacheRendererInfos.Count; i++)
        {
            mCacheRendererInfos[i].Dispose();
        }
        mCacheRendererInfos.Clear();
    }

    /// <summary>
    /// 刷新角色边缘状态
    /// </summary>
    public void RefreshEdgeShader()
    {
        Color zeroColor = new Color(0, 0, 0, 0);
        for (int i = 0; i < mCacheRendererInfos.Count; i++)
        {
            RenderInfo ri = mCacheRendererInfos[i];
            // Null entries are skipped. Each remaining entry's materials array must be non-null,
            // and null materials within it are left alone before the array is reassigned to the
            // renderer.
            if (ri != null)
            {
                for (int j = 0; j < ri.materials.Length; ++j)
                {
                    if (ri.materials[j] != null)
                    {
                        ri.materials[j].SetFloat("_MainRight", 1.0f);
                        ri.materials[j].SetColor("_MineEdgeColor", zeroColor);
                    }
                }
                ri.renderer.sharedMaterials = ri.materials;
            }
        }
    }


    #endregion

    #region Class

    /// <summary>
    /// Pairs a renderer with the materials array this skin assigns to it.
    /// </summary>
    protected class RenderInfo
    {
        public Renderer renderer;
        public Material[] materials;

        public void Dispose()
        {
            this.renderer = null;
            this.materials = null;
        }
    }
    #endregion
}
