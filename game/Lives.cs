using UnityEngine;

/// <summary>
/// The player's lives. A hit from an enemy stuns the player while lives remain and kills at none;
/// no hit counts while the player is stunned or dead.
/// </summary>
public class Lives : MonoBehaviour
{
	public int lives = 3;
	private Player_beh playerScript;

	void Awake()
	{
		playerScript = GetComponent<Player_beh>();
	}

	void OnTriggerEnter(Collider other)
	{
		PlayerState state = playerScript.GetState();
		if(other.tag == "Enemy" && state != PlayerState.VULNERABLE && state != PlayerState.DEAD)
		{
			lives--;
			if(lives > 0)
				playerScript.ChangeState(PlayerState.VULNERABLE);
			else
				playerScript.ChangeState(PlayerState.DEAD);
		}
	}

	public bool GetHealthStatus()
	{
		return lives > 0;
	}
}
