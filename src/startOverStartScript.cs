/*
 * Resets to the main menu when the scene loads: it clears any leftover fade, fades in from black,
 * shows the menu GUI, frees the cursor and turns pausing off.
 */
using UnityEngine;

[System.Serializable]
public class startOverStartScript : MonoBehaviour
{
	private GameObject mainMenuGUI;
	
	public virtual void Start () {
		if (GameObject.Find("/FadeInOut")) Destroy (GameObject.Find("/FadeInOut"));
		FadeInOrOut.FadeAndLoadLevel(true,Color.black,1,0);
		mainMenuGUI = GameObject.Find("/masterController/mainMenuGUI");
		mainMenuGUI.SetActiveRecursively(true);
		mainMenu.showMainMenu = true;
		if (Screen.lockCursor == true) Screen.lockCursor = false;
		pauseMenu.pauseEnabled = false;
	}
	
	public virtual void Update () {
		
	}
	
	public virtual void Main ()
	{
	}
}
