/*
 * Draws a label at the top left showing the static fpsStr text wrapped in rich-text colour tags,
 * red while the static isRed flag is set and yellow otherwise; the component is kept across scene
 * loads.
 */
using UnityEngine;


public class StatCheck : MonoBehaviour
{
    private float TotalFps;
    private int CalcTimes;
    private float fps;

    public static string fpsStr = "sdfsdf";
    public GUIStyle style;

    void Start()
    {
        DontDestroyOnLoad(this);
     }

    void OnLevelWasLoaded()
    {
        Debug.LogWarning("Scene_Senlin03 OnLevelWasLoaded");        
    }

    private GameObject mTerrain;
    private GameObject mUI;
    private GameObject Actor;
    private GameObject mModels;

    bool OutLine = true;

    private Rect TerrainRect = new Rect(400, 10, 100, 30);
	private Rect UIRect = new Rect(400, 60, 100, 30);
	private Rect MeshRect = new Rect(400, 110, 100, 30);
	private Rect ActorRect = new Rect(400, 160, 100, 30);
	private Rect FPSRect = new Rect(10, 10, 500, 30);

    void OnGUI()
    {
		// Font size is forced to 16 on every GUI pass, overriding any value set on the style
		// elsewhere.
		style.fontSize = 16;
		
        string msg = string.Empty;
        if (isRed)
        {
            msg = "<color=#FF0000>" + fpsStr + "</color>";
        }
        else
        {
            msg = "<color=#FFFF00>" + fpsStr + "</color>";
        }

        GUI.Label(FPSRect, msg, style);
    }

    /// <summary>
    /// Static, like fpsStr, so other code can change the label colour without holding a reference
    /// to this component.
    /// </summary>
    public static bool isRed;
}
