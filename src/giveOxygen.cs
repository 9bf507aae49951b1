/*
 * Trigger that refills the player's oxygen when the player enters. If oxygenLevels reports
 * lowOxActive, it sets lowOxStop, posts a restored alert, deactivates each object in
 * disableObjects, clears walkOnly and staggering on the controller, and records the time.
 * Otherwise it posts a nominal alert, held back for 25 seconds after a refill. Unless canReUse is
 * set, the component destroys itself after a refill.
 */
using System;
using UnityEngine;
[Serializable]
public class giveOxygen : MonoBehaviour
{
    GameObject player;
    GameObject robotArm;
    GameObject mcCamera;
    public AudioClip gasFillUpSound;
    float lastFillUp;
    public GameObject[] disableObjects;
    public bool canReUse;
    public virtual void  Start ()
    {
        player = GameObject.Find("/Player");
        robotArm = GameObject.Find("/Player/robotArm");
        mcCamera = GameObject.Find("/MasterCameraRig");
    }

    public virtual void  Update ()
    {
    }

    public virtual void  OnTriggerEnter ( Collider other  )
    {
        if (other.gameObject.name == "Player")
        {
            if (((oxygenLevels)player.GetComponent("oxygenLevels")).lowOxActive)
            {
                ((oxygenLevels)player.GetComponent("oxygenLevels")).lowOxStop = true;
                alertMsg.alertMessage = Language.Get("ox_restored", "alerts");
                alertMsg.showAlert = true;
                if (disableObjects != null)
                {
                    foreach (GameObject currentObj in disableObjects)
                    {
                        currentObj.SetActiveRecursively(false);
                    }
                }
                ((LPThirdPersonController)player.GetComponent("LPThirdPersonController")).walkOnly = false;
                ((LPThirdPersonController)player.GetComponent("LPThirdPersonController")).staggering = false;
                if (!canReUse)
                {
                    Destroy(this);
                }
                // Destroy is carried out at the end of the frame, so this time stamp is still
                // recorded after the call above.
                lastFillUp = Time.time;
            }
            else
            {
                // Example: a refill at time 100 sets lastFillUp to 100, so entering at 120 (120 <=
                // 125) shows nothing and entering at 126 shows the nominal alert; lastFillUp
                // starts at 0, so the first 25 seconds of play are also quiet.
                if (!(Time.time <= (lastFillUp + 25)))
                {
                    alertMsg.alertMessage = Language.Get("ox_nominal", "alerts");
                    alertMsg.showAlert = true;
                }
            }
        }
    }

    public virtual void  playGasSound ()
    {
        AudioSource.PlayClipAtPoint(gasFillUpSound, transform.position, 0.5f);
    }
}
