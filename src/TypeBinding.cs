/*
 * Binds UI nodes to properties of data objects held by InstanceBinding components. On enable, a
 * TypeBinding maps its enum to a Type, looks up the named property, and searches its ancestors for
 * the first instance of exactly that type; the property value, or the instance itself, is then
 * written into a label, texture or sprite by the TypeBindHelper methods. Refresh repeats the
 * lookup, and InstanceBinding uses ParaBindType to decide which bindings to refresh.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;


public class TypeBindHelper
{
    /// <summary>
    /// Each helper writes to the component on the object itself, else the first one found in its
    /// children, and does nothing if neither exists.
    /// </summary>
    public static void SetLabelText(GameObject parentObj, string strText)
    {
        UILabel label = parentObj.GetComponent<UILabel>();
        if (label == null)
            label = parentObj.GetComponentInChildren<UILabel>();

        if (label == null)
            return;

        label.text = strText;
    }

    public static void SetImageIcon(GameObject parentObj, string path, bool Gray, Utility.MaskType maskType)
    {
        UITexture texture = parentObj.GetComponent<UITexture>();
        if (texture == null)
        {
            texture = parentObj.GetComponentInChildren<UITexture>();
        }

        if (texture == null)
            return;
        Utility.SetUITexture(texture, path, null, Gray, maskType);
    }

    public static void SetSprite(GameObject parentObj, string strText, bool autoPixelPerfect = true)
    {
        UISprite spr = parentObj.GetComponent<UISprite>();
        if (spr == null)
        {
            spr = parentObj.GetComponentInChildren<UISprite>();
        }

        if (spr == null)
            return;

        spr.spriteName = strText;

        if (autoPixelPerfect)
            spr.MakePixelPerfect();
    }
}

//类型绑定枚举
public class TypeBindingEnum
{
    public enum type
    {
        MaoMiUnitInfo = 1,
    }

    public static Dictionary<type, Type> sTypeMap;

    /// <summary>
    /// Only one enum value is mapped; a TypeBinding whose enum has no entry returns from OnEnable
    /// without updating.
    /// </summary>
    static TypeBindingEnum()
    {
        sTypeMap = new Dictionary<type, Type>();
        sTypeMap.Add(type.MaoMiUnitInfo, typeof(DorsaVan.NLButton));
    }
}

//类型绑定组件
/*对于所有需要绑定数据刷新的基类,对于指定的类对象，你要绑定某个属性，在挂TypeBingding脚本的地方，
 * 选择类的名字，输入返回该类中返回值是string类型的字段（在类绑定的时候会对该参数作出判断），输入文本格式，
 * 例如年龄:{0}岁.{0}是默认输入的，格式化数据的值，刷新的时候传值到这里，就可以动态显示string类型文本了。
 * */
public class TypeBinding : MonoBehaviour
{
    public enum BindType
    {
        BIND_TEXT = 1,//不是text对象将找其第一个UILabel进行替换
        BIND_IMAGE = 2,//不是text对象将找其第一个UITexture进行替换
        BIND_SPRITE = 3,//不是text对象将找其第一个UISprite进行替换
    }

    Type mType;
    public TypeBindingEnum.type mTypeEnum;// 绑定数据类型
    public string mPropertyName;//类的属性
    public PropertyInfo mOwnerPropInfo;//当前绑定的属性

    public BindType mBindType;
    public bool mGray;
    public Utility.MaskType mMaskType;
    public String mTextFormat;
    public bool mAutoPixelPerfect = true;
    /// <summary>
    /// Negative means a plain property read; zero or more is passed as the single indexer argument.
    /// </summary>
    public int mParameterIndex = -1;

    /// <summary>
    /// Null until OnEnable resolves it, so bindings that were never enabled match no instance in
    /// RefreshTypeBinds.
    /// </summary>
    public Type ParaBindType
    {
        get { return mType; }
    }
    //查找实例绑定,找到实例数据,主动更新一次
    public void GetValue()
    {
        // Ancestors are searched from this node upward, inactive ones included, and the first
        // instance of the exact bound type wins.
        InstanceBinding[] ownerInstances = this.gameObject.GetComponentsInParent<InstanceBinding>(true);
        if (ownerInstances.Length == 0)
        {
            Debug.Log(string.Format("instance bind is empty,{0}", this.gameObject.name));
            return;
        }

        for (int i = 0, cnt = ownerInstances.Length; i < cnt; ++i)
        {

            // Instances without a data object are logged with their window and skipped.
            if (ownerInstances[i].mObjectInstance == null)
            {

                WindowTag wnd = ownerInstances[i].gameObject.GetComponentsInParent<WindowTag>()[0];

                ComponentBinding btn = ownerInstances[i].gameObject.GetComponent<ComponentBinding>();

                Debug.Log(string.Format("instance bind is null,{0}, form win {1}", btn.GetPath(), wnd.mWindowName));

                continue;
            }

            // The runtime type must equal mType exactly; a subclass instance does not match.
            if (ownerInstances[i].mObjectInstance.GetType() == mType)
            {
                if (mParameterIndex < 0)
                {
                    if (mOwnerPropInfo != null)
                    {
                        OnRefreshValue(mOwnerPropInfo.GetValue(ownerInstances[i].mObjectInstance, null));
                    }
                    else
                    {
                        OnRefreshValue(ownerInstances[i].mObjectInstance);
                    }
                }
                else
                {
                    if (mOwnerPropInfo != null)
                    {
                        // For example, index 2 reads the property's indexer with argument 2.
                        object[] index = { mParameterIndex };
                        OnRefreshValue(mOwnerPropInfo.GetValue(ownerInstances[i].mObjectInstance, index));
                    }
                    else
                    {
                        OnRefreshValue(ownerInstances[i].mObjectInstance);
                    }
                }

                break;
            }
        }
    }

    //具体类去实现
    public virtual void OnRefreshValue(object objValue)
    {
        if (mBindType == BindType.BIND_TEXT)
        {
            //格式化文本
            if (string.IsNullOrEmpty(mTextFormat))
            {
                // Formatting through "{0}" turns a null value into an empty string.
                TypeBindHelper.SetLabelText(this.gameObject, string.Format("{0}", objValue));
            }
            else
            {
                // The format receives the value as its only argument, for example "Age:{0}" with 5
                // gives "Age:5".
                TypeBindHelper.SetLabelText(this.gameObject, string.Format(mTextFormat, objValue));
            }
        }
        else if (mBindType == BindType.BIND_IMAGE)
        {
            TypeBindHelper.SetImageIcon(this.gameObject, objValue.ToString(), mGray, mMaskType);
        }
        else if (mBindType == BindType.BIND_SPRITE)
        {
            TypeBindHelper.SetSprite(this.gameObject, objValue.ToString(), mAutoPixelPerfect);
        }
    }

    void OnEnable()
    {
        // mType is resolved once; when it is already set the enum is not looked up again.
        if (mType == null && !TypeBindingEnum.sTypeMap.TryGetValue(mTypeEnum, out mType))
            return;

        // The property lookup runs on every enable and gives null when no public property has that
        // name.
        if (!string.IsNullOrEmpty(mPropertyName))
            mOwnerPropInfo = mType.GetProperty(mPropertyName);

        GetValue();
    }

    //先主动触发，异步的时候，主动触发会有问题
    public void Refresh()
    {
        GetValue();
    }
}
