/*
 * Pushes a shared set of rim, diffuse, outline and light-direction values to shaders: LateUpdate
 * writes them as global shader properties, plus the scene ambient light, each frame, while
 * SetShaderParams writes the same property names into one given material. Start makes the instance
 * the static GlobalCharacterShader and keeps it across scene loads, and SetupUIParamater relies on
 * that reference to swap in fixed values.
 */
using UnityEngine;

[ExecuteInEditMode]
public class CharacterShader : MonoBehaviour
{
    public float RimPower;
    public float RimMultiParamter;
    public float DiffuseMultiParamater;
    public float DiffusePowerParamater;
    public Color RimColor;
    public Color DiffuseColor;
    public Color AmbientLight = new Color(1f, 1f, 1f, 1f);
    public float Outline;
    public Color OutlineColor;
    public bool UpdateInGame = false;

      
    /// <summary>
    /// Set only in Start; it stays null until some instance has started, and a later-started
    /// instance replaces it.
    /// </summary>
    public static CharacterShader GlobalCharacterShader = null;
    

    /// <summary>
    /// Overwrites four live values on the global instance, which the next LateUpdate then
    /// publishes; GlobalCharacterShader must already be set, or this throws a
    /// NullReferenceException.
    /// </summary>
    public static void SetupUIParamater ()
    {
        GlobalCharacterShader.RimPower = 10f;
        GlobalCharacterShader.RimMultiParamter = 0.01f;
        GlobalCharacterShader.DiffuseMultiParamater = 2f;
        GlobalCharacterShader.DiffuseColor = new Color(1f,1f,1f);
    }
    void Start()
    {
        GlobalCharacterShader = this;
        this.UpdateInGame = true;
        DontDestroyOnLoad(this);
    }

    public void SetShaderParams(Material mat)
    {
        // Does nothing without a main camera; in play mode the light direction stays zero, and in
        // the editor it points opposite the camera's view direction.
        if (Camera.mainCamera != null)
        {
            Vector3 light = Vector3.zero;
            if (Application.isPlaying)
            {

            }
            else
            {
                light = -Camera.mainCamera.gameObject.transform.forward;
            }

            mat.SetFloat("_RimPower", this.RimPower);
            mat.SetFloat("_RimValue", this.RimMultiParamter);
            mat.SetFloat("_DiffusMulti", this.DiffuseMultiParamater);
            mat.SetFloat("_DiffusPow", this.DiffusePowerParamater);

            mat.SetVector("_LightDir", new Vector4(light.x, light.y, light.z, 1.0f));
            mat.SetColor("_RimColor", this.RimColor);
            mat.SetColor("_DiffusColor", this.DiffuseColor);
            mat.SetFloat("_Outline", this.Outline);
            mat.SetColor("_OutlineColor", this.OutlineColor);
        }
    }
    

    /// <summary>
    /// 方向之后更新材质
    /// </summary>
    void LateUpdate()
    {  
        // UpdateInGame is set true in Start, so this runs even without a main camera; outside play
        // mode the light then stays zero.
        if (UpdateInGame || Camera.mainCamera!=null)
        {
            Vector3 light = Vector3.zero;
            if (Application.isPlaying)
            {
                light = Vector3.zero;
            }
            else if (Camera.mainCamera != null)
            {
                light = -Camera.mainCamera.gameObject.transform.forward;
            }

            

            // Normalizing a zero vector yields zero in Unity, so in play mode _LightDir becomes
            // (0, 0, 0, 1).
            light = light.normalized;
            Shader.SetGlobalFloat("_RimPower", this.RimPower);
            Shader.SetGlobalFloat("_RimValue", this.RimMultiParamter);
            Shader.SetGlobalFloat("_DiffusMulti", this.DiffuseMultiParamater);
            Shader.SetGlobalFloat("_DiffusPow", this.DiffusePowerParamater);

            Shader.SetGlobalVector("_LightDir", new Vector4(light.x, light.y, light.z, 1.0f));
            Shader.SetGlobalColor("_RimColor", this.RimColor);
            Shader.SetGlobalColor("_DiffusColor", this.DiffuseColor);
            Shader.SetGlobalFloat("_Outline", this.Outline);
            Shader.SetGlobalColor("_OutlineColor", this.OutlineColor);

            // Ambient light is rewritten every frame, so any other value assigned to
            // RenderSettings.ambientLight while this runs is replaced.
            RenderSettings.ambientLight = this.AmbientLight;
        }
    }
}
