/*
 * Tags a node with a string path so UI code can find it by that path instead of by hierarchy name.
 * Get scans a subtree, including inactive nodes, for the first binding whose path matches, and
 * Get<T> turns that binding into a component or throws. GetPath builds a slash-joined path from
 * ancestors flagged UseRootPath. ApplyRootName rewrites descendant paths so each carries a root
 * prefix before an '@'.
 */
using UnityEngine;

public class ComponentBinding : MonoBehaviour
{
    public string tag;
    public string path;
    public bool UseRootPath = false;

    /// <summary>
    /// 使用路径获取GameObject
    /// </summary>
    public static ComponentBinding Get(GameObject go, string path)
    {
        // The search includes inactive children and go itself. When paths repeat, the first
        // binding in this order wins, and no match returns null.
        ComponentBinding[] bings = go.GetComponentsInChildren<ComponentBinding>(true);
        for(int i = 0; i < bings.Length ;++ i)
        {
            if(bings[i].path == path)
            {
                return bings[i];
            }
        }
        return null;
    }

    public static T Get<T>(GameObject go, string path) where T : Component
    {
        ComponentBinding target = Get(go, path);
        // A missing node and a node without T both end in a NullReferenceException, so callers
        // never get null back.
        if(target != null)
        {
            T component = target.GetComponent<T>();
            if(component == null)
            {
                throw new System.NullReferenceException("无法找到控件:" + path + " " + target.name + " " + typeof(T));
            }
            else
            {
                return component;
            }
        }
        else
        {
            throw new System.NullReferenceException("无法找到节点:" + path);
        }
    }

    /// <summary>
    /// 计算组件的路径,如果标记为UseRootPath的话,会递归往上查找直到找到 提供路径的节点
    /// </summary>
    /// <returns></returns>
    public string GetPath()
    {
        if (!UseRootPath)
        {
            return path;
        }
        else
        {
            string retStr = path;
            Transform node = this.gameObject.transform.parent;
            // Walks up to the scene root and prepends each ancestor whose binding has UseRootPath
            // set; ancestors without a binding or without the flag are skipped. Example: a flagged
            // ancestor 'Panel' above this node's 'OKBtn' gives 'Panel/OKBtn'.
            while (node != null)
            {
                ComponentBinding composite = node.gameObject.GetComponent<ComponentBinding>();
                if (composite != null && composite.UseRootPath)
                {
                    retStr = retStr.Insert(0, string.Format("{0}/", composite.path));
                }
                node = node.parent;
            }
            return retStr;
        }
    }

    public static void ApplyRootName(GameObject go, string rootname)
    {
        ComponentBinding[] bings = go.GetComponentsInChildren<ComponentBinding>(true);
        for (int i = 0; i < bings.Length; ++i)
        {
            // go's own binding keeps its path. Each descendant gets 'rootname@' plus whatever
            // followed its first '@'. Example with rootname 'Shop': 'Btn' becomes 'Shop@Btn',
            // 'Old@Btn' becomes 'Shop@Btn', and 'A@B@C' becomes 'Shop@B@C'.
            if (bings[i].gameObject != go)
            {
                ComponentBinding binding = bings[i];
                string originpath = binding.path;
                int len = originpath.IndexOf('@');
                if (len == -1)
                {
                    binding.path = rootname + "@" + originpath;
                }
                else
                {
                    binding.path = rootname + "@" + originpath.Substring(len + 1, originpath.Length - len - 1);
                }
            }
        }
    }
}
