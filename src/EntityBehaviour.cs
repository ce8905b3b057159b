/*
 * Holds a pos number and a scene reference; the default OnClick only logs pos.
 */
using UnityEngine;

public class EntityBehaviour : MonoBehaviour
{
    public int pos;
    public MainStateScene mainScene;
    public virtual void OnClick()
    {
        Debug.LogWarning("OnClick pos: " + pos);
    }
}
