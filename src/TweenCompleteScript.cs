/*
 * Forwards tween update and completion calls to optional delegates, passing this component's game
 * object as the argument.
 */
using UnityEngine;

internal class TweenCompleteScript : MonoBehaviour
{
    public UIEventListener.VoidDelegate onTweenCompleted;

    public UIEventListener.VoidDelegate onTweenUpdate;

    private void OnTweenUpdate()
    {
        // A null delegate means nothing is subscribed, so the call is silently ignored.
        if (onTweenUpdate != null)
        {
            onTweenUpdate(this.gameObject);
        }
    }

    private void OnTweenCompleted()
    {
        if (onTweenCompleted != null)
        {
            onTweenCompleted(this.gameObject);
        }
    }
}
