using UnityEngine;

/// <summary>
/// Spawns the module-count object at this object's position and renames it so other scripts can
/// find it by the name "Moduls".
/// </summary>
[System.Serializable]
public class MainLogic : MonoBehaviour
{
    public Transform camera1;
    public Transform moduls;
    public Transform go;
	
	// Use this for initialization
	public virtual void Start () {
Instantiate(moduls, gameObject.transform.position, Quaternion.identity).name = "Moduls";
        }
	
	// Update is called once per frame
	public virtual void Update () {
        }
        }
