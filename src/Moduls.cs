/*
 * Holds an integer count for each module type. On Start it sends SetModulsCount to the object
 * named "Main Camera".
 */
using UnityEngine;

[System.Serializable]
public class Moduls : MonoBehaviour
{
    public int PushPullCount;
    public int RotatorCount;
    public int MoverCount;
    public int SpinerCount;
    public int RPCount;
    public int SwitcherCount;
    public int SwapperCount;

    // Use this for initialization
    public virtual void Start()
    {
        GameObject.Find("Main Camera").SendMessage("SetModulsCount");
    }
        }
