/*
 * Item detail dialog. Init fills the icon, name and description from the item's proto and chooses
 * which buttons to show. A click records 1 for OK or 0 for either cancel button and closes the
 * window. AfterClose then hands that byte to the callback given to Init.
 */
using UnityEngine;
using DorsaVan;

public class ItemInfoWindow : WindowBase
{
    NLLabel contenLabel; //内容标签
    NLLabel nameLabel; //名字
    NLSprite iconSprite;
    NLButton cancelBtn;
    NLButton OKBtn;
    NLButton cancel2Btn;//OK的位置在交换变成cance2;其实是一样的Btn

    System.Action<byte> callback;
    byte result;
    /// <summary>
    /// 当窗口创建时
    /// </summary>
    public override void OnInit()
    {
        base.OnInit();

        contenLabel = NLUICommonFactory.instance.CreateLabel(GetComponent("Content"));
        nameLabel = NLUICommonFactory.instance.CreateLabel(GetComponent("ItemName"));
        iconSprite = NLUICommonFactory.instance.CreateSprite(GetComponent("IconSprite"));
        cancelBtn = NLUICommonFactory.instance.CreateButton(GetComponent("CancelBtn"));//只是关闭不做事的Btn
        OKBtn = NLUICommonFactory.instance.CreateButton(GetComponent("OKBtn"));
        cancel2Btn = NLUICommonFactory.instance.CreateButton(GetComponent("CancelBtn2"));
    }

    public override void OnClick(GameObject gameObj)
    {
        ComponentBinding comp = gameObj.GetComponent<ComponentBinding>();

        if (null == comp)
            return;

        string path = comp.GetPath();

        // Both cancel buttons record 0. Any other bound path keeps the current result but still
        // closes the window.
        if (path == "CancelBtn" || path == "CancelBtn2") //注意路径 
        {
            result = 0;
        }
        else if (path == "OKBtn")
        {
            result = 1;
        }
        Close();
    }

    /// <summary>
    /// 当窗口销毁时
    /// </summary>
    public override void OnDestory()
    {
        base.OnDestory();
    }

    public override void AfterOpen()
    {
        base.AfterOpen();

        // These are reset on every open, so the callback must be supplied through Init afterwards,
        // as BagItemWidget does.
        callback = null;
        result = 0;
    }

    public override void AfterClose()
    {
        base.AfterClose();
        if (callback != null)
            callback(result);
    }
    //注意callback函数传递 和初始化
    public void Init(ItemInfo item, System.Action<byte> _callback)
    {
        callback = _callback;
        iconSprite.SetSprite(item.protoData.itemIcon);
        nameLabel.SetText(item.protoData.itemName);
        contenLabel.SetText(item.protoData.itemDesc);
        // A usable item shows OK and Cancel. Otherwise only CancelBtn2 is shown, so the only
        // possible answer is 0.
        if (item.protoData.canUse > 0)
        {
            OKBtn.SetActive(true);
            cancelBtn.SetActive(true);
            cancel2Btn.SetActive(false);
        }
        else
        {
            OKBtn.SetActive(false);
            cancelBtn.SetActive(false);
            cancel2Btn.SetActive(true);
        }
    }
}
