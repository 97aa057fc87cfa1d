/*
 * Draws a cell icon in the editor's scene view. When a 2D collider enters this trigger, it sends
 * that collider's name to MainTutorial's DroppedName handler.
 */
using System;
using UnityEngine;

[System.Serializable]
public class CellGizmo : MonoBehaviour
{
    public Transform MainTutorial;

    public CellGizmo()
    {
    }

    public virtual void Start()
    {
    }

    public virtual void OnDrawGizmos()
    {
        Gizmos.DrawIcon(this.transform.position, "cell.png", true);
    }

    public virtual void OnTriggerEnter2D(Collider2D coll)
    {
        this.MainTutorial.SendMessage("DroppedName", coll.name);
    }

    public virtual void Main()
    {
    }
}
