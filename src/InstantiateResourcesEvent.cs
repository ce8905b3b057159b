/*
 * Game event that loads a resource through ResourceCenter and instantiates it at a stored
 * position, naming the instance after the requested string.
 */
using UnityEngine;

public class InstantiateResourcesEvent : IGameEvent
{
    private string mResource;
    private Vector3 mPosition;
    protected GameObject mObject;

    public InstantiateResourcesEvent(string res, Vector3 pos)
    {
        mResource = res;
        mPosition = pos;
    }

    public override void Execute()
    {
        Instantiate(mResource, mPosition);
    }

    public virtual GameObject Instantiate(string src, Vector3 pos)
    {
        // Always returns null. The instance is stored in mObject inside the load callback and
        // AfterLoad follows; a null load result skips both.
        Singleton<ResourceCenter>.instance.Load(mResource, false, delegate(Object obj)
        {
            if (obj == null)
            {
                return;
            }
            mObject = Object.Instantiate(obj, pos, Quaternion.identity) as GameObject;
            mObject.name = src;
            AfterLoad();
        }, false);
        return null;
    }

    public virtual void AfterLoad() { }
}
