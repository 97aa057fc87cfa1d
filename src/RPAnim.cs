using UnityEngine;

[System.Serializable]
public class RPAnim : MonoBehaviour
{
    public Transform Parent;

	// Use this for initialization
	public virtual void Start()
    {
	}

    // Update is called once per frame
    public virtual void Update()
    {
	}

    /// <summary>
    /// Animation event hook: an argument of 2 destroys this effect object, and other values are
    /// ignored.
    /// </summary>
    public virtual void RP(int off)
    {
        switch (off)
        {
            case 2:

            Destroy(gameObject);
            
            break;
        }    
    }

    public virtual void Main()
    {
    }
}
