/*
 * Handles clicks, hovers and checkbox changes for many menu and PDA buttons, choosing each action
 * by the name of the GameObject this script sits on. Start caches the player, the menu components
 * on masterController and the main menu GUI, so the handlers depend on Start having run. Update
 * scrolls a SubPanel with the right stick and records when the vertical stick last moved, and
 * OnHover uses that time to act only on joystick navigation. Checkbox states kept in userPrefs are
 * written to disk by the quit button, together with the logs.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class gameButtons : MonoBehaviour
{
	private GameObject masterC;	
	/// <summary>
	/// This field has the same name as its type, so OnClick writes global::mainMenu and
	/// global::pauseMenu to reach the static flags rather than these instances.
	/// </summary>
	private mainMenu mainMenu;	
	private GameObject mainMenuGUI;
	private pauseMenu pauseMenu;
	
	/// <summary>
	/// Holds the Time.time of the last vertical stick input made while the PDA is open. OnHover
	/// treats a hover within 0.1 seconds of it as joystick driven.
	/// </summary>
	private float lastJoyMove;
	
	public UIFont cryllicFont;
	
	private GameObject player;

	//==================================================================
	// Use for Start
	//==================================================================
	
	public virtual void Start ()
	{	
		player = GameObject.Find ("Player");
		masterC = GameObject.Find ("masterController");
		mainMenu = (mainMenu)masterC.GetComponent("mainMenu");
		pauseMenu = (pauseMenu)masterC.GetComponent("pauseMenu");
		mainMenuGUI = GameObject.Find ("mainMenuGUI/Camera");
	}
	
	//==================================================================
	// Update is called once per frame
	//==================================================================

	public virtual void Update ()
	{
		// The scroll amount is scaled by frame time, so its speed does not depend on frame rate.
		// For example, an axis value of 0.5 at 60 fps scrolls by about -0.0083 per frame. Only the
		// object named SubPanel scrolls, and only while the PDA is open.
		float scrollValue = Input.GetAxis ("Right Vertical");
		if(scrollValue != 0 && showHidePDA.pdaIsOpen && this.gameObject.name == "SubPanel"){
			((UIDraggablePanel)transform.gameObject.GetComponent("UIDraggablePanel")).Scroll(-scrollValue * Time.deltaTime);
		}
		
		float verticalValue = Input.GetAxis ("Vertical");
		if(verticalValue != 0 && showHidePDA.pdaIsOpen){
			lastJoyMove = Time.time;
		}
	}

	//==================================================================
	// All buttons clicks are handled here.
	//==================================================================
	
	public virtual void OnClick ()
	{
		// Each name test runs in turn, but a GameObject has only one name, so at most one action
		// in this block fires. The PDA block below is checked separately and can also run on the
		// same click.
		if(global::mainMenu.showMainMenu || global::pauseMenu.showMenu){
			//========================================================
			// Main Menu
			//========================================================

			if(this.gameObject.name == "newGame"){
				mainMenu.StartCoroutine(mainMenu.ShowChapters());
			}
			
			//NEW GAME=======================
			
			if(this.gameObject.name == "1"){
				// Buttons named 1 to 20 each start that chapter. The coroutine runs on mainMenu,
				// so it belongs to that component and not to this button or to the GUI that is
				// deactivated next. Only chapter 1 passes true as the last argument.
				mainMenu.StartCoroutine(mainMenu.startNewChapter(1, true, true, true));
				mainMenuGUI.SetActiveRecursively(false);
			}
			
			if(this.gameObject.name == "2"){
				mainMenu.StartCoroutine(mainMenu.startNewChapter(2, true, false, false));
				mainMenuGUI.SetActiveRecursively(false);
			}				
			
			if(this.gameObject.name == "3"){
				mainMenu.StartCoroutine(mainMenu.startNewChapter(3, true, true, false));
				mainMenuGUI.SetActiveRecursively(false);
			}
			
			if(this.gameObject.name == "4"){
				mainMenu.StartCoroutine(mainMenu.startNewChapter(4, true, false, false));
				mainMenuGUI.SetActiveRecursively(false);
			}
			
			if(this.gameObject.name == "5"){
				mainMenu.StartCoroutine(mainMenu.startNewChapter(5, true, false, false));
				mainMenuGUI.SetActiveRecursively(false);
			}
			
			if(this.gameObject.name == "6"){
				mainMenu.StartCoroutine(mainMenu.startNewChapter(6, true, false, false));
				mainMenuGUI.SetActiveRecursively(false);
			}
			
			if(this.gameObject.name == "7"){
				mainMenu.StartCoroutine(mainMenu.startNewChapter(7, true, true, false));
				mainMenuGUI.SetActiveRecursively(false);
			}
			
			if(this.gameObject.name == "8"){
				mainMenu.StartCoroutine(mainMenu.startNewChapter(8, true, false, false));
				mainMenuGUI.SetActiveRecursively(false);
			}
			
			if(this.gameObject.name == "9"){
				mainMenu.StartCoroutine(mainMenu.startNewChapter(9, true, true, false));
				mainMenuGUI.SetActiveRecursively(false);
			}
			
			if(this.gameObject.name == "10"){
				mainMenu.StartCoroutine(mainMenu.startNewChapter(10, true, false, false));
				mainMenuGUI.SetActiveRecursively(false);
			}
			
			if(this.gameObject.name == "11"){
				mainMenu.StartCoroutine(mainMenu.startNewChapter(11, true, true, false));
				mainMenuGUI.SetActiveRecursively(false);
			}
			
			if(this.gameObject.name == "12"){
				mainMenu.StartCoroutine(mainMenu.startNewChapter(12, true, false, false));
				mainMenuGUI.SetActiveRecursively(false);
			}
			
			if(this.gameObject.name == "13"){
				mainMenu.StartCoroutine(mainMenu.startNewChapter(13, true, true, false));
				mainMenuGUI.SetActiveRecursively(false);
			}
			
			if(this.gameObject.name == "14"){
				mainMenu.StartCoroutine(mainMenu.startNewChapter(14, true, false, false));
				mainMenuGUI.SetActiveRecursively(false);
			}
			
			if(this.gameObject.name == "15"){
				mainMenu.StartCoroutine(mainMenu.startNewChapter(15, true, false, false));
				mainMenuGUI.SetActiveRecursively(false);
			}
			
			if(this.gameObject.name == "16"){
				mainMenu.StartCoroutine(mainMenu.startNewChapter(16, true, true, false));
				mainMenuGUI.SetActiveRecursively(false);
			}
			
			if(this.gameObject.name == "17"){
				mainMenu.StartCoroutine(mainMenu.startNewChapter(17, true, false, false));
				mainMenuGUI.SetActiveRecursively(false);
			}
			
			if(this.gameObject.name == "18"){
				mainMenu.StartCoroutine(mainMenu.startNewChapter(18, true, false, false));
				mainMenuGUI.SetActiveRecursively(false);
			}
			
			if(this.gameObject.name == "19"){
				mainMenu.StartCoroutine(mainMenu.startNewChapter(19, true, false, false));
				mainMenuGUI.SetActiveRecursively(false);
			}
			
			if(this.gameObject.name == "20"){
				mainMenu.StartCoroutine(mainMenu.startNewChapter(20, true, true, false));
				mainMenuGUI.SetActiveRecursively(false);
			}
			
			//LOAD RESUME GAME================
			
			if(this.gameObject.name == "resumeGame"){
				mainMenu.StartCoroutine(mainMenu.ResumeSavedGame());
				mainMenuGUI.SetActiveRecursively(false);
			}
			
			//QUIT=======================
			
			if(this.gameObject.name == "quit"){
				
				//Save Settings
				ES2.Save(userPrefs.invertY, "lpPrefs.txt?tag=invertY");
				
				// Each path names a file plus a tag, so all settings share lpPrefs.txt and all
				// logs share lpSave.txt, each stored under its own key.
				ES2.Save(userPrefs.camAutoCenter, "lpPrefs.txt?tag=camAutoCenter");
				
				ES2.Save(userPrefs.highQuality, "lpPrefs.txt?tag=highQuality");
				
				// No langChoice entry is written while userPrefs.langChoice is null.
				if(userPrefs.langChoice != null)
					ES2.Save(userPrefs.langChoice, "lpPrefs.txt?tag=langChoice");
				
				//Save Logs
				string[] logs = (string[])logTracker.colLogs.ToBuiltin(typeof(string));
        		// Each log collection is saved as the built-in array that ToBuiltin produces,
        		// under its own tag.
        		ES2.Save(logs, "lpSave.txt?tag=colLogs");
				
				int[] logChapters = (int[])logTracker.colChap.ToBuiltin(typeof(int));
        		ES2.Save(logChapters, "lpSave.txt?tag=colChap");
				
				int[] logTypes = (int[])logTracker.colType.ToBuiltin(typeof(int));
        		ES2.Save(logTypes, "lpSave.txt?tag=colType");
				
				Debug.Log("Saved these logs: " + logTracker.colLogs);
				
				Debug.Log("Selected Quit");
				// Application.Quit does nothing in the editor, so there the log lines are the only
				// sign that this ran.
				Application.Quit();
			}
			
			//========================================================
			// Pause Menu Buttons
			//========================================================
			
			if(this.gameObject.name == "lastCheckpoint"){
				// The player is looked up again at click time instead of being taken from the
				// Start cache. The menu is hidden before the player's hitPoints are zeroed with
				// silentDeath set.
				player = GameObject.Find ("Player");
				pauseMenu.doHideMenu();
				((characterDamage)player.GetComponent("characterDamage")).hitPoints = 0;
				((characterDamage)player.GetComponent("characterDamage")).silentDeath = true;
			}

			//========================================================
			// Language Buttons
			//========================================================
			
			if(this.gameObject.name == "EN"){
				// The chosen language code is kept in userPrefs.langChoice, which the quit button
				// saves.
				Language.SwitchLanguage("EN");
				userPrefs.langChoice = "EN";
			}
			
			if(this.gameObject.name == "DE"){
				Language.SwitchLanguage("DE");
				userPrefs.langChoice = "DE";
			}
			
			if(this.gameObject.name == "RU"){
				Language.SwitchLanguage("RU");
				userPrefs.langChoice = "RU";
				
				//Need to update all fonts to Cryllic.
				UILabel[] Labels = (UILabel[])Object.FindObjectsOfType(typeof(UILabel));
				
				// FindObjectsOfType returns only active objects, so labels that are inactive at
				// this moment keep their old font.
				foreach ( UILabel label in Labels )
				{
					((UILabel)label.gameObject.GetComponent("UILabel")).font = cryllicFont;
				}
			}

		}
		
		//========================================================
		// PDA Top Menu
		//========================================================
		
		if(showHidePDA.pdaIsOpen){
			
			// The PDA tabs react only while the PDA is open, whatever the menu state. Each one
			// asks the showHidePDA component on masterController to switch windows.
			if(this.gameObject.name == "DocButton"){
				((showHidePDA)masterC.GetComponent("showHidePDA")).showDocWindow();
			}
			
			if(this.gameObject.name == "LogButton"){
				((showHidePDA)masterC.GetComponent("showHidePDA")).showLogWindow();
			}
			
			if(this.gameObject.name == "SciButton"){
				((showHidePDA)masterC.GetComponent("showHidePDA")).showSciWindow();
			}
			
		}
		
	}
	
	//==================================================================
	// Hover
	//================================================================== 
	
	public virtual void OnHover ()
	{
		// This runs only within 0.1 seconds of a vertical stick move, so mouse hovers do nothing.
		// With lastJoyMove at 10.00, a hover at 10.05 moves the panel and a hover at 10.20 does
		// not.
		if(this.gameObject.name == "ExpandBtn" && (Time.time < lastJoyMove + 0.1f)){
			//Move panel container.
			float panelContentHeight = -transform.parent.transform.localPosition.y;
			Vector3 panelPosition = transform.parent.parent.parent.transform.localPosition;
			panelPosition.y = panelContentHeight;
			transform.parent.parent.parent.transform.localPosition = panelPosition;
			
			//Move the clipping panel to match.
			float moveY = transform.parent.transform.localPosition.y;
			Vector4 clipRange = ((UIPanel)transform.parent.parent.parent.transform.gameObject.GetComponent("UIPanel")).clipRange;
			clipRange.y = moveY;
			((UIPanel)transform.parent.parent.parent.transform.gameObject.GetComponent("UIPanel")).clipRange = clipRange;
			
			//Reset the Scroll Bar on the panel.
			((UIDraggablePanel)transform.parent.parent.parent.transform.gameObject.GetComponent("UIDraggablePanel")).UpdateScrollbars(true);
		}
	}

	//==================================================================
	// Check Box
	//================================================================== 

	
	public virtual void OnActivate ( bool boxChecked  ){
		// These handlers only change userPrefs. The values reach disk when the quit button saves
		// them.
		if(this.gameObject.name == "invertLook"){
			userPrefs.invertY = boxChecked;
		}
		if(this.gameObject.name == "cameraAutoCenter"){
			userPrefs.camAutoCenter = boxChecked;
		}
		if(this.gameObject.name == "highQuality"){
			userPrefs.highQuality = boxChecked;
		}
	}
	
	
	//==================================================================
	// Have MouseOver button already
	//==================================================================

	public virtual IEnumerator MakeButtonActive (){
		yield return new WaitForSeconds(0.1f);
		print("button is active " + this.transform.gameObject.name);
		UICamera.selectedObject = this.transform.gameObject;
	}
}
