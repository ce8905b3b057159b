/*
 * Gives each renderer of a unit its own copies of its materials, switched to a shader looked up by
 * name. Write-only properties then set outline width, outline color and emission on all copies.
 * The base skin's Init fills the renderer list and calls InitMaterial, and Apply later assigns the
 * copies to the renderers.
 */
using UnityEngine;

public class UnitOutlineSkin : UnitSkin
{
    #region Method

    protected override void InitMaterial()
    {
        // The base call first points each materials array at the shared materials. The clones then
        // replace it, so the shader change never reaches the shared originals.
        base.InitMaterial();
        foreach (RenderInfo info in mCacheRendererInfos)
        {
            Material[] materials = info.renderer.sharedMaterials;
            info.materials = new Material[materials.Length];
            for (int i = 0; i < materials.Length; i++)
            {
                info.materials[i] = new Material(materials[i]);
                info.materials[i].shader = Shader.Find("Mogo/BlackWhite");
            }
        }
    }

    /// <summary>
    /// Each setter writes one property to every cloned material of every cached renderer. Init must
    /// have run, otherwise the renderer list is null.
    /// </summary>
    public float outlineWidth
    {
        set
        {
            foreach (RenderInfo info in mCacheRendererInfos)
            {
                foreach (Material m in info.materials)
                {
                    m.SetFloat("_Outline", value);
                }
            }
        }
    }

    public Color outlineColor
    {
        set
        {
            foreach (RenderInfo info in mCacheRendererInfos)
            {
                foreach (Material m in info.materials)
                {
                    m.SetColor("_OutlineColor", value);
                }
            }
        }
    }

    public float emission
    {
        set
        {
            foreach (RenderInfo info in mCacheRendererInfos)
            {
                foreach (Material m in info.materials)
                {
                    m.SetFloat("_Emission", value);
                }
            }
        }
    }
    #endregion
}
