using UnityEngine;

[System.Serializable]
public class PointOne : MonoBehaviour 
{
    //отображение линии
    //рендер линии
    private LineRenderer lineRenderer;
    //начальная и конечная точки луча
    public Transform PointerStart;
    public Transform PointerFinish;

    public Vector2 pos2;
    public int rot;

    public Transform Error;
 
    // Use this for initialization
    void Start () 
    {
        lineRenderer = GetComponent<LineRenderer>();
        // A negative order draws the line behind sprites on the same sorting layer.
        lineRenderer.sortingOrder = -10;
        pos2 = this.gameObject.transform.position;
    }
    void LateUpdate () {
        // Rotation and position are reapplied every frame after other updates, so outside moves of
        // this object do not stick.
        this.transform.rotation = Quaternion.Euler(0, 0, rot);
        this.gameObject.transform.position = pos2;
        //устанавливаем начальную и конечную точки линии
        lineRenderer.SetPosition(0, PointerStart.transform.position);
        lineRenderer.SetPosition(1, PointerFinish.transform.position);
    }
    // Update is called once per frame
    void Update () {
        
    }

    public void Set(Vector2 pos) {
        pos2 = pos;
        
    }

    public void SetRot(int r) {
        rot = r;
        
    }

    public void ErrorOn () {
        Error.gameObject.SetActive(true);
    }

    public void ErrorOff () {
        Error.gameObject.SetActive(false);
    }
}
