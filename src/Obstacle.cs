/*
 * Moves each obstacle down every frame and destroys it once no camera renders it; some enemies
 * also sway sideways.
 */
using UnityEngine;

public class Obstacle : MonoBehaviour
{
	public bool move;
	public float transpeed=0.05f;
	public int roll,chance=5;

	public void Start()
	{
		// Range gives 0 to 9, so with chance 5 the rolls 6 to 9 set move, four in ten.
		roll = Random.Range (0, 10);
		if (roll > chance)
			move = true;
	}
	public void OnBecameInvisible() 
	{
		Destroy(gameObject);
	}
	public void Update ()
	{
		transform.position = new Vector3 (transform.position.x, transform.position.y-0.05f, transform.position.z);
		if (gameObject.tag == "enemy" && move) 
		{
			transform.position = new Vector3 (transform.position.x+transpeed, transform.position.y, transform.position.z);
			// Flipping the sign keeps a swaying enemy between x -1.6 and 1.6.
			if(transform.position.x>1.6f)
			transpeed = -transpeed;
			if(transform.position.x<-1.6f)
			transpeed = -transpeed;
		}
	}
}
