/*
 * Starts a single asset load through the ResourceCenter singleton as soon as it is constructed,
 * choosing the loader method by asset type. When the load calls back, the step stops itself and
 * then passes the loaded object to an optional callback.
 */
using System;
using UnityEngine;

public class LoadObjectProcess : ProgressBase
{
    private Utility.ObjectDelegate mObjCallback;

	public LoadObjectProcess(string resName, ResourceCenter.AssetType assType, int weight, Utility.ObjectDelegate objCallback = null) : base(weight)
	{
        mObjCallback = objCallback;
		switch (assType)
		{
		case ResourceCenter.AssetType.image:
            Singleton<ResourceCenter>.instance.LoadTexture(resName, this.OnLoad, false);
			break;
		case ResourceCenter.AssetType.normal:
            Singleton<ResourceCenter>.instance.Load(resName, false, this.OnLoad, false);
			break;
		case ResourceCenter.AssetType.audio:
            Singleton<ResourceCenter>.instance.LoadAudio(resName, this.OnLoad, false);
			break;
		case ResourceCenter.AssetType.scene:
            Singleton<ResourceCenter>.instance.LoadScene(resName, this.OnLoad, false);
			break;
		// For any other asset type nothing is loaded, so OnLoad is not reached and this step is
		// not stopped by it.
		default:
			break;
		}
	}

	public override float currentProgress
	{
		get
		{
			// It always reports 0; the step is ended only by Stop in OnLoad.
			return 0f;
		}
	}

	private void OnLoad(UnityEngine.Object obj)
	{
		// Stop runs before the callback, so the step has already ended even if the callback
		// throws.
		this.Stop();
        Debug.LogWarning("LoadObjectProcess Done!");
        if (null != mObjCallback)
            mObjCallback(obj);
	}
}
