/*
 * Marks the grid cell under this collector as used, accepts objects passed to Collect, and shows
 * an error marker for a wrong object or for touching an object or block; Update hides the marker
 * once the shared Var.collision flag is false.
 */
using UnityEngine;

[System.Serializable]
public class Collector : MonoBehaviour
{
    /// <summary>
    /// Layer masks for OverlapPoint: bit 8 picks the grid layer and bit 9 the object layer.
    /// </summary>
    private int grid = 1 << 8;
    private int obj = 1 << 9;
    public Transform Error;
    public Transform collectFxPref;
    public Collider2D gridCell;
    public Collider2D cell;
    public bool errCheck;

    //set tag
    public void Start()
    {
        gridCell = Physics2D.OverlapPoint(this.gameObject.transform.position, grid);
        gridCell.tag = "UsedCell";
    }

    public void Update()
    {
        //errCheck to hide error
        if (!Var.collision && errCheck)
        {
            errCheck = false;
            ErrorOff();
        }
    }

    //ON/OFF Error
    public void ErrorOn()
    {
        Error.gameObject.SetActive(true);
        errCheck = true;
    }

    public void ErrorOff()
    {
        Error.gameObject.SetActive(false);
    }

    //collect
    public void Collect(string name)
    {
        cell = Physics2D.OverlapPoint(this.gameObject.transform.position, obj); //get obj

        // Only a Unit_W arriving at Collector_W is collected; every other pairing raises the
        // error.
        if (this.gameObject.name == "Collector_W" && name == "Unit_W")
        {
            Instantiate(collectFxPref, this.gameObject.transform.position, Quaternion.identity);//fx
            Destroy(cell.gameObject); //destroy node
            GameObject.Find("AllMenu").GetComponent<AllMenu>().Indicator.SendMessage("IndicatorSet");
            GameObject.Find("Audio").SendMessage("NodeCollectPlay");
        }
        else
        { //error
            ErrorOn();
        }
    }

    //collision with other obj
    public void OnTriggerEnter2D(Collider2D coll)
    {
        if (coll.tag == "Obj" || coll.tag == "Block")
        {
            print("Collision!!!");
            Var.collision = true; //collision
            ErrorOn(); //error
        }
    }
}
