/*
 * Draws the point.png icon at this object's position in the Scene view.
 */
using UnityEngine;

[System.Serializable]
public class PointGizmo : MonoBehaviour 
{
    //отображение иконок в редакторе
    void OnDrawGizmos()
    {
        Gizmos.DrawIcon(transform.position, "point.png", true);
        
    }
}
