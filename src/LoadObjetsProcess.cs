/*
 * Loads a batch of assets through ResourceCenter.MultiLoad. Once the batch callback has fired,
 * each update adds frame time to a half-second delay, and the step stops when that delay runs out.
 * Progress reports how far the delay has run, not how far the loading has.
 */
using System;
using UnityEngine;


public class LoadObjetsProcess : ProgressBase
{
    private bool mLoaded; 
    private const float DELAY_TIME = 0.5f;
    private float mDelayTime;

	public LoadObjetsProcess(string[] resName, int weight) : base(weight)
	{
        this.mLoaded = false;
        Singleton<ResourceCenter>.instance.MultiLoad(resName, ResourceCenter.AssetType.normal, this.OnLoad, false);
		this.mDelayTime = 0f;
	}
    public LoadObjetsProcess(string[] resName, ResourceCenter.AssetType type, int weight)
        : base(weight)
    {
        this.mLoaded = false;
        Singleton<ResourceCenter>.instance.MultiLoad(resName, type, this.OnLoad, false);
        this.mDelayTime = 0f;
    }
	private void OnLoad(UnityEngine.Object[] obj)
	{
		this.mLoaded = true;
    }
	public override float currentProgress
	{
		get
        {
            // Example: 0.25 s after loading this gives 0.25 / 0.5 = 0.5; before loading it stays
            // 0.
            return Mathf.Clamp01(this.mDelayTime / DELAY_TIME);
		}
	}

	public override void UpdateProgres()
	{
		base.UpdateProgres();
		if (!this.mLoaded)
		{
			return;
		}
		// Time only accumulates on updates after OnLoad has set mLoaded.
		this.mDelayTime += Time.deltaTime;
        if (this.mDelayTime >= DELAY_TIME)
		{
			this.Stop();
		}
	}
}
