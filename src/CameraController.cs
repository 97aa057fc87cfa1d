/*
 * Drives screen transitions. A *Cam method records a target position, turns off the Drop, Drag and
 * ClickOptions components on this object and starts a fade. Update then raises the Fon2 overlay's
 * alpha to 255, moves this object to the target while the screen is covered, and fades the overlay
 * back to 0. When the overlay clears, one pass finishes the transition: after a menu return it
 * rebuilds the level view, and then it uses ClickOptions.nc, the camPos string and saved
 * PlayerPrefs flags to either start a tutorial or turn input back on. The fields x, c, fallOn and
 * speed hold the fade state that Update and the *Cam methods share.
 */
using UnityEngine;

public class CameraController : MonoBehaviour {

	public float OrthoSize;
	public float ScreenHeight;
	public float ScreenWidth;
	public Transform IntroGizmo;
	public Transform MainMenuGizmo;	
	public Transform EditorGizmo;	
	public Transform HintGizmo;
	public Transform Fon2;
	public Transform HintAlert;	
    public Vector3 pos;
	public bool fallOn = false;
	public bool fallOff = false;
	/// <summary>
	/// Current overlay alpha, 0 to 255; a nonzero value means a transition is still running.
	/// </summary>
	public int x;
	/// <summary>
	/// Lerp progress for the current half of the fade; Lerp clamps it to 0..1, and it restarts at 0
	/// for each half.
	/// </summary>
	public float c = 0;
	public bool clear =false;

	/// <summary>
	/// Tutorial progress marker, compared as the strings "null", "2" and "3"; Start and MainMenuCam
	/// put it back to "null".
	/// </summary>
	public string camPos;

	public int speed;

	public Transform CompleteAlert;
	public bool show;
	
	public CameraController () {
		
	}

	void Start () {
		speed = 1;
		ScreenHeight = Screen.height;
		ScreenWidth = Screen.width;
		
		// The size is 3.7 times the long side divided by the short side, so portrait and landscape
		// give the same value; on a square screen neither branch runs and the inspector value goes
		// on to the clamp.
		if (ScreenHeight > ScreenWidth)
		{
			OrthoSize = ((ScreenHeight/ScreenWidth)*3.7f);
		}
		
		if (ScreenHeight < ScreenWidth)
			{
			OrthoSize = ((ScreenWidth/ScreenHeight)*3.7f);
		}
		
		// correcting out of range common values
		if (OrthoSize < 6.4f) { OrthoSize = 6.4f; }
		else if (OrthoSize > 6.5f) {OrthoSize=6.7f;}

		// Example: 1920x1080 gives 1.78 × 3.7 ≈ 6.58, which the clamp turns into 6.7; 1024x768
		// gives about 4.93, which is raised to 6.4; only results from 6.4 to 6.5 pass unchanged.
		Camera.main.GetComponent<Camera>().orthographicSize = OrthoSize;


		camPos = "null";
	}	
	public void Main(){
				
	}

	
	void Update () {
	// camera  vipade
	
		if (fallOn == true && x<255)
		{	
			// At speed 1, c grows by 1.4 per second, so each half of the fade lasts about 0.71 s;
			// the int cast keeps x at 254 until c reaches 1.
			c +=  Time.deltaTime*1.4f*speed;	
				
			x = (int)Mathf.Lerp(0f, 255f, c);
			Fon2.GetComponent<SpriteRenderer>().color = new Color32(15,19,22,(byte)x);
	
			
			if (x >=255)
			{
					// The move happens at full opacity, so the jump is hidden; because fallOn
					// becomes false and x stays 255, the fade-out block below starts in this same
					// frame.
					gameObject.transform.position=pos;
					fallOn = false;
					x=255;
					c=0;
			
			}
	}
	// camera obratno pokazivaet
	if (fallOn == false && x>0)
			{	

				
				c +=  Time.deltaTime*1.4f*speed;




				x = (int)(Mathf.Lerp(255f, 0f, c));
				
				Fon2.GetComponent<SpriteRenderer>().color = new Color32(15,19,22,(byte)x);
				
					// Runs once per transition, on the frame x reaches 0; after that the x>0 test
					// keeps Update idle until another *Cam call.
					if (x == 0 ) // the process of gradual display and zapuska metodov after
					{
					

					
					// On any transition that is not a menu return, the hint alert is hidden when
					// the overlay clears.
					if (clear == false) HintAlert.gameObject.SetActive(false);
					
					if (clear == true)
					{
						
						// Only MainMenuCam sets clear. Nodes get Init2, the connector named after
						// the saved LevelCounter is tinted, wires is asked to unlock, and then the
						// old level objects are destroyed.
						GameObject[] Nodes = GameObject.FindGameObjectsWithTag("Node");
						
						foreach (GameObject nd in Nodes)
						{
							nd.SendMessage ("Init2");
						}
						
						GameObject[] connect = GameObject.FindGameObjectsWithTag("Connector");
						
						foreach (GameObject cn in connect)
						{

							// Connector names are compared with LevelCounter as text, so a
							// connector named "12" turns green when LevelCounter is 12.
							if (""+PlayerPrefs.GetInt("LevelCounter") == cn.name)
								cn.GetComponent<SpriteRenderer>().color = new Color32(188,215,0,255);
								GameObject.Find("wires").SendMessage("UnlockWires");
						
						}
						// Setting nc to 0 makes the nc==0 check further down turn input back on in
						// this same pass.
						this.gameObject.GetComponent<ClickOptions>().nc = 0;
						
						clear = false;
						Clear();
						ShowHintPoints();
					}
					
					
					////// obuchayuwaya chast
					if (this.gameObject.GetComponent<ClickOptions>().nc == 1 && camPos == "null")
					{
						GameObject.Find("AllTutorials").GetComponent<AllTutorials>().MainObjective.gameObject.SetActive(true);
						camPos = "2";
					}
					
					if (this.gameObject.GetComponent<ClickOptions>().nc == 2 && camPos == "null")
					{
						GameObject.Find("Tutorial2").GetComponent<Tutorial2>().enabled = true;
						camPos = "2";
					}

					// The camPos "3" test runs before the "2" to "3" step below, so the pass that
					// promotes camPos does not yet turn input on. On a first visit at nc 3, camPos
					// goes from "null" (tutorial 3 shown) to "2", then to "3", and only the fade
					// after that turns input on.
					if (this.gameObject.GetComponent<ClickOptions>().nc == 3) {
						if (camPos == "3") {
							this.gameObject.GetComponent<Drop>().enabled = true;
							this.gameObject.GetComponent<Drag>().enabled = true;
							this.gameObject.GetComponent<ClickOptions>().enabled = true;
						}
					}
					
					if (this.gameObject.GetComponent<ClickOptions>().nc == 3 && camPos =="2" )
					{
                        camPos = "3";
					}
					if (this.gameObject.GetComponent<ClickOptions>().nc == 3 && camPos =="null")
					{
						// Tutor3, Tutor4 and Tutor5 are saved flags, so each tutorial is started
						// only while its key is absent; otherwise the else branch turns input on
						// directly.
						if(PlayerPrefs.HasKey("Tutor3")==false)
						{
							GameObject.Find("Tutorial3").GetComponent<Tutorial3>().enabled = true;
							camPos = "2";
							PlayerPrefs.SetInt("Tutor3",1);
							PlayerPrefs.Save();
						}
                        
                        else
                        {
                         this.gameObject.GetComponent<Drop>().enabled = true;
						this.gameObject.GetComponent<Drag>().enabled = true;
						this.gameObject.GetComponent<ClickOptions>().enabled = true;
                        
                        }
					}
					
						// Covers nc 0 and every nc above 3, including 5 and 32, so input is
						// already on when the tutorial checks below run for those values.
						if ((this.gameObject.GetComponent<ClickOptions>().nc > 3) || (this.gameObject.GetComponent<ClickOptions>().nc == 0))
					{
						this.gameObject.GetComponent<Drop>().enabled = true;
						this.gameObject.GetComponent<Drag>().enabled = true;
						this.gameObject.GetComponent<ClickOptions>().enabled = true;
						

					}
					
					if (this.gameObject.GetComponent<ClickOptions>().nc == 5 && camPos =="null" )
					{
						if(PlayerPrefs.HasKey("Tutor4")==false)
						{
							GameObject.Find("Tutorial4").GetComponent<Tutorial4>().enabled = true;
							camPos = "2";
							PlayerPrefs.SetInt("Tutor4",1);
							PlayerPrefs.Save();
						}
                        
                        else
                        {
                         this.gameObject.GetComponent<Drop>().enabled = true;
						this.gameObject.GetComponent<Drag>().enabled = true;
						this.gameObject.GetComponent<ClickOptions>().enabled = true;
                        
                        }
					}
					//пример с тремя конекторами
					  
					  
					  if (this.gameObject.GetComponent<ClickOptions>().nc == 32 && camPos =="null" )
					{
					        if(PlayerPrefs.HasKey("Tutor5")==false)
						{
							GameObject.Find("T5").GetComponent<Tutorial5>().T5.gameObject.SetActive(true);
							camPos = "2";
							PlayerPrefs.SetInt("Tutor5",1);
							PlayerPrefs.Save();
						}
                        
                        else
                        {
                         this.gameObject.GetComponent<Drop>().enabled = true;
						this.gameObject.GetComponent<Drag>().enabled = true;
						this.gameObject.GetComponent<ClickOptions>().enabled = true;
                        
                        }

					}
							

					}
				}

	
	
	} // конец апдейт
	/// <summary>
	/// Because c restarts at 0, a call made during a fade-out sends the overlay back to nearly
	/// transparent before it darkens again.
	/// </summary>
	public void IntroCam()
	{
		pos = IntroGizmo.position;
		fallOn = true;
		c = 0;
		this.gameObject.GetComponent<Drop>().enabled = false;
		this.gameObject.GetComponent<Drag>().enabled = false;
		this.gameObject.GetComponent<ClickOptions>().enabled = false;
		
	}
	/// <summary>
	/// Also resets speed and camPos and sets clear. Nodes receive Init now, before the fade, and
	/// Init2 once the overlay has cleared again.
	/// </summary>
	public void MainMenuCam()
	{
		speed = 1;
		camPos = "null";
		pos = MainMenuGizmo.position;
		fallOn = true;
		c = 0;
		this.gameObject.GetComponent<Drop>().enabled = false;
		this.gameObject.GetComponent<Drag>().enabled = false;
		this.gameObject.GetComponent<ClickOptions>().enabled = false;
		clear = true;
				
				GameObject[] Nodes = GameObject.FindGameObjectsWithTag("Node");
				
				foreach (GameObject nd in Nodes)
				{
					nd.SendMessage ("Init");
				}
		GameObject.Find("Audio").SendMessage("TransitionPlay");
		
	}
	
	/// <summary>
	/// Unlike MainMenuCam and HintCam, this method leaves speed as it is.
	/// </summary>
	public void EditorCam()
	{
		pos = EditorGizmo.position;
		fallOn = true;
		c = 0;
		this.gameObject.GetComponent<Drop>().enabled = false;
		this.gameObject.GetComponent<Drag>().enabled = false;
		this.gameObject.GetComponent<ClickOptions>().enabled = false;
		GameObject.Find("Audio").SendMessage("TransitionPlay");
	}	
	
	public void HintCam()
	{
		speed = 1;
		pos = HintGizmo.position;
		fallOn = true;
		c = 0;
		this.gameObject.GetComponent<Drop>().enabled = false;
		this.gameObject.GetComponent<Drag>().enabled = false;
		this.gameObject.GetComponent<ClickOptions>().enabled = false;
		GameObject.Find("Audio").SendMessage("TransitionPlay");
	}
	
	public void Clear()
	{
		// Destroy is deferred to the end of the frame, so these objects still exist for the rest
		// of Update. FindWithTag removes one Level object, while every Obj, every Unit and every
		// Block except the one named OUTBlock are removed in bulk.
		Destroy(GameObject.FindWithTag("Level"));
		foreach (GameObject obje in GameObject.FindGameObjectsWithTag("Obj"))
		{Destroy (obje.gameObject);}
		
		CompleteAlert.gameObject.SetActive(false);
		
		foreach (GameObject unit in GameObject.FindGameObjectsWithTag("Unit"))
		{Destroy (unit.gameObject);}
		
		foreach (GameObject unit2 in GameObject.FindGameObjectsWithTag("Block"))
		{if (unit2.name != "OUTBlock") Destroy (unit2.gameObject);}
	}
	
	public void ShowHintPoints()
	{
		// show is used up here, so the hint alert appears once each time show is set to true.
		if (show == true) 
		{
			show = false;
			HintAlert.gameObject.SetActive(true);
		}
	}
	

	
					
	
}
