/// <summary>
/// One step of a loading: it waits, runs once updated, and is complete once Stopped. Its weight
/// is its share of the whole loading.
/// </summary>
public class ProgressBase
{
    protected int mWeight;
    protected ProgressState mState = ProgressState.Wait;

    public ProgressBase(int weight)
    {
        mWeight = weight;
    }

    public ProgressState state
    {
        get
        {
            return mState;
        }
    }

    /// <summary>
    /// 0 until the step is complete, then 1.
    /// </summary>
    public virtual float currentProgress
    {
        get
        {
            return mState == ProgressState.Complete ? 1f : 0f;
        }
    }

    public virtual void UpdateProgres()
    {
        if (mState == ProgressState.Wait)
        {
            mState = ProgressState.Running;
        }
    }

    public void Stop()
    {
        mState = ProgressState.Complete;
    }
}
