/*
 * Ends the second red animation when given 1: it restores Node's collider, shows Red and hides
 * this object. Any other value does nothing.
 */
using UnityEngine;

[System.Serializable]
public class Red2Anim : MonoBehaviour
{
    public Transform Red;
    public Transform Node;

	// Use this for initialization
	public virtual void Start()
    {
	}

    public virtual void RedAnimFinish(int f)
    {
        switch (f)
        {
            case 1:

                // Node's collider is switched back on here, before Red is shown.
                this.Node.gameObject.GetComponent<Collider2D>().enabled = true;
                Red.gameObject.SetActive(true);
                gameObject.SetActive(false);
            
            break;
        }    
    }

    public virtual void Main()
    {
    }
}
