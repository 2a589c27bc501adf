/*
 * Pushes the object along +x while active, speeding up over time, and keeps it no more than 21
 * units behind the player. MakeActive and MakeInactive switch movement on and off, and nothing
 * moves until MakeActive is called.
 */
using UnityEngine;
[System.Serializable]
public class BlockingWall : MonoBehaviour
{
    public GameObject player;
    private bool isActive;

    public float baseSpeed = 2f;
    public float maxSpeed = 9f;
    public float speedRampDuration = 180f;

    private float activeTimer = 0f;
    //Use this for initialization
    public virtual void Start()
    {
    }

    //Update is called once per frame
    public virtual void Update()
    {
        if (isActive)
        {
            // The ramp timer counts only active time, so speed reaches maxSpeed after
            // speedRampDuration seconds of activity and then stays there.
            activeTimer += Time.deltaTime;

            // Calculate current speed: linearly interpolate from baseSpeed to maxSpeed.
            float currentSpeed = baseSpeed + Mathf.Clamp01(activeTimer / speedRampDuration) * (maxSpeed - baseSpeed);

            // Move the wall
            Vector3 v = transform.position;
            v.x = v.x + currentSpeed * Time.deltaTime;
            transform.position = v;
            // Catches the wall up if the player has pulled more than 21 units ahead; a player at
            // x=100 puts the wall at 79.
            if (player.transform.position.x - transform.position.x > 21)
            {
                Vector3 v1 = transform.position;
                v1.x = player.transform.position.x - 21;
                transform.position = v1;
            }
        }
    }

    public virtual void MakeActive()
    {
        isActive = true;
    }

    public virtual void MakeInactive()
    {
        isActive = false;
    }
}
