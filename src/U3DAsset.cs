/*
 * Holds one cache entry: its url, the loaded object and/or its bundle, and the m_assets indices of
 * the bundles it depends on. The two-argument constructor registers the entry with the
 * ResourceCenter singleton, which sets Index. Dispose unloads the bundle together with everything
 * loaded from it, then frees the slot. OnLoading marks a dependency still downloading, and
 * DestroyAsset is the mark ResourceCenter.Dispose uses.
 */
using UnityEngine;
using System.Collections.Generic;

public class U3DAsset
{
    public bool DestroyAsset = false;

    public int Index = -1;

    public bool OnLoading = false;
    public ResourceCenter XCenter;

    private string m_Name = string.Empty;
    private string m_url = string.Empty;
    private AssetBundle m_assetBundle;
    private Object m_asset;
    public List<int> mSubDependence = null;

    public U3DAsset()
    {

    }

    public U3DAsset(string urlName, string resName)
    {
        XCenter = Singleton<ResourceCenter>.instance;
        m_Name = resName;
        m_url = urlName;
        XCenter.AddToList(this);
    }

    public string url
    {
        get { return m_url; }
        set { m_url = value; }
    }

    public AssetBundle bundle
    {
        get { return m_assetBundle; }
        set { m_assetBundle = value; }
    }

    public Object asset
    {
        get { return m_asset; }
        set { m_asset = value; }
    }

    public string Name
    {
        get { return m_Name; }
        set { m_Name = value; }
    }

    public void Dispose()
    {
        m_asset = null;
        if (m_assetBundle != null)
        {
            m_assetBundle.Unload(true);
        }

        XCenter.RemoveFromList(Index);
    }
}
