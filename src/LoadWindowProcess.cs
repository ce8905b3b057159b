/*
 * Asks WindowStack to create a named window and stops this step once the window callback arrives.
 */
using UnityEngine;

public class LoadWindowProcess : ProgressBase
{
	public LoadWindowProcess(string resName, int weight) : base(weight)
	{
        Singleton<WindowStack>.instance.CreateWindow(resName, null, this.OnLoad);
	}
	public void OnLoad(WindowBase win)
	{
		this.Stop();
	}
}
