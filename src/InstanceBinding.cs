/*
 * Holds a data object on a UI node and refreshes each TypeBinding beneath it whose bound type
 * equals that object's runtime type.
 */
using UnityEngine;

/// <summary>
/// 保存UI实例名。所有方式打开UI应该使用，来获取对应UI实例,这个组件应该防止在UI预设的跟节点上
/// </summary>
public class InstanceBinding : MonoBehaviour
{
    public System.Object mObjectInstance;
    public void RefreshTypeBinds()
    {
        // With no instance set, no binding is refreshed.
        if (mObjectInstance == null)
        {
            return;
        }

        TypeBinding[] typeBinds = this.GetComponentsInChildren<TypeBinding>();
        int lenth = typeBinds.Length;
        for (int i = 0; i < lenth; i++)
        {
            if (typeBinds[i].ParaBindType == mObjectInstance.GetType())
                typeBinds[i].Refresh();
        }
    }
}
