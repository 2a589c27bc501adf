using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Displays the scores that are locally saved. And lets the player enter there name for the high score that they did get
/// </summary>
public class Display_Score : MonoBehaviour
{

    //Setting up facebook Call backs
    private bool hasBeenInit = false;

    public string newName;//string that holds thw new name  

    //Hold the score data
    public Highscore[] pcScore = new Highscore[10];
    public int numberHighScores = 10;
    public int newHighScorePosition;

    //GUI stuff
    public GUISkin scoreSkin;
    public Texture[] guiElements;
    private float horizRatio = 1920;
    private float vertRatio = 1080;
    private string promptName = @"Type your name here-";

    //IOS Keybaord
    private TouchScreenKeyboard keyboard;
    private bool bCanEnterName;




    #region Facebook Callback
    private void SetInit()
    {
        // Keeps the component enabled once the SDK reports it is ready.
        enabled = true; // "enabled" is a property inherited from MonoBehaviour

        // The share button checks this flag; presses before init finishes do nothing.
        hasBeenInit = true;
    }

    #endregion

    private void Awake()
    {
        bCanEnterName = false;
        // Load the stored table before inserting, or the insert would compare against inspector
        // defaults.
        SyncPlayerPrefs();

        AddNewHighScore();
    }

    void Start()
    {
        // SetInit runs later, when the SDK finishes initializing.
        FB.Init(SetInit);
    }


    void OnGUI()
    {

        //calc ratio for resolution changes
        float horizRatioCorrection = Screen.width / horizRatio;
        float vertRatioCorrection = Screen.height / vertRatio;

        //Scale the GUI to desire resolution so it fits in all resolutions
        GUI.matrix = Matrix4x4.TRS(new Vector3(0, 0, 0), Quaternion.identity, new Vector3(horizRatioCorrection, vertRatioCorrection, 1));

        GUI.skin = scoreSkin;


        /*********
         * Name Stuff
         * ****/

        if (newHighScorePosition < numberHighScores)
        {
            //IOS open the keyboard so user can input name
            if (!bCanEnterName)
            {
                keyboard = TouchScreenKeyboard.Open(promptName);

                bCanEnterName = true;
            }

            /****
             * Apple specific...
             * 
             * Check to see if the keyboard exists within the scene
             * **/
            if (keyboard != null)
            {
                newName = keyboard.text;
            }



            /*******************
            * Is a new HS was made
            * Save off Players name
        * Then Save it off to Playerprefs
        * **************/

            PlayerPrefs.SetString("rrHighScore" + newHighScorePosition + "name", newName);

            pcScore[newHighScorePosition].name = newName;

            PlayerPrefs.Save();

        }



        //BG Box
        GUI.Box(new Rect((horizRatio * 0.5f) - 325, (vertRatio * 0.5f) - 400, 650, 800), guiElements[0], GUI.skin.GetStyle("ScoreBgBox"));

        //Title
        GUI.Box(new Rect((horizRatio * 0.5f) - 325, (vertRatio * 0.5f) - 390, 512, 128), guiElements[1]);


        //display score entires
        for (int i = 0; i < numberHighScores; i++)
        {

            //Dispaly HighScore name in Oranger
            if (i == newHighScorePosition)
            {
                // Orange marks the row just earned; no row matches when newHighScorePosition is
                // past the table.
                GUI.color = new Color(1, 0.35f, 0, 1);
            }
            else
            {
                GUI.color = Color.white;
            }
            //Display name
            GUI.Box(new Rect((horizRatio * 0.32f) + 10, (vertRatio * 0.26f) + (i * 64), 450, 64), pcScore[i].name);
            //Display Score
            GUI.Box(new Rect((horizRatio * 0.32f) + 450, (vertRatio * 0.26f) + (i * 64), 190, 64), pcScore[i].score.ToString());
        }

        /*****
         * BUTTONS
         * ***/
        //Play Button
        if (GUI.Button(new Rect(horizRatio * 0.55f + 395, vertRatio * 0.5f + 80, 200f, 200f), guiElements[2]))
        {

            // Loads scene index 1 from the build settings.
            Application.LoadLevel(1);

        }



        //Facebook Button
        if (GUI.Button(new Rect(horizRatio * 0.55f + 650, vertRatio * 0.5f + 205, 200f, 200f), guiElements[3]))
        {

            if (FB.IsLoggedIn && hasBeenInit)
            {

                StartCoroutine("ShareScore");

            }
            else if (!FB.IsLoggedIn && hasBeenInit)
            {
                // Login returns before the user finishes, so ShareScore waits before posting.
                FB.Login("", null);
                StartCoroutine("ShareScore");

            }




        }



        //Exit Button
        if (GUI.Button(new Rect(horizRatio * 0.55f + 445, vertRatio * 0.5f + 285, 200f, 200f), guiElements[4]))
        {


            // Logs out before quitting so the next launch starts signed out.
            if (FB.IsLoggedIn)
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

        // The delay lets the logout call start before the app closes.
        yield return new WaitForSeconds(1.5f);
        PlayerPrefs.Save();
        Application.Quit();


    }

    private IEnumerator ShareScore()
    {

        yield return new WaitForSeconds(1.5f);

        // Reads the score of the last run, not the table entry.
        int tempScore = PlayerPrefs.GetInt("rrHsCurrentScore");
        string message = "I just got a new High Score of " + tempScore.ToString() + " Can you beat it?";

        FB.Feed(
           link: "http://apps.facebook.com/RiftRunner/?share",
           linkName: "Checkout my new High Score",
           linkDescription: message,
           picture: "http://www.studio.example/images/rrFbLogo.png"


       );



    }

    /// <summary>
    /// Checks if the players current score will enter the top highscores
    /// if so it add it to that spot in the list and shifts all the remaining 
    /// values down one slot
    /// </summary>
    private void AddNewHighScore()
    {
        // Starts past the last slot so that "no new high score" is any value >= numberHighScores;
        // OnGUI uses the same test.
        newHighScorePosition = numberHighScores + 1;

        //temp holders, so when we do the reordering of the table we dont lose the value
        int tempScore = PlayerPrefs.GetInt("rrHsCurrentScore");
        int tempGameID = PlayerPrefs.GetInt("rrHsCurrentGameID");

        //Itirate through the numberHighscores
        for (int i = 0; i < numberHighScores; i++)
        {

            //if the current game we just finsihed was alread added exit
            if (tempGameID == pcScore[i].gameID)
            {
                return;
            }

            //if a newScore was too low dont re add it
            if (tempScore > pcScore[i].score)
            {
                //if we want more we will just have to store this up top and return it with a get
                newHighScorePosition = i;
                break;
            }//!if tempScore

        }//!for


        //if has been a new highscore added
        if (newHighScorePosition < numberHighScores)
        {
            //Reorder the list and put in the new highscore

            for (int i = (numberHighScores - 1); i >= newHighScorePosition; i--)
            {
                if (i == newHighScorePosition)
                {
                    // The slot keeps the displaced entry's name until OnGUI writes the typed name
                    // over it.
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
                    pcScore[i].name = pcScore[i - 1].name;

                    PlayerPrefs.SetInt("rrHighScore" + i + "score", pcScore[i - 1].score);
                    pcScore[i].score = pcScore[i - 1].score;

                    PlayerPrefs.SetInt("rrHighScore" + i + "gameid", pcScore[i - 1].gameID);
                    pcScore[i].gameID = pcScore[i - 1].gameID;
                }

            }
        }//!if


        // Flushes both the shifted table and the new entry to disk before the screen is drawn.
        PlayerPrefs.Save();
    }//!func AddNewHighScore


    ///  <summary>
    /// Makes sure that when highscore are saved that anything that is posssitive it
    /// converts over to the local iVar struct
    /// </summary>
    private void SyncPlayerPrefs()
    {
        // Stored keys win; a missing key is seeded from the inspector value so every slot has all
        // three keys afterwards.
        for (int i = 0; i < numberHighScores; i++)
        {
            if (PlayerPrefs.HasKey("rrHighScore" + i + "name"))
            {
                pcScore[i].name = PlayerPrefs.GetString("rrHighScore" + i + "name");
            }
            else
            {
                PlayerPrefs.SetString("rrHighScore" + i + "name", pcScore[i].name);
            }

            if (PlayerPrefs.HasKey("rrHighScore" + i + "score"))
            {
                pcScore[i].score = PlayerPrefs.GetInt("rrHighScore" + i + "score");
            }
            else
            {
                PlayerPrefs.SetInt("rrHighScore" + i + "score", pcScore[i].score);
            }

            if (PlayerPrefs.HasKey("rrHighScore" + i + "gameid"))
            {
                // The default argument is never used here because the key is known to exist.
                pcScore[i].gameID = PlayerPrefs.GetInt("rrHighScore" + i + "gameid", pcScore[i].gameID);
            }
            else
            {
                PlayerPrefs.SetInt("rrHighScore" + i + "gameid", pcScore[i].gameID);
            }

        }//!for


        PlayerPrefs.Save();
    }//!func SyncPlayerPrefs
}//!class Display_Score



/**
 * HIGH SCORES P2
 * This is a seris of classes. the first one is the actual highscore class

 * 
 */
//Normal to use as normal class
//$used the attrib to expose in inspector
[System.Serializable]
public class Highscore
{
    public string name;
    public int score;
    public int gameID;

}
