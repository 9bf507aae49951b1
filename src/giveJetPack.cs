/*
 * Trigger component that, when an object named "Player" enters, sets canJet on the player's
 * LPThirdPersonController to the value of sw, posts a localized fuel or depleted alert through
 * alertMsg unless hideAlert is set, and then removes itself.
 */
using System;
using UnityEngine;
[Serializable]
public class giveJetPack : MonoBehaviour
{
    GameObject player;
    public bool sw = true;
    public bool hideAlert;
    public virtual void  Start ()
    {
        player = GameObject.Find("/Player");
    }

    public virtual void  Update ()
    {
    }

    public virtual void  OnTriggerEnter ( Collider other  )
    {
        if (other.gameObject.name == "Player")
        {
            if (sw)
            {
                ((LPThirdPersonController)player.GetComponent("LPThirdPersonController")).canJet = true;
                if (!hideAlert)
                {
                    alertMsg.alertMessage = Language.Get("jetpack_fuel", "alerts");
                    alertMsg.showAlert = true;
                }
                // Destroy(this) removes only this component, not its game object, so each trigger
                // acts once; the else branch does the same after taking the jetpack away.
                Destroy(this);
            }
            else
            {
                ((LPThirdPersonController)player.GetComponent("LPThirdPersonController")).canJet = false;
                if (!hideAlert)
                {
                    alertMsg.alertMessage = Language.Get("jetpack_depleted", "alerts");
                    alertMsg.showAlert = true;
                }
                Destroy(this);
            }
        }
    }
}
