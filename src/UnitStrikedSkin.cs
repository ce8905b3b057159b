/*
 * A skin that clones each renderer's materials with an unlit color shader. While the skin is
 * applying, it sets their color from a brightness curve read at the skin's elapsed time. Dispose
 * destroys the clones before the base class drops its references.
 */
using UnityEngine;

public class UnitStrikedSkin : UnitSkin
{
    #region 变量

    /// <summary>
    /// The curve is static, so it is shared by every instance, and Dispose on any instance clears
    /// it for all of them. UpdateProcess changes colors only while it is non-null.
    /// </summary>
    private static AnimationCurve mPowerCurve = null;
    #endregion

    #region Override
    protected override void InitMaterial()
    {
        // The base call first fills materials with the shared ones. These are then replaced by
        // clones, so color changes never reach the shared materials.
        base.InitMaterial();
        for (int i = 0; i < mCacheRendererInfos.Count; i++)
        {
            RenderInfo info = mCacheRendererInfos[i];
            Material[] materials = info.renderer.sharedMaterials;
            info.materials = new Material[materials.Length];
            for (int j = 0; j < materials.Length; j++)
            {
                info.materials[j] = new Material(materials[j]);
                info.materials[j].shader = Shader.Find("Game/Mobile/Unlit Color(Supports Lightmap)");
            }
        }
    }

    public override void UpdateProcess(float deltaTime, UnitSkin skin)
    {
        // The base update runs first. A skin that is not current, or that stopped this tick, has
        // applying cleared and skips the color step.
        base.UpdateProcess(deltaTime, skin);
        if (mModelControl != null && applying && mPowerCurve != null)
        {
            float power = mPowerCurve.Evaluate(mTime);
            for (int i = 0; i < mCacheRendererInfos.Count; i++)
            {
                SetFlarePower(mCacheRendererInfos[i], power);
            }
        }
    }

    public override void Dispose()
    {
        mPowerCurve = null;
        for (int i = 0; i < mCacheRendererInfos.Count; i++)
        {
            // The clones are destroyed before base.Dispose, because that call nulls each materials
            // array.
            for (int j = 0; j < mCacheRendererInfos[i].materials.Length; j++)
            {
                Object.Destroy(mCacheRendererInfos[i].materials[j]);
            }
        }
        base.Dispose();
    }

    #endregion

    #region Method

    private void SetFlarePower(RenderInfo ri, float power)
    {
        // A power of zero or below leaves colors as they are. For example, power 0.5 gives the
        // color (0.5, 0.5, 0.5, 1) on every material, which is then reassigned to the renderer.
        if (ri.materials != null && power > 0)
        {
            Color c = new Color(power, power, power, 1);
            for (int i = 0, max = ri.materials.Length; i < max; ++i)
            {
                ri.materials[i].color = c;
            }
            ri.renderer.sharedMaterials = ri.materials;
        }
    }
    #endregion
}
