/*
 * Draws two boxes at fixed pixel positions on each GUI pass: an empty styled panel and a distance
 * label.
 */
using UnityEngine;
[System.Serializable]
public class GUIStuff : MonoBehaviour
{
    public Texture[] EnergyBg;
    public GUIStyle style;
    public GUIStyle style2;
    
    public virtual void OnGUI()
    {
        GUI.Box (new Rect(20f, 15f, 300f, 100f), "", style);
        GUI.Box (new Rect(1120f, 55, 0, 0), "Distance Travelled: ", style2);
    }
}
