using UnityEngine;

/// <summary>
/// Both methods are empty, so adding this component does nothing on its own.
/// </summary>
public class OnLoseState : MonoBehaviour {

	// Use this for initialization
	void Start () 
	{
        
	}
	
	// Update is called once per frame
	void Update () 
	{
	    
	}
}
