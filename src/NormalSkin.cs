/*
 * Gives each renderer of a unit its own copies of its materials, switched to the self-illuminated
 * diffuse shader. Write-only properties then push outline width, outline color and emission into
 * every copy. Init on the base skin must run first, because it fills the renderer list that
 * InitMaterial and the setters walk.
 */
using UnityEngine;

public class NormalSkin : UnitSkin
{
    #region Method

    protected override void InitMaterial()
    {
        // The base call fills each materials array with the renderer's shared materials. That
        // array is then replaced by new Material clones, so the shader swap and later property
        // writes leave the shared originals untouched.
        base.InitMaterial();
        foreach (RenderInfo info in mCacheRendererInfos)
        {
            Material[] materials = info.renderer.sharedMaterials;
            info.materials = new Material[materials.Length];
            for (int i = 0; i < materials.Length; i++)
            {
                info.materials[i] = new Material(materials[i]);
                info.materials[i].shader = Shader.Find("Self-Illumin/Diffuse");
            }
        }
    }

    /// <summary>
    /// Each setter writes one shader property to every cloned material of every cached renderer. A
    /// setter has a visible effect only after Apply puts the clones on the renderers.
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
