/*
 * Runs a hint sequence for the level named by this object. HintStart spends a stored hint point,
 * Update plays a short burst of search effects, and GetHint then reveals one random object tagged
 * Hint. Revealed names are stored in PlayerPrefs under "Hint" plus this object's name, as a
 * space-separated list. SetupHint reads that list at Start and after each new hint, re-tags each
 * listed object HintActive and enables its renderers. The end of the sequence, or HintStart when
 * no Hint objects remain, re-enables the camera's Drop, Drag and ClickOptions components.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Hint : MonoBehaviour {

	public GameObject[] Objects;
	public string levelName;
	public string activeHints;
	public string[] strArr;
	public object pref;
	public bool hintStart;
	public float timer;
	public int c;
	
	public virtual IEnumerator Start (){
	
		pref = Resources.Load("HintFx");
		timer = 0f;
		SetupHint();
		yield return null;
	}
	
	public virtual void  Update (){
		if(hintStart){
			timer += Time.deltaTime;
			// A step runs every 0.2 s. Steps with c from 0 to 8 spawn effects, nine in all, at
			// random integer positions with x 15..21 and y 3..11, because the int Range excludes
			// its maximum.
			if(timer > 0.2f){
				var x1 = Random.Range(15,22);
				var y1 = Random.Range(3,12);
				if(c < 9){Instantiate((Object) pref, new Vector2(x1, y1), Quaternion.identity); GameObject.Find("Audio").SendMessage("SearchPlay");}
				timer = 0f;
				c++;
			}
			// Reached on the tenth step, about 2 s in, since the step at c 9 spawns nothing but
			// still increments c.
			if(c == 10){ 
				hintStart = false;
				timer = 0f;
				c=0;
				GetHint();
				GameObject.Find("Main Camera").GetComponent<Drop>().enabled = true;
				GameObject.Find("Main Camera").GetComponent<Drag>().enabled = true;
				GameObject.Find("Main Camera").GetComponent<ClickOptions>().enabled = true;
				GameObject.Find("Audio").SendMessage("HintPlay");
			}
		}
	}
	
	public virtual void  HintStart (){
		var findHints = GameObject.FindGameObjectsWithTag("Hint");
		if(findHints.Length != 0){
			// Deducts one point. GetInt yields 0 for a missing key, so with no key the stored
			// value becomes -1.
			var Hpoints = PlayerPrefs.GetInt("HintPoints");
			Hpoints = Hpoints-1;
			PlayerPrefs.SetInt("HintPoints", Hpoints);
			PlayerPrefs.Save();
		
			hintStart = true;
			timer = 0f;
			c=0;
		}else{
			GameObject.Find("Main Camera").GetComponent<Drop>().enabled = true;
			GameObject.Find("Main Camera").GetComponent<Drag>().enabled = true;
			GameObject.Find("Main Camera").GetComponent<ClickOptions>().enabled = true;
		}
	}
	
	public virtual void  SetupHint (){
		if(PlayerPrefs.HasKey( "Hint" + gameObject.name)){
			activeHints = PlayerPrefs.GetString("Hint" + gameObject.name);
			// Splits on the space character. Each token must name an existing object, since the
			// Find result is used without a check.
			strArr = activeHints.Split(" "[0]);
			foreach(var s in strArr){
				var findHints = GameObject.Find(s);
				findHints.tag = "HintActive";
				var arr = findHints.GetComponentsInChildren(typeof(Transform));	
				foreach(Transform mod in arr) {
					// Children with a Renderer have their SpriteRenderer enabled and any
					// LineRenderer enabled, which makes the hint visible.
					if(mod.GetComponent("Renderer")){mod.GetComponent<SpriteRenderer>().enabled = true;}
					if(mod.GetComponent("LineRenderer")){mod.GetComponent<LineRenderer>().enabled = true;}
				}
			}
		}
	}
	
	public virtual void  GetHint (){
		string findInfo = null;
		string newHint = null;
		var findHints = GameObject.FindGameObjectsWithTag("Hint");
		var r1 = Random.Range(0, findHints.Length);
		if(findHints.Length != 0){
		
			if(PlayerPrefs.HasKey( "Hint" + gameObject.name)){
				findInfo = PlayerPrefs.GetString("Hint" + gameObject.name);
				newHint = findHints[r1].name;
				// Appends with a space separator, matching the Split in SetupHint. SetupHint then
				// re-tags the picked object HintActive, so later picks skip it.
				PlayerPrefs.SetString("Hint" + gameObject.name, ""+findInfo + " " + newHint);
				var pos = GameObject.Find(newHint).transform.position;	
				Instantiate((Object) pref, new Vector2(pos.x, pos.y), Quaternion.identity);
			}else{
				newHint = findHints[r1].name;
				PlayerPrefs.SetString("Hint" + gameObject.name, ""+newHint);
				var pos1 = GameObject.Find(newHint).transform.position;	
				Instantiate((Object) pref, new Vector2(pos1.x, pos1.y), Quaternion.identity);
			}
		SetupHint();
		}
		PlayerPrefs.Save();
	}
}
