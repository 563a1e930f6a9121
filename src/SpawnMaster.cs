/*
 * Spawns a random prefab from objects at y 10 and a random x within ±1.5, each second once Main
 * starts it.
 */
using UnityEngine;

public class SpawnMaster : MonoBehaviour {

	public GameObject[] objects;

	public void SpawnObj()
	{
		Instantiate (objects[Random.Range(0,objects.Length)], new Vector3 (Random.Range(-1.5f,1.5f), 10, 0), Quaternion.identity);
	}

	public void Update () 
	{
	
	}

	public void Main () 
	{
		InvokeRepeating ("SpawnObj", 1, 1);
	}
}
