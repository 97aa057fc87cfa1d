/*
 * Fills the sibling Moduls component with random module counts on Start, then sends SetModulsCount
 * to "Main Camera". The Moduls component must be on the same GameObject, or GetComponent returns
 * null and the assignments throw.
 */
using UnityEngine;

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
        // The integer overload of Random.Range excludes its maximum, so Range(2, 5) yields 2, 3 or
        // 4.
        gameObject.GetComponent<Moduls>().PushPullCount = Random.Range(2, 5);
        gameObject.GetComponent<Moduls>().PushPullCount = Random.Range(2, 5);
        gameObject.GetComponent<Moduls>().RotatorCount = Random.Range(2, 5);
        gameObject.GetComponent<Moduls>().MoverCount = Random.Range(2, 5);
        gameObject.GetComponent<Moduls>().SpinerCount = Random.Range(2, 5);
        gameObject.GetComponent<Moduls>().RPCount = Random.Range(2, 5);
        gameObject.GetComponent<Moduls>().SwitcherCount = Random.Range(2, 5);
        // Range(1, 3) yields only 1 or 2.
        gameObject.GetComponent<Moduls>().SwapperCount = Random.Range(1, 3);
        GameObject.Find("Main Camera").SendMessage("SetModulsCount");
    }
        }
