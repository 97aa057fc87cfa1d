/*
 * Marks the grid cell under this block as used at startup, and sets the global Var.collision flag
 * when an object, block or unit enters its trigger.
 */
using System;
using UnityEngine;

[System.Serializable]
public class Block : MonoBehaviour
{
    private int grid;
    private int obj;
    public Collider2D gridCell;

    public Block()
    {
        this.grid = 256;
        this.obj = 512;
    }

    public virtual void Start()
    {
        // If no collider on the grid mask lies at this position, gridCell is null and setting its
        // tag throws.
        this.gridCell = Physics2D.OverlapPoint(this.gameObject.transform.position, this.grid);
        this.gridCell.tag = "UsedCell";
    }

    public virtual void Update()
    {
    }

    public virtual void OnTriggerEnter2D(Collider2D coll)
    {
        if (coll.tag == "Obj" || coll.tag == "Block" || coll.tag == "Unit")
        {
            MonoBehaviour.print("Collision!!!");
            Var.collision = true;
        }
    }

    public virtual void Main()
    {
    }
}
