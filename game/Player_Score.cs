/*
 * Counts score from Energy pickups, shows it scaled to a 1920 by 1080 layout and moves to another
 * scene once SetGameOver(true) is called. Start bumps a stored game counter and begins it at 1
 * when none exists.
 */
using UnityEngine;
using System.Collections;
[System.Serializable]
public class Player_Score : MonoBehaviour
{
    public GUIStyle scoreSkin;
	public Texture scoreBg;
	public ParticleSystem chunkParticles;
    int scoreToAdd = 5;
    int crntScore;
    int crntBonus;
	float resetTime = 5f;
	bool bIsGameOver;
	float horizRatio = 1920;
	float vertRatio = 1080;
	
	public virtual void Start()
	{
		int crntGame;
		if(PlayerPrefs.HasKey("rrHsCurrentGameID")) 
		{
			crntGame = PlayerPrefs.GetInt("rrHsCurrentGameID");
			PlayerPrefs.SetInt("rrHsCurrentGameID", ++crntGame);
		}
		else
		{
			PlayerPrefs.SetInt("rrHsCurrentGameID", 1);
		}
	}

	public virtual void Update () 
	{
		if(bIsGameOver) 
        {
            PlayerPrefs.SetInt("rrHsCurrentScore", crntScore);
			StartCoroutine(LoadNext());
		}
	}

	public virtual void OnTriggerEnter (Collider other) 
	{
		if(other.GetComponent<Collider>().tag == "Energy" && bIsGameOver == false)
		{ 
			AddScore();
			chunkParticles.Emit(3);
		}
	}

	void AddScore()
	{
		crntScore += scoreToAdd;
		// Difficulty follows score in steps of 1000; at 5 points per pickup, that is one step
		// every 200 pickups.
		PlayerPrefs.SetInt("rrDifficultyIncrease", (crntScore/1000));
			MonoBehaviour.print(PlayerPrefs.GetInt("rrDifficultyIncrease"));
    }
    
    IEnumerator LoadNext()
    {
        // Deleting the key resets difficulty before the scene change, and the score has already
        // been saved in Update.
        PlayerPrefs.DeleteKey("rrDifficultyIncrease");
        yield return new WaitForSeconds(2);
        Application.LoadLevel(4);
	}

	public virtual void SetGameOver(bool gameOver)
	{
	    bIsGameOver = gameOver;
	}

	public virtual void OnGUI()
	{
		// Layout coordinates assume 1920x1080 and are scaled to the screen, so a 960x540 screen
		// halves everything.
		float wRatio = Screen.width / horizRatio;
		float hRatio = Screen.height / vertRatio;
		GUI.matrix = Matrix4x4.TRS(new Vector3(0f,0f,0), Quaternion.identity, new Vector3(wRatio, hRatio, 1));

		GUI.Box(new Rect(20f, 10f, 512, 512), scoreBg, scoreSkin);
		GUI.Box(new Rect(40f, 110f, 256, 64), crntScore.ToString(), scoreSkin);
	}
}
