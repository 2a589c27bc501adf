using UnityEngine;
[System.Serializable]
public class CoxaCore : MonoBehaviour
{
    //Use this for initialization
    public virtual void Start()
    {
    }

    //Update is called once per frame
    public virtual void Update()
    {
    }

    /// <summary>
    /// Destroys the parent object, so this must sit on a child.
    /// </summary>
    public virtual void DestroyParent()
    {
        Object.Destroy(transform.parent.gameObject);
    }
}
