using System.Collections;
using UnityEngine;

/// <summary>
/// Showing and hiding the pause menu (the rest of the class is in pauseMenu.cs). Showing stops
/// the game and puts the menu GUI up with the last-checkpoint and resume buttons; hiding gives back
/// the camera and player movement only if they were on when the menu opened.
/// </summary>
public partial class pauseMenu
{
    public virtual IEnumerator doShowMenu ()
    {
        // The chapter scene's objects did not exist when Start ran in the opening scene.
        mcCamera = GameObject.Find("/MasterCameraRig");
        player = GameObject.Find("Player");
        aelita = GameObject.Find("/Aelita");
        camEnabled = ((Behaviour)mcCamera.GetComponent("MasterCamera")).enabled;
        ((Behaviour)mcCamera.GetComponent("MasterCamera")).enabled = false;
        ((Behaviour)mcCamera.GetComponent("MCScroll")).enabled = false;
        moveEnabled = !((LPThirdPersonController)player.GetComponent("LPThirdPersonController")).Frozen;
        ((LPThirdPersonController)player.GetComponent("LPThirdPersonController")).Frozen = true;
        Screen.lockCursor = false;
        mainMenuGUI.SetActiveRecursively(true);
        // As in the main menu, only the chapters with a collected entry are offered.
        foreach (UIButtonKeys key in ((mainMenu)masterC.GetComponent("mainMenu")).chapBtnKeys) key.gameObject.SetActiveRecursively(false);
        StartCoroutine(((mainMenu)masterC.GetComponent("mainMenu")).ShowChapters());
        // The paused scene shows behind the menu instead of the title background.
        backgroundBlend.active = false;
        lastCheckpointBtn.SetActiveRecursively(true);
        resumeBtn.SetActiveRecursively(ES2.Exists("lpSave.txt?tag=curChap"));
        // One frame for the menu to come up before time stops.
        yield return null;
        Time.timeScale = 0;
    }

    public virtual void doHideMenu ()
    {
        Time.timeScale = 1;
        showMenu = false;
        mainMenuGUI.SetActiveRecursively(false);
        if (camEnabled)
        {
            ((Behaviour)mcCamera.GetComponent("MasterCamera")).enabled = true;
            ((Behaviour)mcCamera.GetComponent("MCScroll")).enabled = true;
        }
        if (moveEnabled)
        {
            ((LPThirdPersonController)player.GetComponent("LPThirdPersonController")).Frozen = false;
        }
        Screen.lockCursor = true;
    }
}
