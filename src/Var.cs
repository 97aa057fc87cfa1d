using System;
using UnityEngine;

[Serializable]
public class Var : MonoBehaviour 
{
	
	//Var1 - checking for errors when the module is installed: final: function to check for errors
	[NonSerialized]
	public static bool collision; //mark for changing unit color then it collides module
	[NonSerialized]
	public static bool orderError;   //mark for ordering error
	[NonSerialized]
	public static bool moduleError; 
	
	
	//Var2 - flags of menu picks
	[NonSerialized]
	public static bool simulate;    //mark for simulating mode (Start button work)
	[NonSerialized]
	public static bool build;       //mark for construct the level
	
	//Var3 - simulation - flags for module's live actions
	[NonSerialized]
	public static bool step;        //mark for switch to step mode (false - it's herethe game works all the time). True - Stepmode for start next stage only after player actions.
	[NonSerialized]
	public static bool nextStep;    //mark for starting next step. Player press arrow and nextstep is true
	
	//play speed
	[NonSerialized]
	public static float speed;
	
	public int coll;
	public int mod;
	
	public virtual void Start () 
	{ 
		// speed is static and outlives scene loads, so it is reset to 0 on every Start.
		speed = 0;
	}
	
	public virtual void Update () 
	{
		// coll and mod remember the shown state, so each alert turns on or off once per flag
		// change instead of every frame, and the sound plays once.
		if(collision == true && coll == 0)
		{
			CollisionErrorOn();
			coll = 1;
		}
		if(!collision && coll == 1)
		{
			CollisionErrorOff();
			coll = 0;
		}

		if(moduleError == true && mod == 0)
		{
			ModuleErrorOn();
			mod = 1;
		}
		if(!moduleError && mod == 1)
		{
			ModuleErrorOff();
			mod = 0;
		}
	}
	
	public virtual void CollisionErrorOn()
	{
		GameObject.Find("AllTutorials").GetComponent<AllTutorials>().CollisionAlert.gameObject.SetActive(true);
		GameObject.Find("Audio").SendMessage("AlertPlay");
	}
	
	public virtual void CollisionErrorOff()
	{
		GameObject.Find("AllTutorials").GetComponent<AllTutorials>().CollisionAlert.gameObject.SetActive(false);
	}

	public virtual void ModuleErrorOn()
	{
		GameObject.Find("AllTutorials").GetComponent<AllTutorials>().ModuleAlert.gameObject.SetActive(true);
		GameObject.Find("Audio").SendMessage("AlertPlay");
	}
	
	public virtual void ModuleErrorOff()
	{
		GameObject.Find("AllTutorials").GetComponent<AllTutorials>().ModuleAlert.gameObject.SetActive(false);
	}
}
