using UnityEngine;
using System.Collections;


/// <summary>
/// Displays the scores that are locally saved. And lets the player enter there name for the high score that they did get
/// </summary>
public class Display_Scores : MonoBehaviour
{
    private const string facebookAppId = "YOUR_FACEBOOK_APP_ID";
    private const string facebookUrl = @"http://www.facebook.com/dialog/feed";

    //Hold the score data
    public Highscore[] pcScore = new Highscore[10];
    public int numberHighScores = 10;
    public int newHighScorePosition;

    //GUI stuff
    public GUISkin scoreSkin;
    public Texture[] guiElements;
    private float horizRatio = 1920;
    private float vertRatio = 1080;


    //New Highscore Stuff
    public string newName = @"-Type your name-";

    //IOS Keybaord
    private TouchScreenKeyboard keyboard;
    private bool bCanEnterName;

    private void Start()
    {

        bCanEnterName = false;
        // Load the stored table before inserting, or the insert would compare against inspector
        // defaults.
        SyncPlayerPrefs();
        AddNewHighScore();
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
                // Opens with newName as the initial text, which becomes the name if the player
                // does not edit it.
                keyboard = TouchScreenKeyboard.Open(newName);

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

            Application.LoadLevel(1);

        }



        //Facebook Button
        if (GUI.Button(new Rect(horizRatio * 0.55f + 650, vertRatio * 0.5f + 205, 200f, 200f), guiElements[3]))
        {
            int tempScore = PlayerPrefs.GetInt("rrHsCurrentScore");


            // Opens the feed dialog in a browser instead of going through the SDK.
            ShareToFacebook("Checkout my new high score",
                            "I just got a new High Score of " + tempScore.ToString() + " Can you beat it?",
              "http://www.studio.example/images/rrFbLogo.png",
               "http://www.facebook.com");
        }



        //Exit Button
        if (GUI.Button(new Rect(horizRatio * 0.55f + 445, vertRatio * 0.5f + 285, 200f, 200f), guiElements[4]))
        {

            StartCoroutine("ExitGame");
        }


    }



    private void ShareToFacebook(string nameParameter, string captionParameter, string pictureParameter, string redirectParameter)
    {
        Application.OpenURL(facebookUrl +
                            "?app_id=" + facebookAppId +
                            "&name=" + WWW.EscapeURL(nameParameter)+
                            "&caption=" + WWW.EscapeURL(captionParameter) +
                            "&picture=" + WWW.EscapeURL(pictureParameter) +
                             "&redirect_uri=" + WWW.EscapeURL(redirectParameter));






    }

    private IEnumerator ExitGame()
    {
        // Saves first so the data is on disk even if quitting cuts the wait short.
        PlayerPrefs.Save();

        yield return new WaitForSeconds(1.5f);
        Application.Quit();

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


        PlayerPrefs.Save();
    }//!func AddNewHighScore


    /*************
     *  Checks all the table highscores and syncs with playerprefs
     */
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
                pcScore[i].gameID = PlayerPrefs.GetInt("rrHighScore" + i + "gameid", pcScore[i].gameID);
            }
            else
            {
                PlayerPrefs.SetInt("rrHighScore" + i + "gameid", pcScore[i].gameID);
            }

        }//!for


        PlayerPrefs.Save();
    }//!func SyncPlayerPrefs
}//!class Display_Scores
