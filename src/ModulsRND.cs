using UnityEngine;

/// <summary>
/// Overwrites the Moduls counts on this object with random values before notifying the camera.
/// </summary>
[System.Serializable]
public class ModulsRND : MonoBehaviour
{
    public int PushPullCount2;
    public int RotatorCount2;
    public int MoverCount2;
    public int SpinerCount2;
    public int RPCount2;
    public int SwitcherCount2;
    public int SwapperCount2;
    public int RND;

    // Use this for initialization
    public virtual void Start()
    {
        ((Moduls)gameObject.GetComponent(typeof(Moduls))).PushPullCount = Random.Range(2, 5);
        ((Moduls)gameObject.GetComponent(typeof(Moduls))).PushPullCount = Random.Range(2, 5);
        ((Moduls)gameObject.GetComponent(typeof(Moduls))).RotatorCount = Random.Range(2, 5);
        ((Moduls)gameObject.GetComponent(typeof(Moduls))).MoverCount = Random.Range(2, 5);
        ((Moduls)gameObject.GetComponent(typeof(Moduls))).SpinerCount = Random.Range(2, 5);
        ((Moduls)gameObject.GetComponent(typeof(Moduls))).RPCount = Random.Range(2, 5);
        ((Moduls)gameObject.GetComponent(typeof(Moduls))).SwitcherCount = Random.Range(2, 5);
        ((Moduls)gameObject.GetComponent(typeof(Moduls))).SwapperCount = Random.Range(1, 3);
        // The counts are written before this message is sent so that the camera reads the
        // randomised values.
        GameObject.Find("Main Camera").SendMessage("SetModulsCount");
    }
        }
