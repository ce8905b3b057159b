/*
 * Adds reuse to InstantiateResourcesEvent. Destroy deactivates an object and keeps it, and
 * Instantiate reactivates a kept object with the requested name at the new position before falling
 * back to a fresh load.
 */
using UnityEngine;
using System.Collections.Generic;

public class ResourcePoolEvent<T> : InstantiateResourcesEvent where T : MonoBehaviour
{
    public ResourcePoolEvent(string res, Vector3 pos) : base(res, pos) { }

    /// <summary>
    /// Static in a generic class, so each T has its own pool.
    /// </summary>
    private static List<GameObject> mObjectPool = new List<GameObject>();

    public override GameObject Instantiate(string src, Vector3 pos)
    {
        if (mObjectPool.Count == 0)
        {
            return base.Instantiate(src, pos);
        }

        for (int gindex = 0; gindex < mObjectPool.Count; ++gindex)
        {
            GameObject go = mObjectPool[gindex];
            // Matching is by name, which the base load sets to the requested string, so only
            // objects created under the same string are reused.
            if (go && go.name == src)
            {
                mObject = go;
                mObjectPool.Remove(go);
                break;
            }
        }

        if (!mObject)
        {
            base.Instantiate(src, pos);
        }
        else
        {
            mObject.transform.position = pos;
            mObject.SetActive(true);
        }
        return mObject;
    }

    public static void Destroy(T scriptComponent)
    {
        UIPanel panel = scriptComponent.gameObject.GetComponent<UIPanel>();
        scriptComponent.gameObject.SetActive(false);
        mObjectPool.Add(scriptComponent.gameObject);
    }
}
