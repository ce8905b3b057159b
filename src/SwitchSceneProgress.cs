/*
 * Tracks a scene switch. Construction releases the scene bundle and sets progress to 5%. Each
 * update then maps the static SceneSetup's progress into the remaining 95%, and the step stops
 * once that value reaches 1.
 */
using UnityEngine;

public class SwitchSceneProgress : ProgressBase
{
	public static SceneSetup _sceneSetup = null;

	private int switchStage;

	private float _progress;

	public SwitchSceneProgress(int weight) : base(weight)
	{
		this.OnLevelWasLoaded();
	}

	public override float currentProgress
	{
		get
		{
			return this._progress;
		}
	}

	public override void UpdateProgres()
	{
		base.UpdateProgres();
		if (this.switchStage == 1 & SwitchSceneProgress._sceneSetup != null)
		{
			// Example: a setup progress of 0.5 gives 0.05 + 0.475 = 0.525, and 1.0 gives exactly
			// 1.
			this._progress = 0.05f + SwitchSceneProgress._sceneSetup.progress * 0.95f;
			if (this._progress >= 1f)
			{
				this.switchStage = 3;
			}
		}
		// Stage 3 is reached only from stage 1, after full progress.
		if (this.switchStage == 3)
		{
			this.Stop();
		}
	}

	private void OnLevelWasLoaded()
	{
		Singleton<ResourceCenter>.instance.ReleaseSceneBundle(); //卸载Bundle
		this._progress = 0.05f;
		this.switchStage = 1;
	}
}
