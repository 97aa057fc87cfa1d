using UnityEngine;

/// <summary>
/// Turns this object to a Z angle of 270 over one second, carrying the target along as a child
/// until it finishes.
/// </summary>
[System.Serializable]
public class Rotate : MonoBehaviour
{
    public float angle;
    public Transform target;
    public float time;

	// Use this for initialization
	public virtual void Start()
    {
		angle = transform.rotation.eulerAngles.z;                       // Записываем угол поворота при старте.
        target.parent = gameObject.transform;

    }

	// Update is called once per frame
	public virtual void Update()
    {
        // time stops accumulating at 1, and the Clamp01 below removes any overshoot.
        if (time < 1)
        {
            time += Time.deltaTime;
        }
        
        if (time >= 1)
        {
            // Runs every frame once the turn is done; it detaches the target so it keeps its final
            // position.
            target.parent = null;
        }
        
        time = Mathf.Clamp01(time);

        // LerpAngle takes the shortest way around, so a start angle of 0 turns through -90 rather
        // than +270.
        float newAngle = Mathf.LerpAngle(angle, 270, time);               //Плавный поворот спрайта.

        transform.eulerAngles = new Vector3(0f, 0f, newAngle);
	}

    public virtual void Main()
    {
    }
}
