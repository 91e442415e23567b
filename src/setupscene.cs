/*
 * Builds and runs the arena for the current level of a tank game, then steps to the next level or
 * back to the menu. Awake finds the score and exit text objects, and Start resets the score, reads
 * the stored high score, hides the messages, sets the volume from settings.soundOn and calls
 * setupLevel. setupLevel clears tagged objects, resets the player tank and spawns the layout and
 * enemies for settings.gameLevel. Update polls the static gameState: 2 starts levelDone, which
 * moves to the next level and rebuilds it after 3 seconds, and 3 starts gameEnd once, which saves
 * a high score and loads the menu scene.
 */
using UnityEngine;
using System.Collections;

public class setupscene : MonoBehaviour 
{
	public GameObject crate;
	public GameObject bigcrate;
	public GameObject enemyTank1;
	public GameObject enemyTank2;
	public GameObject enemyTank3;
	public GUIText levelClear;
	/// <summary>
	/// Static and assigned in Awake from the object named "exit"; Start hides it and nothing in
	/// this class shows it again.
	/// </summary>
	public static GUIText exitButton; 
	public GUIText gameOver;
	public GameObject myTank;
	public GameObject wall;
	public GameObject mWall;
	public GameObject ramp;
	public GameObject mine;
	public GUIText high;
	public GameObject health;
	
	/// <summary>
	/// Loaded in Start from the PlayerPrefs key "high", defaulting to 1000, so with no saved value
	/// a score must reach 1000 before it is stored.
	/// </summary>
	private static int highScoreValue;
	/// <summary>
	/// Set by setupLevel for each level; this class only writes it and never counts it down.
	/// </summary>
	public static int tanksToKill;
	/// <summary>
	/// Update reads 1 as playing, 2 as level cleared and 3 as game over. These fields are public
	/// static so code outside this class can change them; this class itself only ever sets
	/// gameState to 1.
	/// </summary>
	public static int gameState = 1;
	public static int score;
	public static GUIText scoreText;
	
	/// <summary>
	/// Scratch references to the object or tank just spawned, so its transform or moveType can be
	/// adjusted right after Instantiate.
	/// </summary>
	private GameObject tempObject;
	private GameObject tempTank;
	// Set once gameEnd has started, so Update starts it once; the menu scene comes after it.
	private bool ending;

	void Awake () 
	{
		exitButton = GameObject.Find("exit").GetComponent<GUIText>();
		scoreText = GameObject.Find("Score").GetComponent<GUIText>();
		
		// Shifting right by 5 divides by 32, so a 1280-pixel-wide screen gives size 40, against 64
		// for the texts divided by 20.
		scoreText.fontSize = (Screen.width>>5);
		exitButton.fontSize = (Screen.width/20);
	}
	
	// Use this for initialization
	void Start () 
	{
		score = 0;
		
		highScoreValue = PlayerPrefs.GetInt("high", 1000);
		high.enabled = false;
		exitButton.enabled = false;

		scoreText.text = "Score "+score;
		
		levelClear.enabled = false;
		levelClear.fontSize = (Screen.width/20);
		
		gameOver.enabled =false;
		gameOver.fontSize = (Screen.width/20);
		
		// AudioListener.volume is global, so a volume of 0 mutes every sound in the scene.
		if (settings.soundOn == true)
		{
			AudioListener.volume = 1.0f; 	
		}
		else
		{
			AudioListener.volume = 0.0f; 	
			
		}
		
		// Static fields keep their values across scene loads, so the state left by a previous game
		// over has to be reset here.
		gameState = 1;	

        setupLevel();
	}
	
	void setupLevel()
	{
		int i;
		GameObject[] gameObjectArray;
	    // Objects tagged target, wall and mine from the previous level are removed before the new
	    // layout is spawned. Destroy takes effect at the end of the frame, so these objects still
	    // exist for the rest of this call.
	    gameObjectArray = GameObject.FindGameObjectsWithTag("target");
		
        for(i=0; i<gameObjectArray.Length; i++)
		 Destroy(gameObjectArray[i]);
		
		
		gameObjectArray = GameObject.FindGameObjectsWithTag("wall");
		
        for(i=0; i<gameObjectArray.Length; i++)
		 Destroy(gameObjectArray[i]);
		
		gameObjectArray = GameObject.FindGameObjectsWithTag("mine");
		
        for(i=0; i<gameObjectArray.Length; i++)
		 Destroy(gameObjectArray[i]);		
		
		// The player tank is reused across levels, so it is moved back to its start point and
		// rotation each time.
		myTank.transform.position =  new Vector3(0, 0, -6);
		myTank.transform.rotation = Quaternion.Euler(270,270,0);

		// A level outside 1 to 20 matches no case, so nothing is spawned and tanksToKill keeps its
		// previous value.
		switch(settings.gameLevel)
		{
		case 1:
			tower1();
			
			tempTank = Instantiate(enemyTank1, new Vector3(5, 0, 1), Quaternion.Euler(-90,0,270));
			tempTank.GetComponent<enemytank>().moveType = 3;
			
			tempTank = Instantiate(enemyTank1, new Vector3(-5, 0, 1), Quaternion.Euler(-90,0,270));
		    tempTank.GetComponent<enemytank>().moveType = 3;
			
			tanksToKill = 2;
			break;
		case 2:
			tempTank = Instantiate(enemyTank2, new Vector3(-5, 0, 3), Quaternion.Euler(-90,0,0));
			tempTank.GetComponent<enemytank>().moveType = 1;
		
			tempTank = Instantiate(enemyTank3, new Vector3(5, 0, 3), Quaternion.Euler(-90,0,0));
		    tempTank.GetComponent<enemytank>().moveType = 4;
			
			
			Instantiate(crate, new Vector3(-0.5f, 0.5f, 0.2f), Quaternion.identity);
			
			Instantiate(crate, new Vector3(0.6f, 0.5f, 0.5f), Quaternion.identity);
			
			Instantiate(wall, new Vector3(-4.0f, 0.5f, -1.0f), Quaternion.identity);
			
			Instantiate(wall, new Vector3(4.0f, 0.5f, -1.0f), Quaternion.identity);
			tanksToKill = 2;
			break;
		case 3:
			
			tempTank = Instantiate(enemyTank1, new Vector3(5, 0, 5), Quaternion.Euler(-90,180,0));
		    tempTank.GetComponent<enemytank>().moveType = 4;
			
			tempTank = Instantiate(enemyTank2, new Vector3(-5, 0, 3), Quaternion.Euler(-90,0,0));
			tempTank.GetComponent<enemytank>().moveType = 2;
		
			tempTank = Instantiate(enemyTank1, new Vector3(-5, 0, -1), Quaternion.Euler(-90,0,0));
		    tempTank.GetComponent<enemytank>().moveType = 3;
			
			tanksToKill = 3;
			
			// hide middle
			
			tempObject = Instantiate(wall, new Vector3(-4.0f, 0.5f, -1.0f), Quaternion.identity);
			// Each wall is instantiated at a throwaway position, then stretched and moved, so the
			// first position passed in never matters.
			tempObject.transform.localScale =  new Vector3(12, 1, 0.4f);
			
			tempObject.transform.position =  new Vector3(-4.0f, 0.5f, -4);
			
			tempObject = Instantiate(wall, new Vector3(-4.0f, 0.5f, -1.0f), Quaternion.identity);
			tempObject.transform.localScale =  new Vector3(12, 1, 0.4f);
			
			tempObject.transform.position =  new Vector3(4.0f, 0.5f, 3);
			
			break;
			
		case 4:
			
			// Seven walls in a row at z -2, spaced 2 apart: i from 0 to 6 gives x = -5.2, -3.2,
			// and so on up to 6.8.
			for(i=0; i<7; i++)
			{
			tempObject = Instantiate(mWall, new Vector3(-4.0f, 0.5f, -1.0f), Quaternion.Euler(0, 90, 0));
			tempObject.transform.localScale =  new Vector3(1, 2, 0.4f);
			tempObject.transform.position =  new Vector3(-5.2f + i*2,1, -2);
			}
			
			tempObject = Instantiate(wall, new Vector3(-4.0f, 0.5f, -1.0f), Quaternion.identity);
			tempObject.transform.localScale =  new Vector3(5, 1, 0.4f);
			tempObject.transform.position =  new Vector3(8,0.5f, 4);
			
			tempObject = Instantiate(wall, new Vector3(-4.0f, 0.5f, -1.0f), Quaternion.identity);
			tempObject.transform.localScale =  new Vector3(5, 1, 0.4f);
			tempObject.transform.position =  new Vector3(-8,0.5f, 4);
			
			tempTank = Instantiate(enemyTank3, new Vector3(7, 0, 7), Quaternion.Euler(-90,135,0));
		    tempTank.GetComponent<enemytank>().moveType = 99;
			
			tempTank = Instantiate(enemyTank3, new Vector3(-7, 0, 7), Quaternion.Euler(-90,45,0));
		    tempTank.GetComponent<enemytank>().moveType = 99;
			
			tanksToKill = 2;
			break;
		
		case 5:
		
			// From level 5 on, some levels come from a prefab loaded from a Resources folder,
			// placed with the transform stored in that prefab.
			Instantiate(Resources.Load("level5", typeof(GameObject)));
			tanksToKill = 3;
			break;
			
		case 6:
		
			Instantiate(health, new Vector3(-3, 0.6f, 4), Quaternion.Euler(0,200,0));
		
			Instantiate(wall, new Vector3(-4.0f, 0.5f, -1.0f), Quaternion.Euler(0, 90, 0));
			
			Instantiate(wall, new Vector3(0.0f, 0.5f, 2.0f), Quaternion.Euler(0, 90, 0));
			
			Instantiate(wall, new Vector3(4.0f, 0.5f, -1.0f), Quaternion.Euler(0, 90, 0));

			tempTank = Instantiate(enemyTank3, new Vector3(7, 0, 6), Quaternion.Euler(-90,90,0));
		    tempTank.GetComponent<enemytank>().moveType = 99;
			
			tempTank = Instantiate(enemyTank3, new Vector3(-6, 0, 0), Quaternion.Euler(-90,180,0));
		    tempTank.GetComponent<enemytank>().moveType = 99;
			
			tanksToKill = 2;
			break;
		case 7:
		
		
			Instantiate(mine, new Vector3(4, 0, -3), Quaternion.Euler(0,0,0));
			
			// crate barrier
			
			Instantiate(crate, new Vector3(-4, 0.5f, -2), Quaternion.identity);
			
			Instantiate(crate, new Vector3(-1, 0.5f, -2), Quaternion.identity);
			
			Instantiate(bigcrate, new Vector3(-2.5f, 1.5f, -2), Quaternion.Euler(0, 90, 0));
			
				
			tempTank = Instantiate(enemyTank3, new Vector3(7, 0, 6), Quaternion.Euler(-90,90,0));
		    tempTank.GetComponent<enemytank>().moveType = 99;
			
			tempTank = Instantiate(enemyTank3, new Vector3(-6, 0, 6), Quaternion.Euler(-90,180,0));
		    tempTank.GetComponent<enemytank>().moveType = 99;
			
			tempTank = Instantiate(enemyTank3, new Vector3(7, 0, -6), Quaternion.Euler(-90,90,0));
		    tempTank.GetComponent<enemytank>().moveType = 99;
			
			Instantiate(wall, new Vector3(4.0f, 0.5f, -7.2f), Quaternion.Euler(0, 90, 0));
			
			tanksToKill = 3;
			break;
			
		case 8:
		
			
			Instantiate(wall, new Vector3(3.5f, 0.5f, -2.7f), Quaternion.Euler(0, 90, 0));
			
			Instantiate(wall, new Vector3(1.2f, 0.5f, -1.7f), Quaternion.Euler(0, 90, 0));
			
			tempObject = Instantiate(wall, new Vector3(-4.0f, 0.5f, -1.0f), Quaternion.identity);
			tempObject.transform.localScale =  new Vector3(11, 1, 0.4f);
			tempObject.transform.position =  new Vector3(-4.5f,0.5f, -4);
			
			
			tempObject = Instantiate(wall, new Vector3(-5.0f, 0.5f, -1.0f), Quaternion.identity);
			tempObject.transform.localScale =  new Vector3(6, 1, 0.4f);
			tempObject.transform.position =  new Vector3(6.7f,0.5f, 0.0f);
			
			tempTank = Instantiate(enemyTank1, new Vector3(6.0f, 0.0f, -3), Quaternion.Euler(-90,90,0));
		    tempTank.GetComponent<enemytank>().moveType = 99;
			
			tempTank = Instantiate(enemyTank1, new Vector3(6.0f, 0.0f, 4), Quaternion.Euler(-90,90,0));
		    tempTank.GetComponent<enemytank>().moveType = 99;
			
			tempTank = Instantiate(enemyTank2, new Vector3(2.2f,0.0f, 6), Quaternion.Euler(-90,90,0));
		    tempTank.GetComponent<enemytank>().moveType = 2;
			
			tempTank = Instantiate(enemyTank3, new Vector3(-3,0.0f, -1), Quaternion.Euler(-90,90,0));
		    tempTank.GetComponent<enemytank>().moveType = 99;
			
			tanksToKill = 4;
			break;
		case 9:
		
			Instantiate(crate, new Vector3(-1, 0.5f, -2), Quaternion.identity);
			
			Instantiate(crate, new Vector3(-1, 1.5f, -2), Quaternion.identity);
			
			Instantiate(crate, new Vector3(-1, 2.5f, -2), Quaternion.identity);
			
			// The health object sits on top of the three stacked crates, whose centres are at
			// heights 0.5, 1.5 and 2.5.
			Instantiate(health, new Vector3(-1, 3.6f, -2), Quaternion.Euler(0,200,0));
			
			Instantiate(wall, new Vector3(4.0f, 0.5f, -1.0f), Quaternion.Euler(0, 120, 0));

			tempTank = Instantiate(enemyTank3, new Vector3(4.2f, 0, 6), Quaternion.Euler(-90,90,0));
		    tempTank.GetComponent<enemytank>().moveType = 1;
			
			tempTank = Instantiate(enemyTank3, new Vector3(-5.2f, 0, 6), Quaternion.Euler(-90,90,0));
		    tempTank.GetComponent<enemytank>().moveType = 1;
			
			tanksToKill = 2;
			break;
			
		case 10:
			Instantiate(Resources.Load("level10", typeof(GameObject)));
			tanksToKill = 4;
		
			break;
		case 11:
			Instantiate(Resources.Load("level11", typeof(GameObject)));
			tanksToKill = 4;
		
			break;
			      case 12:
			Instantiate(Resources.Load("level12", typeof(GameObject)));
			tanksToKill = 4;
		
			break;
			      case 13:
			Instantiate(Resources.Load("level13", typeof(GameObject)));
			tanksToKill = 2;
		
			break;
			      case 14:
			Instantiate(Resources.Load("level14", typeof(GameObject)));
			tanksToKill = 5;
		
			break;
			      case 15:
			Instantiate(Resources.Load("level15", typeof(GameObject)));
			tanksToKill = 6;
		
			break;
			      case 16:
			Instantiate(Resources.Load("level16", typeof(GameObject)));
			tanksToKill = 3;
		
			break;
			      case 17:
			Instantiate(Resources.Load("level17", typeof(GameObject)));
			tanksToKill = 4;
		
			break;
			      case 18:
			Instantiate(Resources.Load("level18", typeof(GameObject)));
			tanksToKill = 4;
		
			break;
			      case 19:
			Instantiate(Resources.Load("level19", typeof(GameObject)));
			tanksToKill = 3;
		
			break;
			      case 20:
			Instantiate(Resources.Load("level20", typeof(GameObject)));
			tanksToKill = 5;
		
			break;
		}
		
		
		
		
		
		
		
	}
	
	/// <summary>
	/// Stacks six crates into a pyramid at z about -2: three at height 0.5, two at 1.5 and one at
	/// 2.5. Random.Range shifts some of them by up to 0.2 in z and turns some by up to 30 degrees,
	/// so the tower is a little different on each play.
	/// </summary>
	void tower1() 
	{
		
		Instantiate(crate, new Vector3(0, 0.5f, -2), Quaternion.identity);
		
		Instantiate(crate, new Vector3(-1.8f, 0.5f, -2 + Random.Range(-0.2f,0.2f)), Quaternion.Euler( 0, Random.Range(-30f,30f), 0));
		
		Instantiate(crate, new Vector3(1.8f, 0.5f, -2 + Random.Range(-0.2f,0.2f)), Quaternion.Euler( 0, Random.Range(-30f,30f), 0));
		
		Instantiate(crate, new Vector3(-0.9f, 1.5f, -2 + Random.Range(-0.2f,0.2f)), Quaternion.identity);
		
		Instantiate(crate, new Vector3(0.9f, 1.5f, -2+ Random.Range(-0.2f,0.2f)), Quaternion.identity);
		
		Instantiate(crate, new Vector3(0, 2.5f, -2), Quaternion.Euler( 0, Random.Range(-30f,30f), 0));
	
	}
	
	
	// Update is called once per frame
	 void Update () 
	{
		 if(gameState==1)
		 {
			
		 }
		else if(gameState==2)
		{
		// StartCoroutine runs levelDone up to its first yield at once, and that part sets
		// gameState to 1, so only one coroutine starts per cleared level.
		StartCoroutine(levelDone());
		
		}
		else if (gameState==3 && !ending)
		{
			// gameState stays at 3 over the following frames, so this flag keeps gameEnd from
			// starting again every frame.
			ending = true;
			StartCoroutine(gameEnd());
		}
	}
	
	/// <summary>
	/// Hides the level text, saves the score as the high score if it equals or beats the stored
	/// one, and shows the game-over text for 3 seconds. It then sets menu.showAd, waits one more
	/// second and loads the menu scene.
	/// </summary>
	IEnumerator gameEnd() 
	{
		levelClear.enabled = false;
		
		if (score >= highScoreValue)
		{
			high.enabled = true;
			// Only PlayerPrefs is written; highScoreValue is not updated because the scene is left
			// shortly after.
			PlayerPrefs.SetInt("high", score);
		}
		
		
		gameOver.enabled = true;
		
		yield return new WaitForSeconds(3);
		
		{
			menu.showAd = true;
			yield return new WaitForSeconds(1);
		}
		
		gameOver.enabled = false;
		// Loading the menu scene destroys this object, which ends the game loop in this scene.
		Application.LoadLevel("menu");

	}
	
	IEnumerator levelDone() 
	{
		// The message uses the level number before it is incremented, so clearing level 3 shows
		// "Level  3  done".
		levelClear.text = "Level  "+settings.gameLevel+"  done";
		levelClear.enabled = true;
		// After settings.maxLevel, the level wraps back to 1.
		if (settings.gameLevel < settings.maxLevel)
			settings.gameLevel ++;
		else
			settings.gameLevel = 1;
		// Reset before the first yield, so Update stops seeing state 2 in the same frame that
		// started this coroutine.
		gameState = 1;
		
		yield return new WaitForSeconds(3);
		
		// If the game ends during the 3-second wait, the level is not rebuilt and gameEnd handles
		// the messages instead.
		if (gameState != 3)
		{
			levelClear.enabled = false;
			setupLevel();
		}

	}
}
