/*
 * Shows the stored ten-row high-score table after play, with buttons to play again, share the
 * latest score to Facebook, or quit. Awake loads the rows from PlayerPrefs before the first GUI
 * pass. Start initializes the Facebook SDK, whose callback sets this component enabled. Sharing
 * and quitting run as coroutines that wait 1.5 seconds before acting.
 */
using UnityEngine;
using System.Collections;

public class Secondary_Score_Display : MonoBehaviour
{

	public GUISkin scoreSkin;
	public Texture[] guiTextures;
	public AudioClip buttonSound;

	
	public Highscore[] pcScore = new Highscore[10];
	
	//GUI
	float horizRatio = 1920f;
	float vertRatio = 1080f;
	
	//Score
	int numberHighScores = 10;
	
	// Use this for initialization
	void Start ()
	{
		// SetInit is passed as the callback that runs once the SDK has finished initializing.
		FB.Init(SetInit, null);
	}

	void Awake()
	{
		SyncPlayerPrefs();
	}

	private void SetInit()
	{
		enabled = true;
	}

	/// <summary>
	/// Loads each row with empty-string and zero defaults and writes them back, so all keys for
	/// every row exist.
	/// </summary>
	private void SyncPlayerPrefs()
	{
		for(int i = 0; i < numberHighScores; i++)
		{
			pcScore[i].name = PlayerPrefs.GetString("rrHighScore" + i + "name" , "");
			PlayerPrefs.SetString("rrHighScore" + i + "name", pcScore[i].name);
			
			pcScore[i].score = PlayerPrefs.GetInt("rrHighScore" + i + "score", 0);
			PlayerPrefs.SetInt("rrHighScore" + i + "score", pcScore[i].score);
			
			pcScore[i].gameID = PlayerPrefs.GetInt("rrHighScore" + i + "gameid", 0);
			PlayerPrefs.SetInt("rrHighScore" + i + "gameid", pcScore[i].gameID);
		}
		PlayerPrefs.Save();
	}
	
	void OnGUI()
	{
		float horizRatioToBe = Screen.width / horizRatio;
		float vertRatioToBe = Screen.height / vertRatio;
		GUI.matrix = Matrix4x4.TRS(new Vector3(0,0,0), Quaternion.identity, new Vector3(horizRatioToBe, vertRatioToBe, 1));
		GUI.skin = scoreSkin;
		GUI.Box(new Rect(horizRatio * 0.5f - 325f, vertRatio * 0.5f -400, 650, 800), guiTextures[0], GUI.skin.GetStyle("ScoreBgBox"));
		GUI.Box(new Rect(horizRatio * 0.5f - 325f, vertRatio * 0.5f - 390, 512, 128), guiTextures[1]);
		for(int i = 0; i < numberHighScores; i++)
		{
			GUI.Box(new Rect(horizRatio * 0.32f + 10f, vertRatio * 0.26f + i * 64, 450, 64), pcScore[i].name);
            GUI.Box(new Rect(horizRatio * 0.32f + 450f, vertRatio * 0.26f + i * 64, 190, 64), pcScore[i].score.ToString());
		}

		if(GUI.Button(new Rect(horizRatio * 0.55f + 395f, vertRatio * 0.5f + 80f, 200, 200), guiTextures[2]))
		{
			GetComponent<AudioSource>().PlayOneShot(buttonSound);
			// This loads build index 2, the same scene the main menu's start button loads.
			Application.LoadLevel(2);
		}
		if(GUI.Button(new Rect(horizRatio * 0.55f + 650, vertRatio * 0.5f + 205f, 200, 200), guiTextures[3]))
		{
			GetComponent<AudioSource>().PlayOneShot(buttonSound);
			// When not logged in, a login is requested and the share coroutine starts right away.
			// The post itself is made 1.5 seconds later.
			if(FB.IsLoggedIn)
			{
				StartCoroutine("ShareScore");
			}
			else if(!FB.IsLoggedIn)
			{
				FB.Login("", null);
				StartCoroutine("ShareScore");
				
			}
		}
		if(GUI.Button(new Rect(horizRatio * 0.55f +445, vertRatio * 0.5f + 285f, 200, 200), guiTextures[4]))
		{
			GetComponent<AudioSource>().PlayOneShot(buttonSound);
			// Logs out first if logged in. Either way ExitGame saves and quits after its delay.
			if(FB.IsLoggedIn)
			{
				FB.Logout();
				StartCoroutine("ExitGame");
			}
			else
			{
				StartCoroutine("ExitGame");
			}
		}
	}
	private IEnumerator ExitGame()
	{
		yield return new WaitForSeconds(1.5f);
		PlayerPrefs.Save();
		Application.Quit();
	}
	
	private IEnumerator ShareScore()
	{
		yield return new WaitForSeconds(1.5f);
		int tempScore = PlayerPrefs.GetInt("rrHsCurrentScore");
        string scoreMessage = "I just got a new High Score of " + tempScore.ToString() + " Can you beat it?";
		FB.Feed(
			link: "http://apps.facebook.com/RiftRunner/?share",
			linkName: "Checkout my new High Score",
			linkCaption: scoreMessage,
			picture: "http://www.studio.example/images/rrFbLogo.png");
	}
}
