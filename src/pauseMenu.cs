using System;
using UnityEngine;
[Serializable]
public partial class pauseMenu : MonoBehaviour
{
    [NonSerialized]
    public static bool showMenu;
    [NonSerialized]
    public static bool pauseEnabled;
    bool camEnabled;
    bool moveEnabled;
    GameObject mcCamera;
    GameObject player;
    GameObject aelita;
    GameObject masterC;
    GameObject mainMenuGUI;
    GameObject backgroundBlend;
    public GameObject lastCheckpointBtn;
    public GameObject resumeBtn;
    public virtual void  Start ()
    {
        // showMenu is static, so it keeps its value across scene loads; clear it here so a new
        // scene starts unpaused.
        showMenu = false;
        mcCamera = GameObject.Find("/MasterCameraRig");
        player = GameObject.Find("Player");
        aelita = GameObject.Find("/Aelita");
        masterC = GameObject.Find("/masterController");
        mainMenuGUI = GameObject.Find("mainMenuGUI/Camera");
        backgroundBlend = GameObject.Find("mainMenuGUI/Camera/Anchor/mainPanel/backgroundBlend");
    }

    public virtual void  Update ()
    {
        // Each press flips the menu state, so Escape and Start both open and close the same menu.
        // Pausing works only while pauseEnabled: from a chapter's load on, except during a death.
        if ((Input.GetKeyDown("escape") || Input.GetButtonDown("Start")) && pauseEnabled)
        {
            if (!showMenu)
            {
                // doShowMenu runs as a coroutine, but the flag is set at once, so a second press
                // on the next frame already hides the menu.
                StartCoroutine(doShowMenu());
                showMenu = true;
            }
            else
            {
                doHideMenu();
                showMenu = false;
            }
        }
    }
}
