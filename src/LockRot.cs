/// <summary>
/// Holds this object at a fixed world-space offset from target2 with an unchanging rotation; Awake
/// records the offset once, and LateUpdate reapplies it every frame after Update has moved things.
/// </summary>
[System.Serializable]
public class LockRot : UnityEngine.MonoBehaviour
{
    public UnityEngine.Transform target2;
    public float posX;
    public float posY;
    public float posZ;
    
    public LockRot()
    {
    }
    
    public void Awake()
    {
        // The offset is target minus self, e.g. target at x=5 and self at x=2 gives posX=3.
        posX = target2.position.x - transform.position.x;
        posY = target2.position.y - transform.position.y;
        posZ = target2.position.z - transform.position.z;
    }
    
    public void LateUpdate()
    {
        UnityEngine.Quaternion rotation;
        // Subtracting the offset restores it: with target2 moved to x=7, this object goes to x=4.
        float newX = target2.position.x - posX;
        UnityEngine.Vector3 positionX = transform.position;
        positionX.x = newX;
        transform.position = positionX;
        float newY = target2.position.y - posY;
        UnityEngine.Vector3 positionY = transform.position;
        positionY.y = newY;
        transform.position = positionY;
        float newZ = target2.position.z - posZ;
        UnityEngine.Vector3 positionZ = transform.position;
        positionZ.z = newZ;
        transform.position = positionZ;
        // This is the identity rotation, so target2's rotation is never followed.
        rotation = UnityEngine.Quaternion.LookRotation(UnityEngine.Vector3.forward, UnityEngine.Vector3.up);
        transform.rotation = rotation;
    }
    
    public void Main()
    {
    }
}
