/*
 * Turns left-clicks and the Escape key into game actions by testing the click point against
 * layered 2D colliders and dispatching on the hit collider's name or tag, mostly through
 * SendMessage to named scene objects. Shared static flags on Var (simulate, step, collision,
 * orderError, moduleError, speed, nextStep) gate which buttons respond and are updated as modes
 * change. Tapping a level node starts the LoadLevel coroutine, which resolves the level number
 * into nc, clears saved layout keys for some levels and instantiates the level prefab. Tapping the
 * completion alert calls CompleteLevel, which records progress in PlayerPrefs and may award a hint
 * point.
 */
using System;
using UnityEngine;

[Serializable]
public class ClickOptions : MonoBehaviour
{
	/// <summary>
	/// Scratch array reused for several tag lookups inside Update; only its Length is read, to test
	/// whether any active object carries the tag.
	/// </summary>
	public UnityEngine.GameObject[] go;

	public UnityEngine.Transform Selected;

	public UnityEngine.Transform objectIcons;

	public UnityEngine.Transform OrderCount;

	public UnityEngine.Transform Indicator;

	/// <summary>
	/// World-space point of the latest mouse press or release, from Camera.main.ScreenToWorldPoint.
	/// </summary>
	public UnityEngine.Vector3 pos;

	private int grid;

	private int obj;

	private int icons;

	public UnityEngine.Collider2D cell;

	public UnityEngine.Collider2D cellUp;

	public UnityEngine.Collider2D cellObj;

	public UnityEngine.Collider2D cellObjUp;

	/// <summary>
	/// Set when the completion alert is handled so a second tap cannot complete the same level
	/// twice; CompleteLevel clears it again.
	/// </summary>
	public bool levelComplete;

	public bool r;

	/// <summary>
	/// Level number of the loaded level, set in LoadLevel; values of 49 and above skip hint access
	/// and progress saving.
	/// </summary>
	public int nc;

	/// <summary>
	/// Layer masks for Physics2D.OverlapPoint, each a single bit: 512 is 1&lt;&lt;9 and 2048 is
	/// 1&lt;&lt;11, so obj and icons each select exactly one layer.
	/// </summary>
	public ClickOptions()
	{
		grid = 256;
		obj = 512;
		icons = 2048;
	}

	public virtual void Start()
	{
		// Finds AllMenu three times by name; it must be active at Start, or Find returns null and
		// the GetComponent call throws.
		objectIcons = UnityEngine.GameObject.Find("AllMenu").GetComponent<AllMenu>().iconPref;
		OrderCount = UnityEngine.GameObject.Find("AllMenu").GetComponent<AllMenu>().OrderCountPref;
		Indicator = UnityEngine.GameObject.Find("AllMenu").GetComponent<AllMenu>().Indicator;
	}

	public virtual void Update()
	{
		float camX;
		// Escape picks its action from this object's x position, which must match 4, 18 or -8
		// exactly; any other position makes Escape do nothing.
		if (UnityEngine.Input.GetKeyDown(UnityEngine.KeyCode.Escape)) {
			camX = gameObject.transform.position.x;
			if (camX == 4) {
				UnityEngine.GameObject.Find("Main Camera").SendMessage("BuildMode");
				UnityEngine.GameObject.Find("Main Camera").SendMessage("MainMenuCam");
				UnityEngine.GameObject.Find("Audio").SendMessage("CloseWindowPlay");
				Var.simulate = false;
				Var.step = false;
			}
			if (camX == 18) {
				gameObject.SendMessage("BuildMode");
				gameObject.SendMessage("EditorCam");
				Var.simulate = false;
				Var.step = false;
			}
			if (camX == -8) {
				UnityEngine.Application.Quit();
			}
		}
		Node node;
		int hintPoints;
		UnityEngine.GameObject[] modules;
		if (UnityEngine.Input.GetMouseButtonDown(0)) {
			// Press handling: icons and obj are probed separately, and cellObj is kept so the
			// release branch below can tell whether the press also landed on an obj-layer
			// collider.
			pos = UnityEngine.Camera.main.ScreenToWorldPoint(UnityEngine.Input.mousePosition);
			cell = UnityEngine.Physics2D.OverlapPoint(pos, icons);
			cellObj = UnityEngine.Physics2D.OverlapPoint(pos, obj);
			// The checks below are separate ifs, not else-ifs, so every one whose name or tag
			// matches the hit collider runs.
			if (cell != null) {
				if (cell.name == "s_volume_up") {
					UnityEngine.GameObject.Find("Audio").SendMessage("VolumeUp");
					UnityEngine.GameObject.Find("Audio").SendMessage("ArrowClickPlay");
				}
				if (cell.name == "s_volume_down") {
					UnityEngine.GameObject.Find("Audio").SendMessage("VolumeDown");
					UnityEngine.GameObject.Find("Audio").SendMessage("ArrowClickPlay");
				}
				if (cell.name == "m_volume_up") {
					UnityEngine.GameObject.Find("Music").SendMessage("VolumeUp");
					UnityEngine.GameObject.Find("Audio").SendMessage("ArrowClickPlay");
				}
				if (cell.name == "m_volume_down") {
					UnityEngine.GameObject.Find("Music").SendMessage("VolumeDown");
					UnityEngine.GameObject.Find("Audio").SendMessage("ArrowClickPlay");
				}
				if (cell.name == "exitToMainMenu") {
					UnityEngine.GameObject.Find("Main Camera").SendMessage("BuildMode");
					UnityEngine.GameObject.Find("Main Camera").SendMessage("MainMenuCam");
					UnityEngine.GameObject.Find("Audio").SendMessage("CloseWindowPlay");
				}
				if (cell.name == "closeApplication") {
					UnityEngine.Application.Quit();
				}
				if (cell.name == "moreGames") {
					UnityEngine.GameObject.FindWithTag("SoundMenu").SetActive(false);
					UnityEngine.GameObject.Find("MainMenu").SendMessage("NodeEditor");
					UnityEngine.GameObject.Find("Audio").SendMessage("CloseWindowPlay");
					UnityEngine.Application.OpenURL("market://details?id=Sample+Studio");
				}
				if (cell.name == "rateGame") {
					UnityEngine.GameObject.FindWithTag("SoundMenu").SetActive(false);
					UnityEngine.GameObject.Find("MainMenu").SendMessage("NodeEditor");
					UnityEngine.GameObject.Find("Audio").SendMessage("CloseWindowPlay");
					UnityEngine.Application.OpenURL("market://details?id=com.samplestudio.thesequence");
				}
				// Destroy removes the object only at the end of the frame, so later checks in this
				// Update still see cell.
				if (cell.tag == "Intro") {
					UnityEngine.Object.Destroy(cell.gameObject);
					UnityEngine.GameObject.Find("Main Camera").SendMessage("MainMenuCam");
				}
				if (cell.tag == "Tutorial") {
					cell.gameObject.SetActive(false);
					UnityEngine.GameObject.Find("Audio").SendMessage("CloseWindowPlay");
				}
				// A level node opens only when no SoundMenu-tagged object is active; the Drop,
				// Drag and this component are disabled so further clicks are ignored while the
				// level loads.
				if (cell.tag == "Node") {
					go = UnityEngine.GameObject.FindGameObjectsWithTag("SoundMenu");
					if (go.Length == 0) {
						gameObject.GetComponent<Drop>().enabled = false;
						gameObject.GetComponent<Drag>().enabled = false;
						gameObject.GetComponent<ClickOptions>().enabled = false;
						cell.SendMessage("Selected");
						node = cell.GetComponent<Node>();
						if (node != null) {
							UnityEngine.GameObject.Find("Audio").SendMessage("NodeSelectPlay");
						}
						// StartCoroutine runs LoadLevel up to its first yield immediately, so the
						// node is read from cell before any later click changes it; disabling this
						// component does not stop the coroutine.
						StartCoroutine_Auto(LoadLevel());
					}
				}
				// Option buttons respond only while no Tutorial-tagged object is active, so an
				// open tutorial blocks them.
				go = UnityEngine.GameObject.FindGameObjectsWithTag("Tutorial");
				if (go.Length == 0 && cell.tag == "Options") {
					if (cell.name == "options") {
						if (Var.simulate) {
							UnityEngine.GameObject.Find("SimulateMenu").SendMessage("StepInactive");
						}
						UnityEngine.GameObject.Find("Main Camera").SendMessage("Options");
						UnityEngine.GameObject.Find("Audio").SendMessage("MainMenuPlay");
					}
					if (cell.name == "build") {
						if (Var.simulate) {
							if (Var.simulate) {
								UnityEngine.GameObject.Find("SimulateMenu").SendMessage("StepInactive");
							}
							UnityEngine.GameObject.Find("Main Camera").SendMessage("BuildMode");
							Var.simulate = false;
							Var.step = false;
							UnityEngine.GameObject.Find("Audio").SendMessage("BrowseMenuPlay");
						}
					}
					if (cell.name == "hint") {
						// Hints are offered only when no error flag is set and the level number is
						// below 49; the layout is saved first only when not simulating.
						if (Var.collision == false && Var.orderError == false && Var.moduleError == false && nc < 49) {
							go = UnityEngine.GameObject.FindGameObjectsWithTag("SoundMenu");
							if (go.Length == 0) {
								if (Var.simulate) {
									UnityEngine.GameObject.Find("SimulateMenu").SendMessage("StepInactive");
								}
								if (Var.simulate == false) {
									gameObject.SendMessage("Save");
								}
								UnityEngine.GameObject.Find("Main Camera").SendMessage("BuildMode");
								Var.simulate = false;
								Var.step = false;
								UnityEngine.GameObject.Find("HintPointsCounter").SendMessage("SetHintPoints");
								gameObject.SendMessage("HintCam");
							}
						}
					}
					if (cell.name == "CloseHint") {
						gameObject.SendMessage("BuildMode");
						gameObject.SendMessage("EditorCam");
					}
					if (cell.name == "GetHint") {
						// GetInt returns 0 when the key is absent, so a player with no stored hint
						// points takes the else branch and sees the hint text with an error sound.
						hintPoints = UnityEngine.PlayerPrefs.GetInt("HintPoints");
						if (hintPoints > 0) {
							gameObject.GetComponent<Drop>().enabled = false;
							gameObject.GetComponent<Drag>().enabled = false;
							gameObject.GetComponent<ClickOptions>().enabled = false;
							UnityEngine.GameObject.FindWithTag("Level").SendMessage("HintStart");
							UnityEngine.GameObject.Find("HintPointsCounter").SendMessage("SetHintPoints");
						} else {
							UnityEngine.GameObject.Find("HintText").GetComponent<HintText>().enabled = true;
							UnityEngine.GameObject.Find("Audio").SendMessage("ErrorHPPlay");
						}
					}
					if (cell.name == "simulate") {
						if (Var.simulate == false) {
							// Simulation starts only if at least one active Obj-tagged object
							// exists; otherwise the tap does nothing.
							modules = UnityEngine.GameObject.FindGameObjectsWithTag("Obj");
							if (modules.Length != 0) {
								Var.simulate = true;
								UnityEngine.GameObject.Find("Main Camera").SendMessage("SimulateMode");
								UnityEngine.GameObject.Find("Audio").SendMessage("BrowseMenuPlay");
							}
						}
					}
					if (cell.name == "ord_arrow_up") {
						UnityEngine.GameObject.Find("OrderCount").SendMessage("UpArrow");
					}
					if (cell.name == "ord_arrow_down") {
						UnityEngine.GameObject.Find("OrderCount").SendMessage("DownArrow");
					}
					if (cell.name == "switch_arrow_up") {
						UnityEngine.GameObject.Find("OrderCount").SendMessage("SwitchUpArrow");
					}
					if (cell.name == "switch_arrow_down") {
						UnityEngine.GameObject.Find("OrderCount").SendMessage("SwitchDownArrow");
					}
					if (cell.name == "rot_Left") {
						UnityEngine.GameObject.Find("OrderCount").SendMessage("RotLeft");
					}
					if (cell.name == "rot_Right") {
						UnityEngine.GameObject.Find("OrderCount").SendMessage("RotRight");
					}
					if (cell.name == "RP") {
						UnityEngine.GameObject.Find("OrderCount").SendMessage("RP");
					}
					// Playback and alert buttons are ignored while a SoundMenu-tagged object is
					// active.
					go = UnityEngine.GameObject.FindGameObjectsWithTag("SoundMenu");
					if (go.Length == 0) {
						if (cell.name == "stop" && Var.orderError == false) {
							Var.step = false;
							Var.moduleError = false;
							Indicator.gameObject.SendMessage("IndicatorReset");
							UnityEngine.GameObject.Find("SimulateMenu").SendMessage("StepInactive");
							UnityEngine.GameObject.Find("Main Camera").SendMessage("Stop");
							UnityEngine.GameObject.Find("Audio").SendMessage("ResetSimPlay");
						}
						if (cell.name == "play" && Var.collision == false && Var.orderError == false && Var.moduleError == false) {
							// In step mode, choosing a play speed also sets nextStep; speeds are
							// 3, 6 and 10 for play, play2 and play3.
							if (Var.step) {
								Var.nextStep = true;
							}
							Var.speed = 3;
							UnityEngine.GameObject.Find("SimulateMenu").SendMessage("Play1Active");
							UnityEngine.GameObject.Find("Audio").SendMessage("PlayPlay");
						}
						if (cell.name == "play2" && Var.collision == false && Var.orderError == false && Var.moduleError == false) {
							if (Var.step) {
								Var.nextStep = true;
							}
							Var.speed = 6;
							UnityEngine.GameObject.Find("SimulateMenu").SendMessage("Play2Active");
							UnityEngine.GameObject.Find("Audio").SendMessage("PlayPlay");
						}
						if (cell.name == "play3" && Var.collision == false && Var.orderError == false && Var.moduleError == false) {
							if (Var.step) {
								Var.nextStep = true;
							}
							Var.speed = 10;
							UnityEngine.GameObject.Find("SimulateMenu").SendMessage("Play3Active");
							UnityEngine.GameObject.Find("Audio").SendMessage("PlayPlay");
						}
						if (cell.name == "step" && Var.collision == false && Var.orderError == false && Var.moduleError == false) {
							// Speed 0 pauses continuous playback and switches the simulate menu to
							// step mode.
							Var.speed = 0;
							UnityEngine.GameObject.Find("SimulateMenu").SendMessage("StepActive");
							UnityEngine.GameObject.Find("Audio").SendMessage("PausePlay");
						}
						// Completion needs no collision or order error and levelComplete false;
						// moduleError is not checked here.
						if (cell.name == "CompleteAlert" && Var.collision == false && Var.orderError == false && levelComplete == false) {
							levelComplete = true;
							gameObject.GetComponent<Drop>().enabled = false;
							gameObject.GetComponent<Drag>().enabled = false;
							gameObject.GetComponent<ClickOptions>().enabled = false;
							CompleteLevel();
						}
						if (cell.name == "HintPointsAlert") {
							cell.gameObject.SetActive(false);
							UnityEngine.GameObject.Find("Audio").SendMessage("CloseWindowPlay");
						}
					}
					if (cell.name == "recycle") {
						objectIcons.gameObject.SetActive(true);
						UnityEngine.GameObject.Find("OrderCount").SendMessage("Recycle");
					}
					if (cell.name == "done") {
						objectIcons.gameObject.SetActive(true);
						UnityEngine.GameObject.Find("OrderCount").SendMessage("Done");
					}
					if (cell.name == "switcher") {
						UnityEngine.GameObject.Find("OrderCount").SendMessage("Switch");
					}
					if (cell.name == "help") {
						UnityEngine.GameObject.Find("OrderCount").SendMessage("ModuleHelp");
					}
					if (cell.name == "nodeEditor") {
						UnityEngine.GameObject.Find("MainMenu").SendMessage("NodeEditor");
					}
					if (cell.name == "optionsMenu") {
						UnityEngine.GameObject.Find("MainMenu").SendMessage("OptionsMenu");
						UnityEngine.GameObject.Find("Audio").SendMessage("MainMenuPlay");
					}
					if (cell.name == "closeMenu") {
						UnityEngine.GameObject.Find("MainMenu").SendMessage("CloseMenu");
					}
					if (cell.name == "close") {
						// FindWithTag returns only an active object, so this branch expects the
						// SoundMenu to be open.
						UnityEngine.GameObject.FindWithTag("SoundMenu").SetActive(false);
						UnityEngine.GameObject.Find("MainMenu").SendMessage("NodeEditor");
						UnityEngine.GameObject.Find("Audio").SendMessage("CloseWindowPlay");
					}
					if (cell.name == "closeInGame") {
						UnityEngine.GameObject.FindWithTag("SoundMenu").SetActive(false);
						// Returns to simulate mode when an active SimulateMenu exists, otherwise
						// to build mode.
						if (UnityEngine.GameObject.Find("SimulateMenu") == null) {
							gameObject.SendMessage("BuildMode");
						} else  {
							gameObject.SendMessage("SimulateMode");
							Var.simulate = true;
						}
						UnityEngine.GameObject.Find("Audio").SendMessage("CloseWindowPlay");
					}
					if (cell.name == "resetModules") {
						gameObject.SendMessage("BuildMode");
						UnityEngine.GameObject.Find("Audio").SendMessage("DeleteModPlay");
						modules = UnityEngine.GameObject.FindGameObjectsWithTag("Obj");
						// Destroys every active Obj-tagged object; each removal takes effect at
						// the end of the frame.
						for (int i = 0; i < modules.Length; ++i) {
							UnityEngine.Object.Destroy(modules[i].gameObject);
						}
					}
				}
			}
		}
		if (UnityEngine.Input.GetMouseButtonUp(0)) {
			// Release handling: an error alert under the pointer, or a release on an obj-layer
			// collider during simulation after a press on one, stops simulation and returns to
			// build mode.
			pos = UnityEngine.Camera.main.ScreenToWorldPoint(UnityEngine.Input.mousePosition);
			cellUp = UnityEngine.Physics2D.OverlapPoint(pos, icons);
			cellObjUp = UnityEngine.Physics2D.OverlapPoint(pos, obj);
			if (cellUp != null) {
				if (cellUp.name == "OrderAlert" || cellUp.name == "CollisionAlert" || cellUp.name == "ModuleAlert") {
					if (Var.simulate) {
						UnityEngine.GameObject.Find("SimulateMenu").SendMessage("StepInactive");
					}
					UnityEngine.GameObject.Find("Main Camera").SendMessage("BuildMode");
					Var.simulate = false;
					Var.step = false;
					UnityEngine.GameObject.Find("Audio").SendMessage("BrowseMenuPlay");
				}
			}
			if (cellObjUp != null) {
				if (cellObj != null && Var.simulate) {
					if (Var.simulate) {
						UnityEngine.GameObject.Find("SimulateMenu").SendMessage("StepInactive");
					}
					UnityEngine.GameObject.Find("Main Camera").SendMessage("BuildMode");
					Var.simulate = false;
					Var.step = false;
					UnityEngine.GameObject.Find("Audio").SendMessage("BrowseMenuPlay");
				}
			}
		}
	}

	/// <summary>
	/// Resolves nc from the clicked node, using Node when present and Node49 otherwise, then loads
	/// the level and switches to build mode after one frame.
	/// </summary>
	public virtual System.Collections.IEnumerator LoadLevel()
	{
		Node script = cell.GetComponent<Node>();
		if (script != null) {
			nc = cell.GetComponent<Node>().NodeCounter;
		} else {
			nc = cell.GetComponent<Node49>().NodeCounter;
		}
		// Levels 1, 2 and 49 always start fresh: their saved cell keys are deleted before loading.
		if (nc == 1 || nc == 2 || nc == 49) {
			if (nc == 49) {
				// Random.Range with ints excludes the upper bound, so level 49 becomes one of 49
				// to 53.
				nc = UnityEngine.Random.Range(49, 54);
			}
			// Keys take the form "nc xXy" with x from 1 to 7 and y from 3 to 11, 63 keys in all;
			// for nc 2 that runs from "2 1x3" to "2 7x11".
			int x = 1;
			for (; x < 8; ++x) {
				int y = 3;
				for (; y < 12; ++y) {
					UnityEngine.PlayerPrefs.DeleteKey(nc + " " + x + "x" + y);
				}
			}
		}
		UnityEngine.GameObject.Find("MainMenu").SendMessage("NodeEditor");
		// After the deletion above, "nc 1x3" is absent for these levels, so Save always runs for
		// them; other levels save only when no layout is stored yet.
		if (!UnityEngine.PlayerPrefs.HasKey(nc + " 1x3")) {
			gameObject.SendMessage("Save");
		}
		// The prefab is loaded from Resources by its number as a name, for example "7", and the
		// instance is renamed "Level7"; a missing resource makes Instantiate fail.
		UnityEngine.Object.Instantiate(UnityEngine.Resources.Load("" + nc)).name = "Level" + nc;
		// Waits one frame so BuildMode is sent after the level instance has existed for a frame.
		yield return null;
		gameObject.SendMessage("BuildMode");
		// The main objective of the first level appears two seconds after build mode starts.
		yield return new UnityEngine.WaitForSeconds(2);
		if (nc == 1) {
			UnityEngine.GameObject.Find("AllTutorials").GetComponent<AllTutorials>().MainObjective.gameObject.SetActive(true);
		}
	}

	public virtual void CompleteLevel()
	{
		// Only levels below 49 mark LevelDone and raise LevelCounter; a level 49 to 53 leaves the
		// counter as it was, so the award checks below use the existing count.
		if (nc < 49) {
			UnityEngine.PlayerPrefs.SetInt("LevelDone" + nc, 1);
			int levelCounter = UnityEngine.PlayerPrefs.GetInt("LevelCounter") + 1;
			UnityEngine.PlayerPrefs.SetInt("LevelCounter", levelCounter);
			UnityEngine.PlayerPrefs.Save();
		}
		gameObject.SendMessage("MainMenuCam");
		Var.step = false;
		Var.simulate = false;
		levelComplete = false;
		// The updated counter decides the hint award: going from 6 to 7 completed levels gives one
		// hint point, going from 7 to 8 gives none.
		int counter = UnityEngine.PlayerPrefs.GetInt("LevelCounter");
		int hp = UnityEngine.PlayerPrefs.GetInt("HintPoints");
		// The two case lists share no value, so a single completion awards at most one hint point;
		// show on CameraController is set whenever a point is awarded.
		switch (counter) {
		case 2:
		case 3:
		case 4:
		case 7:
		case 9:
		case 11:
		case 13:
		case 15:
		case 17:
		case 20:
			UnityEngine.PlayerPrefs.SetInt("HintPoints", hp + 1);
			UnityEngine.PlayerPrefs.Save();
			gameObject.GetComponent<CameraController>().show = true;
			break;
		}
		switch (counter) {
		case 24:
		case 28:
		case 31:
		case 35:
		case 38:
		case 40:
		case 42:
		case 44:
		case 46:
			UnityEngine.PlayerPrefs.SetInt("HintPoints", hp + 1);
			UnityEngine.PlayerPrefs.Save();
			gameObject.GetComponent<CameraController>().show = true;
			break;
		}
	}
}
