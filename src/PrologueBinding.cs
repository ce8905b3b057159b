using UnityEngine;

//显示获取数据对象特有的类方法
public class PrologueBinding : TypeBinding
{
    public override void OnRefreshValue(object objValue)
    {
        string name = objValue.ToString();
        // Passing true includes inactive children, so a child hidden earlier can be shown again.
        Transform[] Objs = transform.GetComponentsInChildren<Transform>(true);

        for (int i = 0; i < Objs.Length; i++)
        {
            if (Objs[i].parent != transform)
            {
                continue;
            }

            GameObject obj = Objs[i].gameObject;
            // Exactly the child whose name equals the bound value is shown; every other child is
            // hidden.
            obj.SetActive(obj.name == name);
        }
    }
}
