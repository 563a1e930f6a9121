/*
 * Runs the player's car and the game state: a play button starts the round, and each frame while
 * alive adds a point and moves the car from keys or held on-screen buttons within the road. A hit
 * on a bomb or enemy ends the round, saves a new high score and lets the car drift down behind a
 * retry and quit screen.
 */
using UnityEngine;

public class CarControl : MonoBehaviour 
{
	/// <summary>
	/// roadlimit bounds the car's x on either side of zero; translatespeed is both the sideways
	/// step and, after its sign flips at game over, the vertical drift.
	/// </summary>
	public float turnspeed=0.1f,translatespeed=0.1f,roadlimit=1.6f;
	public GameObject explode;
	public bool gameOver;

	public Transform score;

	public TextMesh scoreText;
	public int count;
	public bool startgame;

	public Transform spawner;

	public int lasthigh;
	public GUIStyle st;

	public GUIStyle retrybutton,quitbutton,leftbutton,rightbutton,playbutton;

	public Texture gm;
	public void Start () 
	{
		Screen.SetResolution (480, 854, true);
		scoreText = (TextMesh)score.GetComponent (typeof(TextMesh));
		score.active = false;
		// The best score stored under "High" defaults to 0 on the first run.
		lasthigh = PlayerPrefs.GetInt ("High", 0);
	}

	public void OnGUI()
	{
		if (!startgame) {
			if(GUI.Button (new Rect (Screen.width / 2 - 150, Screen.height / 2 - 150, 300, 300), "", playbutton))
			{
				GameObject.Find("Name").active = false;
				spawner.active = true;
				score.active = true;
				startgame = true;
			}
		}
		if (startgame && !gameOver) 
		{
			// RepeatButton reports true for every GUI event while held, so the car keeps stepping
			// sideways as long as the button is pressed.
			if (GUI.RepeatButton (new Rect (0, Screen.height - 200, 100, 100), "", leftbutton)) 
			{
				transform.position = new Vector3 (transform.position.x-translatespeed, transform.position.y, transform.position.z);
			}

			if (GUI.RepeatButton (new Rect (Screen.width-100, Screen.height - 200, 100, 100), "", rightbutton)) 
			{
				transform.position = new Vector3 (transform.position.x+translatespeed, transform.position.y, transform.position.z);
			}

		}
		if (gameOver)
		{
				GUI.DrawTexture(new Rect(0,0,Screen.width,512),gm);
				GUI.Label(new Rect(Screen.width/2,Screen.height/2-150,1,1),"High Score:\n"+lasthigh+"\n\nCurrent:\n"+count,st);

			if(GUI.Button (new Rect (Screen.width/2 -120, Screen.height - 200, 100, 100), "", retrybutton))
				Application.LoadLevel(Application.loadedLevelName);
			
			if(GUI.Button(new Rect(Screen.width/2+20,Screen.height-200,100,100),"",quitbutton))
				Application.Quit();
		}
	}
	
	// Update is called once per frame
	public void Update () 
	{
		// Resetting rotation each frame keeps collisions from tipping the car over.
		transform.rotation = Quaternion.identity;
		if (Input.GetKey (KeyCode.Escape))
						Application.Quit ();
		if (startgame) 
		{
			if(!gameOver)
			{
				// The score counts frames survived, so it grows faster at higher frame rates.
				count++;
				scoreText.text = "Score : " + count;
				if (Input.GetKey (KeyCode.A)) 
				{
					transform.position = new Vector3 (transform.position.x-translatespeed, transform.position.y, transform.position.z);
				}
				if (Input.GetKey (KeyCode.D)) 
				{
					transform.position = new Vector3 (transform.position.x+translatespeed, transform.position.y, transform.position.z);
				}
				// With roadlimit 1.6, a step that reaches x 1.7 is pulled back to 1.6.
				if (transform.position.x > roadlimit)
					transform.position = new Vector3 (roadlimit, transform.position.y, transform.position.z);

				if (transform.position.x < -roadlimit)
					transform.position = new Vector3 (-roadlimit, transform.position.y, transform.position.z);

				if(transform.position.y<=-2)
					transform.position = new Vector3 (transform.position.x, transform.position.y+translatespeed, transform.position.z);
			}
			else
			{
				// translatespeed is negative here after a collision, so with the default 0.1 the
				// car sinks 0.1 per frame.
				transform.position = new Vector3 (transform.position.x, transform.position.y+translatespeed, transform.position.z);
			}
		}
	}

	public void OnCollisionEnter2D(Collision2D c)
	{
		// This guard lets only the first bomb or enemy hit end the round and record the score.
		if (!gameOver) 
		{
			if (c.gameObject.tag == "bomb") 
			{
				if(count>lasthigh)
				{
					lasthigh = count;
					PlayerPrefs.SetInt ("High", lasthigh);
				}
			Instantiate(explode,transform.position,Quaternion.identity);
			Destroy(c.gameObject);
			score.active = false;
			gameOver = true;
			translatespeed = -translatespeed;
			}
			if (c.gameObject.tag == "enemy") 
			{
				if(count>lasthigh)
				{
					lasthigh = count;
					PlayerPrefs.SetInt ("High", lasthigh);
				}
				gameOver = true;
				score.active = false;
				translatespeed = -translatespeed;
			}
		}
	}
}
