/*
 * Drives an Animator through its init states. Awake caches the animator, Start switches from
 * initIdle to initStart, and initBarFinish(1) switches to initFinish and sends Error to
 * TextWriter; any other argument does nothing.
 */
using UnityEngine;

public class initBar : MonoBehaviour {
	public Transform TextWriter;
	public Animator animator;
	
	public initBar () {
		
	}
	public void Main(){
				
	}
	
	public void initBarFinish (int init) {
		if (init == 1) 
		{
			animator.SetBool("initStart", false);
			animator.SetBool("initFinish",true);
			TextWriter.SendMessage("Error");
		}
	}
	
    void Awake () 
	{
		animator = GetComponent<Animator>();
	}
	
	void Start () {
		animator.SetBool("initIdle", false);
		animator.SetBool("initStart",true);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
