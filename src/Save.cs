/*
 * Pressing S copies the current layout into a new object tagged Level. Each recognised module
 * tagged Obj gets a hint prefab 14 units to its right, with the module's rotation rounded to whole
 * degrees and its renderers hidden, and the module also increments its counter on Moduls1. Blocks,
 * Generator and Collector_W are moved into the level, and Generator and Collector_W get visible
 * hints. The counted stock on Moduls1 is then copied into the level, and Moduls1 gets a fresh
 * component.
 */
using UnityEngine;

[System.Serializable]
public class Save : MonoBehaviour
{
	
	/// <summary>
	/// Hint prefabs, one per module name handled in SaveLevel, each placed 14 units to the right of
	/// the object it mirrors.
	/// </summary>
	public Transform Pusher_Hint;
	public Transform Rotator_Hint;
	public Transform Mover_Hint;
	public Transform Spiner_Hint;
	public Transform RP_Hint;
	public Transform Switcher_Hint;
	public Transform Swapper_Hint;
	public Transform Generator_Hint;
	public Transform Collector_Hint;
	
	public Transform Block_Hint;

	/// <summary>
	/// Only the Green sprites are read here; they replace a hint's prefab sprite when its module is
	/// not red.
	/// </summary>
	public Sprite PusherRed;
	public Sprite PusherGreen;
	public Sprite RotatorRed;
	public Sprite RotatorGreen;
	public Sprite MoverRed;
	public Sprite MoverGreen;
	public Sprite SpinerRed;
	public Sprite SpinerGreen;

	public Component[] allChildren;

	/// <summary>
	/// Names hints Hint1, Hint2 and so on; nothing here resets it, so a second save continues the
	/// numbering.
	/// </summary>
	public int hintCount;
	
	
	// Use this for initialization
	public void Start()

	{
	
	}
	
	// Update is called once per frame
	public void Update()

	{
		if (Input.GetKeyDown("s"))
			SaveLevel();

	}
	
	/// <summary>
	/// The order of steps matters: the stock copy at the end must come after every module has
	/// incremented its counter on Moduls1.
	/// </summary>
	public void SaveLevel()

	{
		
		Vector2 pos = new Vector2();

		GameObject levelObj = new GameObject("Level");
		GameObject[] Moduls = null;
		Transform hint = null;
		float z;
		
		levelObj.tag = "Level";
		
		// Every hint keeps its source's height and is shifted right, so a Generator at (-3, 2)
		// gets its hint at (11, 2).
		pos = GameObject.Find("Generator").transform.position;
		hint = Instantiate(Generator_Hint, new Vector2(pos.x + 14, pos.y), Quaternion.identity);
		hint.name = "Generator_Hint";
		hint.transform.parent = levelObj.transform;

		pos = GameObject.Find("Collector_W").transform.position;
		hint = Instantiate(Collector_Hint, new Vector2(pos.x + 14, pos.y), Quaternion.identity);
		hint.name = "Collector_Hint";
		hint.transform.parent = levelObj.transform;

		
		// Only objects whose name exactly matches one of the seven cases below produce a hint and
		// a count; any other name is ignored.
		Moduls = GameObject.FindGameObjectsWithTag("Obj");	
		
		foreach(GameObject mod in Moduls)

		{
		
		if (mod.name == "PushPull")

		{
			
			pos = new Vector2(mod.transform.position.x + 14, mod.transform.position.y);
			GameObject.Find("Moduls1").GetComponent<Moduls>().PushPullCount++;


			hint = Instantiate(Pusher_Hint, pos, Quaternion.identity);
			
			// Rounding gives the hint a whole-degree angle, so a module at 89.9997 degrees yields
			// a hint at exactly 90.
			z = mod.transform.rotation.eulerAngles.z;
			hint.transform.rotation = Quaternion.Euler (0, 0, 
			                               Mathf.Round(z)); 
			// A red module keeps the prefab's own sprite.
			if (!mod.GetComponent<PushPull>().red)
			hint.GetComponent<SpriteRenderer>().sprite = PusherGreen;
			
			
			// Only the hint's own renderer is hidden here, whereas RP, Switcher and Swapper hints
			// hide every renderer among their children.
			hint.GetComponent<SpriteRenderer>().enabled = false;

			hintCount++;

			hint.name = "Hint" + hintCount;			
			hint.transform.parent = levelObj.transform;
			
		}
			
		if (mod.name == "Rotator")

		{
			
			pos = new Vector2(mod.transform.position.x + 14, mod.transform.position.y);
			GameObject.Find("Moduls1").GetComponent<Moduls>().RotatorCount++;


			hint = Instantiate(Rotator_Hint, pos, Quaternion.identity);
			
			z = mod.transform.rotation.eulerAngles.z;
			hint.transform.rotation = Quaternion.Euler (0, 0, 
			                                            Mathf.Round(z)); 
			if (!mod.GetComponent<Rotator>().red)
				hint.GetComponent<SpriteRenderer>().sprite = RotatorGreen;
			
			
			hint.GetComponent<SpriteRenderer>().enabled = false;
			
			hintCount++;
			
			hint.name = "Hint" + hintCount;		
			hint.transform.parent = levelObj.transform;
			
		}
			
		if (mod.name == "Mover")

		{
			
			pos = new Vector2(mod.transform.position.x + 14, mod.transform.position.y);
			GameObject.Find("Moduls1").GetComponent<Moduls>().MoverCount++;


			hint = Instantiate(Mover_Hint, pos, Quaternion.identity);
			
			z = mod.transform.rotation.eulerAngles.z;
			hint.transform.rotation = Quaternion.Euler (0, 0, 
			                                            Mathf.Round(z)); 
			if (!mod.GetComponent<Mover>().red)
				hint.GetComponent<SpriteRenderer>().sprite = MoverGreen;
			
			
			hint.GetComponent<SpriteRenderer>().enabled = false;
			
			hintCount++;
			
			hint.name = "Hint" + hintCount;		
			hint.transform.parent = levelObj.transform;
			
		}
			
		if (mod.name == "Spiner")

		{
			
			pos = new Vector2(mod.transform.position.x + 14, mod.transform.position.y);
			GameObject.Find("Moduls1").GetComponent<Moduls>().SpinerCount++;


			hint = Instantiate(Spiner_Hint, pos, Quaternion.identity);
			
			z = mod.transform.rotation.eulerAngles.z;
			hint.transform.rotation = Quaternion.Euler (0, 0, 
			                                            Mathf.Round(z)); 
			if (!mod.GetComponent<Spiner>().red)
				hint.GetComponent<SpriteRenderer>().sprite = SpinerGreen;
			

			hint.GetComponent<SpriteRenderer>().enabled = false;
			
			hintCount++;
			
			hint.name = "Hint" + hintCount;		
			hint.transform.parent = levelObj.transform;
			
		}

			
		if (mod.name == "RP")

		{
			
			pos = new Vector3(mod.transform.position.x + 14, mod.transform.position.y, 0);
			GameObject.Find("Moduls1").GetComponent<Moduls>().RPCount++;

			hint = Instantiate(RP_Hint, pos, Quaternion.identity);
			
			z = mod.transform.rotation.eulerAngles.z;
			hint.transform.rotation = Quaternion.Euler (0, 0, 
			                                            Mathf.Round(z)); 

		// GetComponentsInChildren includes the hint itself, so the root is hidden along with its
		// children.
		allChildren = hint.GetComponentsInChildren(typeof(Transform));
		foreach (Transform child in allChildren )

		{
			if (child.GetComponent("Renderer"))

				child.GetComponent<SpriteRenderer>().enabled = false;
			
		}	
			
			hintCount++;
			
			hint.name = "Hint" + hintCount;		
			hint.transform.parent = levelObj.transform;
			
		}
			
		if (mod.name == "Switcher")

		{
			
			pos = new Vector2(mod.transform.position.x + 14, mod.transform.position.y) ;
			GameObject.Find("Moduls1").GetComponent<Moduls>().SwitcherCount++;
			
			hint = Instantiate(Switcher_Hint, pos, Quaternion.identity);
			
			z = mod.transform.rotation.eulerAngles.z;
			hint.transform.rotation = Quaternion.Euler (0, 0, 
			                                            Mathf.Round(z)); 
			
			allChildren = hint.GetComponentsInChildren(typeof(Transform));
			foreach (Transform child in allChildren )
				
			{
				if (child.GetComponent("Renderer"))
					
					child.GetComponent<SpriteRenderer>().enabled = false;
				
			}	
			
			hintCount++;
			
			hint.name = "Hint" + hintCount;		
			hint.transform.parent = levelObj.transform;
			
		}

		if (mod.name == "Swapper")

		{
			
			pos = new Vector2(mod.transform.position.x + 14, mod.transform.position.y);
			GameObject.Find("Moduls1").GetComponent<Moduls>().SwapperCount++;


			hint = Instantiate(Swapper_Hint, pos, Quaternion.identity);

			// Each swap point takes its module point's position shifted 14 on x and keeps the hint
			// point's own z.
			float oneX = mod.GetComponent<Swapper>().PointOne.position.x + 14;
			Vector3 v = hint.GetComponent<SwapperHint>().PointOne.position;
			hint.GetComponent<SwapperHint>().PointOne.position = new Vector3(oneX, v.y,v.z);

			float oneY = mod.GetComponent<Swapper>().PointOne.position.y; 
			Vector3 w = hint.GetComponent<SwapperHint>().PointOne.position;
			hint.GetComponent<SwapperHint>().PointOne.position = new Vector3(w.x, oneY,w.z);


			float twoX = mod.GetComponent<Swapper>().PointTwo.position.x + 14;
			Vector3 u = hint.GetComponent<SwapperHint>().PointTwo.position;
			hint.GetComponent<SwapperHint>().PointTwo.position = new Vector3(twoX, u.y,u.z);
			
			float twoY = mod.GetComponent<Swapper>().PointTwo.position.y; 
			Vector3 p = hint.GetComponent<SwapperHint>().PointTwo.position;
			hint.GetComponent<SwapperHint>().PointTwo.position = new Vector3(p.x, twoY,p.z);

			Transform one = hint.GetComponent<SwapperHint>().PointOne;
			Transform two = hint.GetComponent<SwapperHint>().PointTwo;

			one.rotation = Quaternion.Euler (0, 0, 
			                                   mod.GetComponent<Swapper>().pointOneRot); 
			two.rotation = Quaternion.Euler (0, 0, 
			                                 mod.GetComponent<Swapper>().pointTwoRot); 

			// The point sprite is chosen by the Swapper's stored sprite name; if that name matches
			// neither string, the prefab sprite stays.
			if (mod.GetComponent<Swapper>().pointOneSprite == "sprites2_30")

			one.GetComponent<SpriteRenderer>().sprite =
				mod.GetComponent<Swapper>().pointSpriteDefault;
			
			if (mod.GetComponent<Swapper>().pointOneSprite == "sprites2_31")
				
				one.GetComponent<SpriteRenderer>().sprite =  mod.GetComponent<Swapper>().pointSpriteArrow;

			if (mod.GetComponent<Swapper>().pointTwoSprite == "sprites2_30")
				
				two.GetComponent<SpriteRenderer>().sprite = mod.GetComponent<Swapper>().pointSpriteDefault;
			
			if (mod.GetComponent<Swapper>().pointTwoSprite == "sprites2_31")
				
				two.GetComponent<SpriteRenderer>().sprite = mod.GetComponent<Swapper>().pointSpriteArrow;

			allChildren = hint.GetComponentsInChildren(typeof(Transform));
			foreach (Transform child in allChildren )
				
			{
				if (child.GetComponent("Renderer"))
					
					child.GetComponent<SpriteRenderer>().enabled = false;
				
				if (child.GetComponent("LineRenderer"))
					
					child.GetComponent<LineRenderer>().enabled = false;
								
			}	
			
			hintCount++;
			
			hint.name = "Hint" + hintCount;		
			hint.transform.parent = levelObj.transform;
			
		}
	
		}
		
		// The block object itself is moved into the level, and its Block_Hint is left visible,
		// unnamed and uncounted.
		Moduls = GameObject.FindGameObjectsWithTag("Block");	
		
		foreach(GameObject mod in Moduls)

		{
			
			if (mod.name == "Block")
				
			{
				
				mod.transform.parent = levelObj.transform;
				
				pos = new Vector2(mod.transform.position.x + 14, mod.transform.position.y);
				
				hint = Instantiate(Block_Hint, pos, Quaternion.identity);

				hint.transform.parent = levelObj.transform;
				
			}
		}
		
		 // The level takes a copy of the counted stock; Moduls1 stays, emptied, for the next capture.
		 Transform stock = Instantiate(GameObject.Find("Moduls1").transform);
		 // The copy is made before the component is removed from Moduls1, so it keeps every count.
		 stock.parent = levelObj.transform;
		 GameObject.Find("Generator").transform.parent = levelObj.transform;
		 GameObject.Find("Collector_W").transform.parent = levelObj.transform;
		 stock.name = "Moduls";
		 // Destroy takes effect only at the end of the frame, so Moduls1 briefly holds two Moduls
		 // components; the new one starts from its defaults.
		 Destroy(GameObject.Find("Moduls1").GetComponent<Moduls>());
		 GameObject.Find("Moduls1").AddComponent<Moduls>();


		
		// Hint is added last, so anything it does when added sees the finished hierarchy.
		levelObj.AddComponent<Hint>();
		
	}
}
