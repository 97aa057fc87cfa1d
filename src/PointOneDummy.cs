/*
 * Each LateUpdate, pins the object to a stored position and z rotation and draws a two-point line
 * between PointerStart and PointerFinish. Set and SetRot change what the next LateUpdate applies.
 */
using UnityEngine;

[System.Serializable]
public class PointOneDummy : MonoBehaviour
{
    LineRenderer lineRenderer;

    public Transform PointerStart;
    public Transform PointerFinish;
    public Vector2 pos2;

    public int rot;

	// Use this for initialization
	public virtual void Start()
    {
        lineRenderer = GetComponent<LineRenderer>();
        lineRenderer.sortingLayerID = 1;
        lineRenderer.sortingOrder = 1;
        // Seeding pos2 here keeps LateUpdate from snapping the object to the origin before Set is
        // called. Storing it as a Vector2 drops z, so the object sits at z 0 from then on.
        pos2 = gameObject.transform.position;
	}

    public virtual void LateUpdate()
    {
        transform.rotation = Quaternion.Euler(0f, 0f, rot);
        gameObject.transform.position = pos2;
        lineRenderer.SetPosition(0, PointerStart.transform.position);
        lineRenderer.SetPosition(1, PointerFinish.transform.position);
    }

	// Update is called once per frame
	public virtual void Update()
    {
	}

    public virtual void Set(Vector2 pos)
    {
        pos2 = pos;
    }

    public virtual void SetRot(int r)
    {
        rot = r;
    }

    public virtual void Main()
    {
    }
}
