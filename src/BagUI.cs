/*
 * Closes the bag window when the clicked control's bound path is "closed", logging a warning
 * first; other clicks are ignored.
 */
using UnityEngine;

public class BagUI : WindowBase
{
    public override void OnInit()
    {
        base.OnInit();
    }

    public override void OnClick(GameObject gameObj)
    {
        ComponentBinding component = gameObj.GetComponent<ComponentBinding>();
        if (component.GetPath() == "closed")
        {
            Debug.LogWarning("closed button");
            Close();
        }
    }
}
