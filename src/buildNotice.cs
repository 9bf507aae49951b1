/*
 * Each GUI pass draws hudMessage with hudSkin as a label that starts 1% in from the top-left
 * corner and is 95% of the screen wide and 40% high. On a 1920×1080 screen that is a 1824×432 box
 * at (19.2, 10.8).
 */
using UnityEngine;

[System.Serializable]
public class buildNotice : MonoBehaviour {
	
	//HUD stuff
	public GUISkin hudSkin;
	public static bool showHUD = false;
	public string hudMessage;
	
	//Camera.
	private GameObject camera1;
	
	//==================================================================
	// Use for Start
	//==================================================================

	public virtual void Start (){
		// This is found by its full hierarchy path, starting from a root object named
		// MasterCameraRig.
		camera1 = GameObject.Find ("/MasterCameraRig/MC.LocationAdjustment/MC.StraferPoint/MC.RotationPoint/MC.Scroller/MC.Camera");
	}
	
	//==================================================================
	// Update the GUI
	//==================================================================
	
	public virtual void OnGUI (){
		GUI.skin = hudSkin;
		int centerX = ( Screen.width/2 );
		int centerY = ( Screen.height/2 );
		
		// Hints.
		GUI.Label (new Rect((Screen.width * 0.01f), (Screen.height * 0.01f), (Screen.width * 0.95f), (Screen.height * 0.4f)), hudMessage);	
	}
}
