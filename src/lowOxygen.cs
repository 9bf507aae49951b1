/*
 * When the player first enters this trigger, this switches on the low-oxygen state in the player's
 * oxygenLevels component and shows a localized alert, then removes itself so it runs only once.
 */
using System;
using UnityEngine;

[Serializable]
public class lowOxygen : MonoBehaviour
{
    private GameObject player;

    public virtual void Start()
    {
        player = GameObject.Find("/Player");
    }

    public virtual void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.name == "Player")
        {
            (player.GetComponent("oxygenLevels") as oxygenLevels).lowOxActive = true;
            (player.GetComponent("oxygenLevels") as oxygenLevels).lowOxStart = true;
            alertMsg.alertMessage = Language.Get("objective_lowox", "alerts");
            alertMsg.showAlert = true;
            // Destroys only this component; the trigger object stays in the scene.
            UnityEngine.Object.Destroy(this);
        }
    }

    public virtual void Main()
    {
    }
}
