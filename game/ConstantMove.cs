using UnityEngine;
[System.Serializable]
public class ConstantMove : MonoBehaviour
{
    public Vector3 moveVector;

    //Use this for initialization
    public virtual void Start()
    {
    }

    //Update is called once per frame
    public virtual void Update()
    {
        // Moves by moveVector units per second, independent of frame rate.
        transform.position = transform.position + (moveVector * Time.deltaTime);
    }
}
