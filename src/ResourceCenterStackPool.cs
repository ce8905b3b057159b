/*
 * Pools instances of one loaded asset. Pop returns a stored instance or instantiates a new copy of
 * asset.asset, and Dispose destroys stored instances but keeps asset. isReady fills asset lazily
 * from ResourceCenter's cache by url, so it turns true once any cache entry exists for that url.
 */
using UnityEngine;

public class ResourceCenterStackPool : StackPool<Object>
{
    private string mName;

    public ResourceCenterStackPool(string name)
    {
        this.mName = name;
    }

    public bool isReady
    {
        get
        {
            if (this.asset == null && !string.IsNullOrEmpty(this.url))
                asset = Singleton<ResourceCenter>.instance.FindAsset(this.url);
            return asset != null;
        }
    }

    public string url { get; set; }
    public U3DAsset asset { get; set; }

    public string name
    {
        get { return this.mName; }
    }

    protected override Object Create()
    {
        return GameObject.Instantiate(this.asset.asset);
    }

    public override void Push(Object sm)
    {
        base.Push(sm);
    }

    public override void Dispose()
    {
        Object[] objs = this.mPools.ToArray();
        foreach (Object o in objs)
        {
            GameObject.Destroy(o);
        }
        this.mPools.Clear();
        base.Dispose();
    }
}
