using UnityEngine;

public class ScneLoad : MonoBehaviour {

	// Use this for initialization
	public void Start () 
	{
		Screen.SetResolution (480, 854, true);
		// "CarScene" must be in the build's scene list.
		Application.LoadLevel ("CarScene");
	}
	
	// Update is called once per frame
	public void Update () 
	{
	}

}
