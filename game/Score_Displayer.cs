/*
 * Shows the high-score names in a UI Text on the same object and does the new-score insertion and
 * name entry itself. Awake runs before Start, so the rows are loaded and the current game's score
 * is inserted before CheckScorePosition first builds the text. From then on CheckScorePosition
 * keeps the new row's name in step with the keyboard and rebuilds the list.
 */
using UnityEngine;
using UnityEngine.UI;
using Facebook;


public class Score_Displayer : MonoBehaviour
{

	public int newHighScorePosition;
	
	private TouchScreenKeyboard keyboard;
	private bool bCanEnterName;
	/// <summary>
	/// SyncSavedData loads these rows, and numberOfHighScores rows are indexed, so that count must
	/// not exceed this length.
	/// </summary>
	public Highscore[] playerScore = new Highscore[10];
	
	public int numberOfHighScores = 10;
	public string newName = "-Type your name here-";
	private Text text;
	
	// Use this for initialization
	void Start ()
	{
		// CheckScorePosition writes to this component, so a Text must be on the same object.
		text = GetComponent<Text> ();
		
		CheckScorePosition();
	}
	
	// Runs every frame, so the name follows what is typed while the keyboard is open.
	void Update ()
	{
		CheckScorePosition();
	}
	
	void Awake()
	{
		bCanEnterName = false;
		SyncSavedData();
		AddNewHighScore();
	}
	
	private void SetInit()
	{
	}
	
	
	/// <summary>
	/// Loads each row with empty-string and zero defaults and writes them back, so every row's keys
	/// exist before AddNewHighScore reads them.
	/// </summary>
	private void SyncSavedData()
	{
		for(int i = 0; i < numberOfHighScores; i++)
		{
			playerScore[i].name = PlayerPrefs.GetString("rrHighScore" + i + "name" , "");
			PlayerPrefs.SetString("rrHighScore" + i + "name", playerScore[i].name);
			
			playerScore[i].score = PlayerPrefs.GetInt("rrHighScore" + i + "score", 0);
			PlayerPrefs.SetInt("rrHighScore" + i + "score", playerScore[i].score);
			
			playerScore[i].gameID = PlayerPrefs.GetInt("rrHighScore" + i + "gameid", 0);
			PlayerPrefs.SetInt("rrHighScore"+ i + "gameid", playerScore[i].gameID);
		}
		PlayerPrefs.Save();
	}
	
	/// <summary>
	/// The first row with a lower score becomes the insertion point and the rows below it shift
	/// down one. A game ID already present above that point cancels the insertion. A score no
	/// higher than any row leaves newHighScorePosition at numberOfHighScores + 1.
	/// </summary>
	private void AddNewHighScore()
	{
		newHighScorePosition = numberOfHighScores + 1;
		
		int tempScore = PlayerPrefs.GetInt("rrHsCurrentScore");
		int tempGameID = PlayerPrefs.GetInt("rrHsCurrentGameID");
		
		for(int i = 0; i < numberOfHighScores; i++)
		{
			if(tempGameID == playerScore[i].gameID)
			{
				return;
			}
			if(tempScore > playerScore[i].score)
			{
				newHighScorePosition = i;
				break;
			}
		}
		if(newHighScorePosition < numberOfHighScores)
		{
			for (int i = numberOfHighScores - 1; i >= newHighScorePosition; i--)
			{
				if(i == newHighScorePosition)
				{
					PlayerPrefs.SetString("rrHighScore" + i + "name", playerScore[i].name);
					playerScore[i].name = playerScore[i].name;
					PlayerPrefs.SetInt("rrHighScore" + i + "score", tempScore);
					playerScore[i].score = tempScore;
					PlayerPrefs.SetInt("rrHighScore" + i + "gameid", tempGameID);
					playerScore[i].gameID = tempGameID;
				}
				else
				{
					PlayerPrefs.SetString("rrHighScore" + i + "name", playerScore[i - 1].name);
					playerScore[i].name = playerScore[i-1].name;
					PlayerPrefs.SetInt("rrHighScore" + i + "score", playerScore[i-1].score);
					playerScore[i].score = playerScore[i-1].score;
					PlayerPrefs.SetInt("rrHighScore" + i + "gameid", playerScore[i-1].gameID);
					playerScore[i].gameID = playerScore[i-1].gameID;
				}
			}
		}
		PlayerPrefs.Save();
	}
	
	/// <summary>
	/// Runs from Start and every frame, so the name saved here is whatever text the keyboard holds
	/// at the time.
	/// </summary>
	public void CheckScorePosition()
	{
		// This is true only when AddNewHighScore placed a score. Otherwise no keyboard opens and
		// the list is only displayed.
		if(newHighScorePosition < numberOfHighScores)
		{
			if(!bCanEnterName)
			{
				keyboard = TouchScreenKeyboard.Open(newName, TouchScreenKeyboardType.Default);
				bCanEnterName = true;
			}
			if(keyboard != null)
			{
				newName = keyboard.text;
				
				// The key uses the row index, e.g. rrHighScore2name for position 2. It is saved on
				// each call, so the last text typed is the one stored.
				PlayerPrefs.SetString("rrHighScore" + newHighScorePosition + "name", newName);
				playerScore[newHighScorePosition].name = newName;
				PlayerPrefs.Save();
			}
		}
		
		// The text is rebuilt from scratch as one name per line in row order, and scores are not
		// shown.
		text.text = "";
		for(int i = 0; i < numberOfHighScores; i++)
		{
			if(i == newHighScorePosition)
			{
				GUI.color = new Color(1,0.35f,0,1); 
			}
			else
			{
				GUI.color = Color.white;
			}
			// Rich text marks the new row in the same orange.
			text.text = text.text + (i == newHighScorePosition ? "<color=#ff5900ff>" + playerScore[i].name + "</color>" : playerScore[i].name) + "\n";
			
		}
	}
}
