/*
 * Moves this object in a straight line toward target at moveSpeed units per second, timing each
 * step from its own lastUpdateTime. Once it is within 0.05 units, it calls for the object to be
 * destroyed 0.3 seconds later.
 */
using UnityEngine;

class SM_moveToEntity : MonoBehaviour
{
	//标记目标
	public GameObject target;
	//移动速度
	public float moveSpeed = 5f;
	//上次更新时间
	private double lastUpdateTime = 0;
	
	void Awake()
	{
		
		// This sets the timer so that the first step measures the time since Awake, not the time
		// since zero.
		lastUpdateTime=Time.time;
	}
	
	
	// Use this for initialization
	void Start ()
	{
	}

	// Update is called once per frame
	void Update ()
	{
		
		
		//需要移动的目的位置
		Vector3 targetPos = target.transform.position;
		
		//帧间距
		float frameInterval = (float)(Time.time - lastUpdateTime);
		

		//移动速度
		float moveSpeedValue = moveSpeed * frameInterval;
		
		//剩余路程
		float distance = Vector3.Distance(transform.position,targetPos);

		if (distance > 0.05f)
		{
			
			
			Vector3 v1 = transform.position;
			
			Vector3 d = targetPos - v1;
			d.Normalize();
			d *=  moveSpeedValue;
			
			
			// For example, speed 5 and a 0.02 s frame give a step of 0.1, so at distance 0.08 the
			// object snaps to the target.
			if (distance > moveSpeedValue || d.magnitude > moveSpeedValue)
			{
				v1 += d;
			}
			else
			{
				v1 = targetPos;
			}
			
			this.transform.position =v1;
			
		}
		else 
		{
			DestroyObject(gameObject, 0.3f);
		}
		
		lastUpdateTime = Time.time;
	}
}
