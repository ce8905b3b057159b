/*
 * Draws an immediate-mode GUI test panel for the legacy Animation component. There is one button
 * per name in anis, which plays that clip at normal speed. Once a clip is chosen, labels show its
 * name, length and normalized time. The panel is rebuilt on every OnGUI call, so nowname and
 * isPlay carry the choice between frames.
 */
using UnityEngine;

public class AnimationTest : MonoBehaviour
{
    public string[] anis;
    string nowname = string.Empty;

    private bool isPlay = true;
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    void OnGUI()
    {
        for (int i = 0, max = anis.Length; i < max; i++)
        {
            // Buttons stack downward 35 pixels apart from y 30, so index 2 sits at y 100; each is
            // 30 high, which leaves a 5 pixel gap.
            Rect rect = new Rect(30, 30 + 35 * i, 100, 30);
            string aniName = anis[i];
            string finalName = "<color=#FFFF00>" + aniName + "</color>";
            if (GUI.Button(rect, finalName))
            {
                nowname = aniName;
                animation.Play(aniName);
                animation[nowname].speed = 1;
                isPlay = true;
            }
        }

        if (string.IsNullOrEmpty(nowname))
            return;
               
        Rect rect1 = new Rect(100, 30, 200, 30);
        GUI.Label(rect1, "animation name :" + nowname);             

        Rect rect2 = new Rect(100, 70, 200, 30);
        GUI.Label(rect2, "animation length :" + animation[nowname].length);

        Rect rect3 = new Rect(100, 110, 200, 30);
        GUI.Label(rect3, "normalizedTime :" + animation[nowname].normalizedTime);       

        Rect nexttR = new Rect(100, 150, 200, 30);
        if (isPlay)
        {            
            if (GUI.Button(nexttR, "暂停"))
            {
                // Moves the AtoF clip to its end and sets its speed to -1, so Play runs it
                // backwards toward its start.
                animation["AtoF"].time = animation["AtoF"].clip.length;
                animation["AtoF"].speed = -1;  
                animation.Play("AtoF");                          
            }
        }
        else
        {            
            if (GUI.Button(nexttR,"开始" ))
            {
                animation[nowname].speed = 1;
                isPlay = true;
            }
        }
    }    
}
