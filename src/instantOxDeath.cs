/*
 * Kills the player on entry by setting killNow on oxygenLevels, but only after lowOxActive has
 * been set, as lowOxygen's trigger does.
 */
using System;
using UnityEngine;

[Serializable]
public class instantOxDeath : MonoBehaviour
{
    private GameObject player;

    public virtual void Start()
    {
        player = GameObject.Find("/Player");
    }

    public virtual void OnTriggerEnter(Collider other)
    {
        if ((other.gameObject.name == "Player") && (player.GetComponent("oxygenLevels") as oxygenLevels).lowOxActive)
        {
            (player.GetComponent("oxygenLevels") as oxygenLevels).killNow = true;
        }
    }

    public virtual void Main()
    {
    }
}
