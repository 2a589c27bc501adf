/*
 * Records the just-finished game's score in the ten-row PlayerPrefs table and, if it ranked, lets
 * the player type a name for that row. Start loads the stored rows, then AddNewHighScore uses the
 * score and game ID saved under rrHsCurrentScore and rrHsCurrentGameID to find an insertion point,
 * shifting lower rows down. OnGUI then reads newHighScorePosition to choose between name entry
 * with a delayed scene change and an immediate jump to scene 5. It also draws the table with the
 * new row tinted.
 */
using UnityEngine;
using System.Collections;

public class New_Score_Input : MonoBehaviour
{

	/// <summary>
	/// Holds the row index of the inserted score, or numberHighScores + 1 when the score did not
	/// rank. Every later check compares it against numberHighScores.
	/// </summary>
	public int newHighScorePosition;
	public GUISkin scoreSkin;
	
	public Highscore[] pcScore = new Highscore[10];
	public int numberHighScores = 10;
	/// <summary>
	/// This is the keyboard's starting text, and OnGUI replaces it with whatever the keyboard
	/// holds.
	/// </summary>
	public string newName = "-Type Your Name Here-";
	
	public Texture[] guiElements;
	private TouchScreenKeyboard keyboard;
	private bool bCanEnterName;
	
	//GUI
	float horizRatio = 1920f;
	float vertRatio = 1080f;
	
	// Use this for initialization
	void Start ()
	{
		bCanEnterName = false;
		SyncPlayerPrefs();
		AddNewHighScore();
		
	}
	
	/// <summary>
	/// Rows are kept in descending score order, so the first row with a lower score is the
	/// insertion point, and an equal score lands below the existing one. Stored scores 900, 700,
	/// 500 with a new score of 600 give position 2.
	/// </summary>
	private void AddNewHighScore()
	{
		newHighScorePosition = numberHighScores + 1;
		
		int tempScore = PlayerPrefs.GetInt("rrHsCurrentScore");
		int tempGameID = PlayerPrefs.GetInt("rrHsCurrentGameID");
		
		for(int i = 0; i < numberHighScores; i++)
		{
			// A matching game ID on a row above the insertion point means this game is already
			// recorded. The method then returns without changing or saving anything.
			if(tempGameID == pcScore[i].gameID)
			{
				return;
			}
			if(tempScore  > pcScore[i].score)
			{
				newHighScorePosition = i;
				break;
			}
		}
		if(newHighScorePosition < numberHighScores)
		{
			// Walks from the last row upward, copying row i-1 into row i so the lowest row drops
			// off. In the 600 example rows 9 down to 3 shift, then row 2 takes the new score and
			// ID.
			for (int i = numberHighScores - 1; i >= newHighScorePosition; i--)
			{
				if(i == newHighScorePosition)
				{
					PlayerPrefs.SetString("rrHighScore" + i + "name", pcScore[i].name);
					pcScore[i].name = pcScore[i].name;
					PlayerPrefs.SetInt("rrHighScore" + i + "score", tempScore);
					pcScore[i].score = tempScore;
					PlayerPrefs.SetInt("rrHighScore" + i + "gameid", tempGameID);
					pcScore[i].gameID = tempGameID;
				}
				else
				{
					PlayerPrefs.SetString("rrHighScore" + i + "name", pcScore[i - 1].name);
					pcScore[i].name = pcScore[i-1].name;
					PlayerPrefs.SetInt("rrHighScore" + i + "score", pcScore[i-1].score);
					pcScore[i].score = pcScore[i-1].score;
					PlayerPrefs.SetInt("rrHighScore" + i + "gameid", pcScore[i-1].gameID);
					pcScore[i].gameID = pcScore[i-1].gameID;
				}
			}
		}
		PlayerPrefs.Save();
	}
	
	/// <summary>
	/// Here only missing keys are written. Stored values are loaded into the rows, and absent keys
	/// are filled from the rows' current contents.
	/// </summary>
	private void SyncPlayerPrefs()
	{
		for(int i = 0; i < numberHighScores; i++)
		{
			if(PlayerPrefs.HasKey("rrHighScore" + i + "name"))
			{
				pcScore[i].name = PlayerPrefs.GetString("rrHighScore" + i + "name");
			}
			else
			{
				PlayerPrefs.SetString("rrHighScore" + i + "name", pcScore[i].name);
			}
			if(PlayerPrefs.HasKey("rrHighScore" + i + "score"))
			{
				pcScore[i].score = PlayerPrefs.GetInt("rrHighScore" + i + "score");
			}
			else
			{
				PlayerPrefs.SetInt("rrHighScore" + i + "score", pcScore[i].score);
			}
			if(PlayerPrefs.HasKey("rrHighScore" + i + "gameid"))
			{
				pcScore[i].gameID = PlayerPrefs.GetInt("rrHighScore" + i + "gameid", pcScore[i].gameID);
			}
			else
			{
				PlayerPrefs.SetInt("rrHighScore" + i + "gameid", pcScore[i].gameID);
			}
		}
		PlayerPrefs.Save();
	}
	
	void OnGUI()
	{
		float horizRatioToBe = Screen.width / horizRatio;
		float vertRatioToBe = Screen.height / vertRatio;
		GUI.matrix = Matrix4x4.TRS(new Vector3(0,0,0), Quaternion.identity, new Vector3(horizRatioToBe, vertRatioToBe, 1));
		GUI.skin = scoreSkin;
		// For name entry the keyboard opens once, guarded by bCanEnterName, and its text is copied
		// into the new row and saved on every GUI pass.
		if(newHighScorePosition < numberHighScores)
		{
			GUI.Box(new Rect(horizRatio * 0.1f - 350f, vertRatio * 0.02f, 512, 128),"Saving....");
			if(!bCanEnterName)
			{
				keyboard = TouchScreenKeyboard.Open(newName, TouchScreenKeyboardType.Default);
				bCanEnterName = true;
			}
			if(keyboard != null)
			{
				newName = keyboard.text;
			}
			PlayerPrefs.SetString("rrHighScore" + newHighScorePosition + "name", newName);
			pcScore[newHighScorePosition].name = newName;
			PlayerPrefs.Save();
			StartCoroutine("LoadNext");
		}
		else
		{
			// The score did not rank, so scene 5 loads at once.
			Application.LoadLevel(5);
		}
		
		GUI.Box(new Rect(horizRatio * 0.5f - 325f, vertRatio * 0.5f -400, 650, 800), guiElements[0], GUI.skin.GetStyle("ScoreBgBox"));
		GUI.Box(new Rect(horizRatio * 0.5f - 325f, vertRatio * 0.5f - 390, 512, 128), guiElements[1]);
		for(int i = 0; i < numberHighScores; i++)
		{
			// GUI.color stays set for all later drawing, so it must be reset to white for every
			// row other than the new one.
			if(i == newHighScorePosition)
			{
				GUI.color = new Color(1,0.35f,0,1);
			}
			else
			{
				GUI.color = Color.white;
			}
			GUI.Box(new Rect(horizRatio * 0.32f + 10f, vertRatio * 0.26f + i * 64, 450, 64), pcScore[i].name);
            GUI.Box(new Rect(horizRatio * 0.32f + 450f, vertRatio * 0.26f + i * 64, 190, 64), pcScore[i].score.ToString());
		}
		if(GUI.Button(new Rect(horizRatio * 0.55f + 395f, vertRatio * 0.5f + 80f, 200, 200), guiElements[2]))
		{
		}
		
		if(GUI.Button(new Rect(horizRatio * 0.55f + 650, vertRatio * 0.5f + 205f, 200, 200), guiElements[3]))
		{
		}
		
		
		if(GUI.Button(new Rect(horizRatio * 0.55f +445, vertRatio * 0.5f + 285f, 200, 200), guiElements[4]))
		{
		}
		
	}
	/// <summary>
	/// Scene 5 loads seven seconds after this starts. Any name typed before then has already been
	/// saved by OnGUI.
	/// </summary>
	private IEnumerator LoadNext()
	{
		yield return new WaitForSeconds(7f);
		Application.LoadLevel(5);
	}
}
