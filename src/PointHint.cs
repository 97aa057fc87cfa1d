using UnityEngine;

[System.Serializable]
public class PointHint : MonoBehaviour 
{
    //отображение линии
    //рендер линии
    private LineRenderer lineRenderer;
    //начальная и конечная точки луча
    public Transform PointerStart;
    public Transform PointerFinish;

    public Vector2 pos2;
    public int rot;
 
    void Start () 
    {
        lineRenderer = GetComponent<LineRenderer>();
        pos2 = this.gameObject.transform.position;
        // The line ends are set once here, so the line does not follow later pointer movement.
        lineRenderer.SetPosition(0, PointerStart.transform.position);
        lineRenderer.SetPosition(1, PointerFinish.transform.position);
        // A negative order draws the hint line behind sprites on the same sorting layer.
        lineRenderer.sortingOrder = -10;
    }
    // Update is called once per frame
    void Update () {
    }
}
