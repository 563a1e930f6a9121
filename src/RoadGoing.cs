/*
 * Scrolls the road down by yspeed each frame and wraps it back to resety once it passes below
 * -resety/2, which is -10 for 20.
 */
using UnityEngine;

public class RoadGoing : MonoBehaviour {

	public int resety = 20;
	public float yspeed = 0.1f;
	
	public void Start () 
	{
	
	}

	public void Update () 
	{
		transform.position = new Vector3 (transform.position.x, transform.position.y-yspeed, transform.position.z);
		if (transform.position.y < -resety/2)
						transform.position = new Vector3 (transform.position.x, resety, transform.position.z);

	}
}
