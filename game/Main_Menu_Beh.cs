/*
 * Draws the main menu in immediate-mode GUI, scaled from a 1920x1080 layout, and lets the player
 * start the game, quit, or toggle one of three panels: instructions, high scores or credits. The
 * three display flags work as an exclusive set: switching one on clears the other two, and a panel
 * is drawn only when its flag is the only one set. The ten high-score rows are read from
 * PlayerPrefs at start and again after a reset, so the scores panel shows stored values.
 */
using UnityEngine;

public class Main_Menu_Beh : MonoBehaviour
{

	public GUISkin menuSkin;
	/// <summary>
	/// OnGUI indexes this directly, drawing entries 0 to 4 and 6 to 11, so at least twelve textures
	/// must be assigned.
	/// </summary>
	public Texture[] guiTextures;
	public AudioClip buttonPress;
	private bool displayInstructions;
	private bool displayScores;
	/// <summary>
	/// True while the scores panel shows the reset confirmation. The reset icon sets it, and either
	/// Reset or Cancel clears it.
	/// </summary>
	private bool bResetData;
	private bool displayCredits;
	
	/// <summary>
	/// SyncPlayerPrefs fills this, and numberHighScores rows are indexed, so that count must not
	/// exceed the array length.
	/// </summary>
	public Highscore[] pcScore = new Highscore[10];
    /// <summary>
    /// The layout is authored at this reference resolution, and OnGUI scales every rect from it to
    /// the real screen.
    /// </summary>
    float horizRatio = 1920f;
    float vertRatio = 1080f;
	int numberHighScores = 10;
	
	void Start()
	{
		SyncPlayerPrefs();
	}
	
	void OnGUI()
	{
		// These are the scale factors from layout to screen. A 1280x720 screen gives 0.667 on both
		// axes, so a 1500-wide box draws 1000 pixels wide.
		float horizRatioToBe = Screen.width / horizRatio;
		float vertRatioToBe = Screen.height / vertRatio;
		// Setting GUI.matrix makes every later GUI call in this pass use layout coordinates, so it
		// must come before any drawing.
		GUI.matrix = Matrix4x4.TRS(new Vector3(0,0,0), Quaternion.identity, new Vector3(horizRatioToBe, vertRatioToBe, 1));
		GUI.skin = menuSkin;
		
		GUI.Box(new Rect(10, 10, 1500f, 480), guiTextures[4]);
		
		// Each panel needs its own flag set and the other two cleared, so a mixed state draws no
		// panel instead of two overlapping ones.
		if(displayInstructions == true && displayScores == false && displayCredits == false)
		{
			GUI.Box(new Rect(10, vertRatio * 0.44f, 1350, 600),guiTextures[6]);
			GUI.Box(new Rect(200f, vertRatio * 0.64f, 250f, 140), "This icon is a virtual \nJoystick. Move your \nfinger around the \ninside of the icon to \nmove the character.", GUI.skin.GetStyle("InstrucStyle"));
			GUI.Box(new Rect(200f, vertRatio * 0.81f - 10f, 250f, 180), "When this icon \nappears tap \nanywhere on the \nright side of the \nscreen to make the \ncharacter launch off \na platform.", GUI.skin.GetStyle("InstrucStyle")); 
			GUI.Box(new Rect(horizRatio * 0.32f + 15f, vertRatio * 0.63f, 250f, 140), "The yellow stuff that \nspawns around the \nplatforms is algae. \nCollect the algae to \nincrease your score.", GUI.skin.GetStyle("InstrucStyle"));
			GUI.Box(new Rect(horizRatio * 0.32f + 15f, vertRatio * 0.76f, 250f, 220), "By collecting algae \nquickly you will gain \n a multiplier to your \nscore. \nFailing to keep \ncollecting algae \nquickly will result in \nthe multiplier being \nreset.", GUI.skin.GetStyle("InstrucStyle"));
			GUI.Box(new Rect(horizRatio * 0.58f + 15f, vertRatio * 0.60f, 200f, 250), "When bubbles \nstart to appear \non screen move \nto the area \nindicated in red \non any platform \nto avoid being \npushed back \nby the oncoming \nwave.", GUI.skin.GetStyle("InstrucStyle"));
			GUI.Box(new Rect(horizRatio * 0.47f + 15f, vertRatio * 0.93f + 10, 120f, 30), "Wall of Oil", GUI.skin.GetStyle("InstrucStyle"));
			GUI.Box(new Rect(horizRatio * 0.61f + 20f, vertRatio * 0.93f + 10, 120f, 30), "Jellyfish", GUI.skin.GetStyle("InstrucStyle"));
		}
		else if(displayScores == true && displayInstructions == false && displayCredits == false)
		{
			GUI.Box(new Rect(horizRatio * 0.32f, vertRatio * 0.2f, 650, 800), "", GUI.skin.GetStyle("ScoreBgBox"));
			GUI.Box(new Rect(horizRatio * 0.32f + 10f, vertRatio * 0.21f, 512, 128), guiTextures[7]);
			if(bResetData == true)
			{
				GUI.Box(new Rect(horizRatio *0.5f - 256f, vertRatio * 0.21f, 512, 128), guiTextures[10]);
				if(GUI.Button(new Rect(horizRatio * 0.37f + 5f, vertRatio * 0.28f, 128, 40), "Reset", GUI.skin.GetStyle("ResetStyle")))
				{
					// DeleteAll clears every PlayerPrefs key, not only the score rows.
					// SyncPlayerPrefs then reloads the rows as empty names and zeros and writes
					// those defaults back.
					PlayerPrefs.DeleteAll();
					SyncPlayerPrefs();
					bResetData = false;
				}
				if(GUI.Button(new Rect(horizRatio * 0.54f + 15f, vertRatio * 0.28f, 128, 40), "Cancel", GUI.skin.GetStyle("ResetStyle")))
				{
					bResetData = false;
				}
			}
			if(GUI.Button(new Rect(horizRatio * 0.6f + 40f, vertRatio * 0.2f + 10f, 64, 64),guiTextures[9]))
			{
				bResetData = true;
			}
			// Rows are drawn 64 layout units apart, starting at 33% of the height. Row 2, for
			// example, sits at 1080 × 0.33 + 128 = 484.4.
			for(int i = 0; i < numberHighScores; i++)
			{
				GUI.Box(new Rect(horizRatio * 0.32f + 10f, vertRatio * 0.33f + i * 64, 450, 64), pcScore[i].name, GUI.skin.GetStyle("ScoreTextLabel"));
				GUI.Box(new Rect(horizRatio * 0.32f + 450f, vertRatio * 0.33f + i * 64, 190, 64), pcScore[i].score.ToString(), GUI.skin.GetStyle("ScoreTextLabel"));
			}
		}
		else if(displayCredits == true && displayScores == false && displayInstructions == false)
		{
			GUI.Box(new Rect(horizRatio * 0.32f, vertRatio * 0.2f, 650, 800), "", GUI.skin.GetStyle("ScoreBgBox"));
			GUI.Box(new Rect(horizRatio * 0.32f + 10f, vertRatio * 0.21f, 512, 128), guiTextures[11]);
			GUI.Box(new Rect(horizRatio * 0.32f + 20f, vertRatio * 0.34f, 260f, 40), "Alex Morgan:", GUI.skin.GetStyle("CreditsStyle"));
			GUI.Box(new Rect(horizRatio * 0.32f + 300f, vertRatio * 0.34f, 260f, 40), "Audio Engineer", GUI.skin.GetStyle("CreditsStyle"));
			GUI.Box(new Rect(horizRatio * 0.32f + 300f, vertRatio * 0.34f + 40, 260f, 40), "Lead Programmer", GUI.skin.GetStyle("CreditsStyle"));
			GUI.Box(new Rect(horizRatio * 0.32f + 300f, vertRatio * 0.34f + 80, 260f, 40), "Technical Artist", GUI.skin.GetStyle("CreditsStyle"));
			
			GUI.Box(new Rect(horizRatio * 0.32f + 20f, vertRatio * 0.34f + 140f, 260f, 40), "Sam Taylor:", GUI.skin.GetStyle("CreditsStyle"));
			GUI.Box(new Rect(horizRatio * 0.32f + 300f, vertRatio * 0.34f + 140, 260f, 40), "3D Artist", GUI.skin.GetStyle("CreditsStyle"));
			GUI.Box(new Rect(horizRatio * 0.32f + 300f, vertRatio * 0.34f + 180, 260f, 40), "Animator", GUI.skin.GetStyle("CreditsStyle"));
			GUI.Box(new Rect(horizRatio * 0.32f + 300f, vertRatio * 0.34f + 220, 260f, 40), "Lead Designer", GUI.skin.GetStyle("CreditsStyle"));
			GUI.Box(new Rect(horizRatio * 0.32f + 300f, vertRatio * 0.34f + 260, 260f, 40), "Programmer", GUI.skin.GetStyle("CreditsStyle"));
		
		}
		
		
		if(GUI.Button(new Rect(horizRatio * 0.55f + 345f, vertRatio * 0.5f - 70f, 200, 200),  guiTextures[0]))
		{
			GetComponent<AudioSource>().PlayOneShot(buttonPress);
			// Build index 2 is the scene loaded to start play, and the button sound is triggered
			// just before the scene change.
			Application.LoadLevel(2);
		}
		
		if(GUI.Button(new Rect(horizRatio * 0.55f + 600, vertRatio * 0.55f - 10, 200, 200), guiTextures[2]))
		{
			GetComponent<AudioSource>().PlayOneShot(buttonPress);
			// The scores button opens its panel and closes the other two, or closes it if it is
			// already open. The instructions and credits buttons below follow the same toggle
			// pattern.
			if(displayScores == false)
			{
				displayScores = true;
				displayInstructions = false;
				displayCredits = false;
			}
			else
			{
				displayScores = false;
			}
		}
		
		if(GUI.Button(new Rect(horizRatio * 0.55f + 395f, vertRatio * 0.55f + 80, 200, 200), guiTextures[1]))
		{
			GetComponent<AudioSource>().PlayOneShot(buttonPress);
			if(displayInstructions == false)
			{
				displayInstructions = true;
				displayScores = false;
				displayCredits = false;
			}
			else
			{
				displayInstructions = false;
			}
		}
		
		if(GUI.Button(new Rect(horizRatio * 0.55f + 650, vertRatio * 0.55f + 205, 200, 200), guiTextures[8]))
		{
			GetComponent<AudioSource>().PlayOneShot(buttonPress);
			if(displayCredits == false)
			{
				displayCredits = true;
				displayInstructions = false;
				displayScores = false;
				
			}
			else
			{
				displayCredits = false;
			}
		}
		
		if(GUI.Button(new Rect(horizRatio * 0.55f +445, vertRatio * 0.55f + 285, 200, 200), guiTextures[3]))
		{
			GetComponent<AudioSource>().PlayOneShot(buttonPress);
			Application.Quit();
		}
	}
	/// <summary>
	/// Reads each row's name, score and game ID, defaulting to an empty string and zeros, and
	/// writes the values straight back so all three keys for every row exist afterward. Keys are
	/// rrHighScore plus the row index plus a field name, e.g. rrHighScore3score.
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
		// Save flushes the writes so the other score screens reading the same keys see them.
		PlayerPrefs.Save();
	}
}
