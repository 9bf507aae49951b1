using System;
using UnityEngine;
[Serializable]
public class simpleHUD : MonoBehaviour
{
    public GUISkin hudSkin;
    [NonSerialized]
    public static bool showHUD;
    [NonSerialized]
    public static string hudMessage;
    [NonSerialized]
    public static float msgTime = 20f;
    [NonSerialized]
    public static bool silentHUD;
    float msgTimer = 0;
    GameObject camera1;
    public AudioClip alertSound;
    public virtual void  Start ()
    {
        camera1 = GameObject.Find("/MasterCameraRig/MC.LocationAdjustment/MC.StraferPoint/MC.RotationPoint/MC.Scroller/MC.Camera");
    }

    public virtual void  OnGUI ()
    {
        GUI.skin = hudSkin;
        if (showHUD)
        {
            // msgTimer is 0 only on the first pass of a message, so the alert sounds once.
            // silentHUD suppresses it only on that pass.
            if (msgTimer == 0 && ((bool)alertSound) && !silentHUD)
            {
                AudioSource.PlayClipAtPoint(alertSound, camera1.transform.position, 0.4f);
            }
            int width = Screen.width / 2;
            int height = Screen.height / 2;
            // The label starts at 10% of the screen width and 80% of the height.
            GUI.Label(new Rect(Screen.width * 0.1f, Screen.height * 0.8f, Screen.width * 0.9f, Screen.height * 0.95f), hudMessage);
            if (msgTimer > msgTime)
            {
                showHUD = false;
                msgTimer = 0;
                msgTime = 20f;
            }
            else if (Event.current.type == EventType.Repaint)
            {
                // OnGUI runs for layout and repaint; the time is counted once a frame.
                msgTimer += Time.deltaTime;
            }
            // silentHUD is put back to its default after every pass and msgTime once the message
            // ends, so callers set them at the same time as showHUD.
            silentHUD = false;
        }
    }
}
