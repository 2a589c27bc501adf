/*
 * Every 12 seconds raises a counter by one and stores it in PlayerPrefs under
 * rrDifficultyIncrease.
 */
using UnityEngine;
[System.Serializable]
public class Difficulty_Timer : MonoBehaviour
{
	float timer;
    int diffInc;

    public virtual void Update()
    {
        timer += Time.deltaTime;
        if (timer >= 12)
        {
            diffInc++;
            PlayerPrefs.SetInt("rrDifficultyIncrease", diffInc);
            timer = 0;
        }
    }
}
