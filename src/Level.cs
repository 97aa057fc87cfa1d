using UnityEngine;

[System.Serializable]
public class Level : MonoBehaviour {

	public Transform LevGen1;
	public Transform LevGen2;
	public Transform LevGen3;
	public Transform LevGen4;
	
	public int rnd;
	
	public virtual void  Awake (){
        // The int range excludes 4, so rnd is 0..3 and picks one of the four layouts.
        rnd = Random.Range(0, 4);
		if(rnd == 0){LevGen1.gameObject.SetActive(true);}
		if(rnd == 1){LevGen2.gameObject.SetActive(true);}
		if(rnd == 2){LevGen3.gameObject.SetActive(true);}
		if(rnd == 3){LevGen4.gameObject.SetActive(true);}
	}
}
