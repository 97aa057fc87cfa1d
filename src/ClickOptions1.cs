using UnityEngine;
using System.Collections;

/// <summary>
/// Layer masks: bit 8 is the grid layer, bit 9 the object layer, bit 11 the menu icon layer. Only
/// the icon mask is used for hit tests here.
/// </summary>
[System.Serializable]
public class ClickOptions1 : MonoBehaviour {

	public GameObject[] go;
	public Transform Selected;
	public Transform objectIcons;
	public Transform OrderCount;
	public Transform Indicator;
	public Vector3 pos;
	int grid = 1 << 8;
	private int obj = 1 << 9;
	private int icons = 1 << 11;
	public Collider2D cell;
	public Collider2D cellUp;
	public bool levelComplete;
	public bool r;
	public int nc;

	//Find Menu Item
	public void  Start (){
		Debug.Log ("HintPoints "+PlayerPrefs.GetInt("HintPoints"));
		// All three references come from the single AllMenu object, so it must exist before this
		// Start runs.
		objectIcons = GameObject.Find ("AllMenu").GetComponent<AllMenu>().iconPref;
		OrderCount = GameObject.Find ("AllMenu").GetComponent<AllMenu>().OrderCountPref;
		Indicator = GameObject.Find ("AllMenu").GetComponent<AllMenu>().Indicator;
	}

	//Check touch on Menu Item
	public void  Update (){
		// The press is kept in cell and the release in cellUp; a button reacts when both hit it.
		if (Input.GetMouseButtonDown (0))
			cell = Physics2D.OverlapPoint (Camera.main.ScreenToWorldPoint (Input.mousePosition), icons);
		if (Input.GetMouseButtonUp (0)) {
			pos = Camera.main.ScreenToWorldPoint (Input.mousePosition);
			// Only colliders on the icon layer can be hit. A click on empty space leaves cellUp
			// null and nothing below runs.
			cellUp = Physics2D.OverlapPoint (pos, icons);
			//check touch
			if (cell != null && cellUp != null) {
				//exit to main menu
				if(cellUp.name == "exitToMainMenu" && cell.name == "exitToMainMenu"){
					GameObject.Find("Main Camera").SendMessage("BuildMode");//set build mode
					GameObject.Find("Main Camera").SendMessage("MainMenuCam"); //change camera
				}
				//intro btn
				if(cellUp.tag == "Intro" && cell.tag == "Intro"){
					Destroy (cell.gameObject);	//destroy logo
					GameObject.Find("Main Camera").SendMessage("MainMenuCam"); //change camera
				}
				//tutorial btn
				if(cellUp.tag == "Tutorial" && cell.tag == "Tutorial")
					cell.gameObject.SetActive(false); //disable tutorials
				//node editor lvl
				if(cellUp.tag == "Node" && cell.tag == "Node"){
					go = GameObject.FindGameObjectsWithTag ("SoundMenu"); //sound menu
					// Level nodes do not respond while the sound or options menu is open.
					if (go.Length == 0) { //if sound menu is not active
						//change Rules
						this.gameObject.GetComponent<Drop>().enabled = false;
						this.gameObject.GetComponent<Drag>().enabled = false;
						this.gameObject.GetComponent<ClickOptions>().enabled = false;
						// Drop, Drag and ClickOptions are switched off first so the level loads
						// with no editing input active.
						cellUp.SendMessage ("Selected");
						StartCoroutine (LoadLevel()); //start Level
					}
				}
				//build mode
				go = GameObject.FindGameObjectsWithTag ("Tutorial");  //Tutorial
				// While any tutorial object is active, every Options-tagged button is ignored.
				// Tutorials are closed through their own tag check above.
				if (go.Length == 0) { //if tutorial is not active
					if(cellUp.tag == "Options" && cell.tag == "Options"){
						//options
						if(cellUp.name == "options" && cell.name == "options"){
							// Leaving simulation through options first resets the Play buttons to
							// Step.
							if(Var.simulate) GameObject.Find("SimulateMenu").SendMessage("StepInactive"); //change Play to Step
							GameObject.Find("Main Camera").SendMessage("Options");//change camera
						}
						//build
						if(cellUp.name == "build" && cell.name == "build" || cellUp.name == "OrderAlert" && cell.name == "OrderAlert"){
							if(Var.simulate) GameObject.Find("SimulateMenu").SendMessage("StepInactive"); //change Play to Step
							GameObject.Find("Main Camera").SendMessage("BuildMode");//change camera
							// Both flags are cleared after the camera switch so the next
							// simulation starts from a stopped state.
							Var.simulate = false;
							Var.step = false;
						}
						//hint
						if(cellUp.name == "hint" && cell.name == "hint" && !Var.collision && !Var.orderError && !Var.moduleError){
							if(Var.simulate) GameObject.Find("SimulateMenu").SendMessage("StepInactive");   //change Play to Step
							// The layout is saved only from build mode, so a running simulation's
							// state is never written.
							if(!Var.simulate) this.gameObject.SendMessage("Save");
							GameObject.Find("Main Camera").SendMessage("BuildMode");//change camera
							Var.simulate = false;
							Var.step = false;
							GameObject.Find("HintPointsCounter").SendMessage("SetHintPoints");
							this.gameObject.SendMessage("HintCam");
						}
						//hint cam
						if(cellUp.name == "CloseHint" && cell.name == "CloseHint"){
							this.gameObject.SendMessage("BuildMode");
							this.gameObject.SendMessage("EditorCam");
						}
						//get hint
						if(cellUp.name == "GetHint" && cell.name == "GetHint"){
							int hintPoints = PlayerPrefs.GetInt("HintPoints");
							// A hint needs at least one point. At zero, only the explanatory text
							// is shown.
							if(hintPoints > 0){ //if there enough points
								//change Rules
								this.gameObject.GetComponent<Drop>().enabled = false;
								this.gameObject.GetComponent<Drag>().enabled = false;
								this.gameObject.GetComponent<ClickOptions>().enabled = false;
								GameObject.FindWithTag("Level").SendMessage("HintStart"); //show Hint
								GameObject.Find("HintPointsCounter").SendMessage("SetHintPoints"); //refresh HintPoints
							}else{ //if there not enough points
								GameObject.Find("HintText").GetComponent<HintText>().enabled = true; //text about points
							}
						}
						//simulate
						if(cellUp.name == "simulate" && cell.name == "simulate" && !Var.simulate){ //if not in simulated mode
							GameObject[] cur = GameObject.FindGameObjectsWithTag ("Obj"); //check count of cur
							// Simulation starts only if at least one "Obj" piece is placed. With
							// none, the button does nothing.
							if (cur.Length != 0) {	//if there at least one
								Var.simulate = true;
								GameObject.Find("Main Camera").SendMessage("SimulateMode"); //simulate mode
							}
						}
						//arrows
						if(cellUp.name == "ord_arrow_up" && cell.name == "ord_arrow_up")
							GameObject.Find("OrderCount").SendMessage( "UpArrow"); //icons up
						if(cellUp.name == "ord_arrow_down" && cell.name == "ord_arrow_down")
							GameObject.Find("OrderCount").SendMessage( "DownArrow"); //icons down
						if(cellUp.name == "switch_arrow_up" && cell.name == "switch_arrow_up")
							GameObject.Find("OrderCount").SendMessage( "SwitchUpArrow"); //switch icons up
						if(cellUp.name == "switch_arrow_down" && cell.name == "switch_arrow_down")
							GameObject.Find("OrderCount").SendMessage( "SwitchDownArrow"); //switch icons down
						//rot
						if(cellUp.name == "rot_Left" && cell.name == "rot_Left")
							GameObject.Find("OrderCount").SendMessage("RotLeft");
						if(cellUp.name == "rot_Right" && cell.name == "rot_Right")
							GameObject.Find("OrderCount").SendMessage("RotRight");
						//random pick
						if(cellUp.name == "RP" && cell.name == "RP")
							GameObject.Find("OrderCount").SendMessage("RP");
						go = GameObject.FindGameObjectsWithTag ("SoundMenu"); //sound menu
						// Playback controls and alerts are ignored while the sound menu is open.
						if (go.Length == 0) { //if sound menu is not active
							//stop, play1, play2, play3, step 
							if(cellUp.name == "stop" && cell.name=="stop" && !Var.orderError || cellUp.name == "CollisionAlert" && cell.name=="CollisionAlert" && !Var.orderError || cellUp.name == "ModuleAlert" && cell.name=="ModuleAlert" ){
								Var.step = false;
								Var.moduleError = false;
								Indicator.gameObject.SendMessage("IndicatorReset"); //reset indicator
								GameObject.Find("SimulateMenu").SendMessage("StepInactive");	//change Play to Step
								GameObject.Find("Main Camera").SendMessage("Stop");	//change camera
							}
							if(cellUp.name == "play" && cell.name=="play" && !Var.collision && !Var.orderError && !Var.moduleError){
								// Pressing a play speed while stepping also advances one pending
								// step.
								if(Var.step) Var.nextStep = true;
								Var.speed = 2;
								GameObject.Find("SimulateMenu").SendMessage("Play1Active");	//change Step to Play
							}
							if(cellUp.name == "play2" && cell.name=="play2" && !Var.collision && !Var.orderError && !Var.moduleError){
								if(Var.step) Var.nextStep = true;
								Var.speed = 3;
								GameObject.Find("SimulateMenu").SendMessage("Play2Active");
							}
							if(cellUp.name == "play3" && cell.name=="play3" && !Var.collision && !Var.orderError && !Var.moduleError){
								if(Var.step) Var.nextStep = true;
								Var.speed = 4;
								GameObject.Find("SimulateMenu").SendMessage("Play3Active");
							}
							//step
							if(cellUp.name == "step" && cell.name=="step" && !Var.collision && !Var.orderError && !Var.moduleError){
								Var.speed = 0; //step mode
								GameObject.Find("SimulateMenu").SendMessage("StepActive"); //change Play to Step
							}
							//collect complete
							if(cellUp.name == "CompleteAlert" && cell.name == "CompleteAlert" && !Var.collision && !Var.orderError && !levelComplete){
								levelComplete = true;
								//change Rules
								this.gameObject.GetComponent<Drop>().enabled = false;
								this.gameObject.GetComponent<Drag>().enabled = false;
								this.gameObject.GetComponent<ClickOptions>().enabled = false;
								CompleteLevel(); //complete
							}
							//hint points alert
							if(cellUp.name == "HintPointsAlert" && cell.name == "HintPointsAlert")
								cell.gameObject.SetActive(false);
						}   //sound menu
						//recycle
						if(cellUp.name == "recycle" && cell.name=="recycle"){
							objectIcons.gameObject.SetActive(true); //order menu
							GameObject.Find("OrderCount").SendMessage("Recycle");  //change icons to cur
						}
						//done
						if(cellUp.name == "done" && cell.name=="done"){
							objectIcons.gameObject.SetActive(true); //order menu
							GameObject.Find("OrderCount").SendMessage("Done");  //change icons to order
						}
						//switch arrow
						if(cellUp.name == "switcher" && cell.name == "switcher")
							GameObject.Find("OrderCount").SendMessage( "Switch");
						//node editor
						if(cellUp.name == "nodeEditor" && cell.name == "nodeEditor")
							GameObject.Find("MainMenu").SendMessage("NodeEditor");
						//options menu
						if(cellUp.name == "optionsMenu" && cell.name == "optionsMenu")
							GameObject.Find("MainMenu").SendMessage("OptionsMenu");
						//close menu
						if(cellUp.name == "closeMenu" && cell.name == "closeMenu")
							GameObject.Find("MainMenu").SendMessage("CloseMenu");
						//close options
						if(cellUp.name == "close" && cell.name == "close"){
							GameObject.FindWithTag("SoundMenu").SetActive(false); //close
							GameObject.Find("MainMenu").SendMessage("NodeEditor"); //open main menu
						}
						if(cellUp.name == "closeInGame" && cell.name == "closeInGame"){
							GameObject.FindWithTag("SoundMenu").SetActive(false); //close
							// SimulateMenu exists only in simulate mode, so its absence means the
							// game returns to build mode.
							if(GameObject.Find("SimulateMenu") == null){ //if its build mode
								this.gameObject.SendMessage("BuildMode");
							}
							else{ //if its simulate mode
								this.gameObject.SendMessage("SimulateMode");
								Var.simulate = true;
							}
						}
					}//tag = Options
				}//if tutorial not active
			}//if cell != null
		}//if input click
	}
	//load Level
	public IEnumerator LoadLevel (){
		// The level number comes from the tapped node. It also names the Resources prefab and
		// prefixes every save key.
		nc = cell.GetComponent<Node>().NodeCounter;//get num of level
		// Levels 1 and 2 always start fresh: 7 x 9 = 63 cell keys ("1 1x3" through "1 7x11") are
		// deleted.
		if (nc == 1 || nc == 2) { //if Tutorial level 1 or 2
			for (int x = 1; x < 8; x++) {
				for( int y = 3; y < 12; y++){
					PlayerPrefs.DeleteKey(nc+" "+x+"x"+y);
				}
			}
		}
		GameObject.Find ("MainMenu").SendMessage ("NodeEditor");		//close menu
		// The "1x3" key serves as the marker for an existing save. For nc = 4 the key is "4 1x3".
		if (!PlayerPrefs.HasKey (nc + " 1x3")) { //if there no save
			print ("save");
			this.gameObject.SendMessage ("Save"); //save
		}
		// For nc = 4 this loads the prefab "4" and renames the instance "Level4".
		Instantiate (Resources.Load(""+nc)).name = "Level"+nc; //load level
		// Waits one frame so the new level's Start runs before build mode is applied.
		yield return null;
		this.gameObject.SendMessage ("BuildMode"); //set build mode
		// Level 1 shows its objective two seconds after loading.
		yield return new WaitForSeconds(2);
		if (nc == 1){
			GameObject.Find ("AllTutorials").GetComponent<AllTutorials>().MainObjective.gameObject.SetActive(true);
		}
	}
	//complete lvl
	public void  CompleteLevel (){
		PlayerPrefs.SetInt ("LevelDone" + nc, 1); //this level is completed
		// LevelCounter rises on every completion, including replays of a level already marked
		// done.
		int levelsDone = PlayerPrefs.GetInt ("LevelCounter")+1;
		PlayerPrefs.SetInt ("LevelCounter", levelsDone);//+1 level is completed
		PlayerPrefs.Save ();
		this.gameObject.SendMessage ("MainMenuCam"); //main menu cam
		Var.step = false;
		Var.simulate = false;
		levelComplete = false;
		levelsDone = PlayerPrefs.GetInt ("LevelCounter");
		// Only the very first completion ever grants 3 hint points. HintPoints is overwritten, not
		// added to.
		if (levelsDone == 1) {
			PlayerPrefs.SetInt ("HintPoints", 3); //3 points for the next lvl
			PlayerPrefs.Save ();
			this.gameObject.GetComponent<CameraController>().show = true; //show doors
		}
	}
}
