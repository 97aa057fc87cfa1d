/*
 * Exposes one public integer, Ord; Start and Update do nothing.
 */
using UnityEngine;

[System.Serializable]
public class GetVar : MonoBehaviour {

	public int Ord;

	public virtual void  Start (){
	
	}
	
	public virtual void  Update (){
	
	}
}
