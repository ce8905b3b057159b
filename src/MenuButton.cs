/*
 * Slides a UI element between a shown and a hidden x position, with easing and matching alpha. The
 * show flag drives it each frame, but only once Init has recorded both positions.
 */
using UnityEngine;

public class MenuButton : MonoBehaviour {

    public bool show;
    public UIWidget widget;

    public float initPos;   //x坐标初始值
    public float hidePos;   //x坐标藏隐值
    private float curPos;   //当前坐标点
    private bool isInited;

    public void Init(Vector3 hidePivot)
    {
        initPos = transform.localPosition.x;
        hidePos = hidePivot.x;
        // curPos is progress from hidden (0) to shown (1). Init starts the element fully shown at
        // its current x.
        curPos = 1.0f;
        isInited = true;
    }

    void Start()
    {
        show = true;
        widget = transform.GetComponent<UIWidget>();
    }

    public void Update()
    {
        //没有初始化直接返回...
        if (!isInited)
            return;

        //数值进行控制
        if (show)
            curPos += Time.deltaTime * 5;
        else
            curPos -= Time.deltaTime * 5;

        curPos = Mathf.Clamp01(curPos);
        float x = Utility.easeOutBack(hidePos, initPos, curPos);

        Vector3 position = transform.localPosition;
        position.x = x;
        transform.localPosition = position;
        // Alpha follows progress, so the element is fully transparent when hidden.
        widget.alpha = curPos;
    }
}
