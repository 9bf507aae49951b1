/*
 * The player's oxygen supply, a component on /Player. Triggers post requests through its flags:
 * lowOxStart (lowOxygen) begins the low-oxygen state, which slows the player to a staggering walk
 * and lets the remaining oxygen run down; lowOxStop (giveOxygen's refill) ends it; killNow
 * (instantOxDeath), or running out, kills the player through characterDamage.
 */
using System;
using UnityEngine;

[Serializable]
public class oxygenLevels : MonoBehaviour
{
    [HideInInspector]
    public bool lowOxActive;
    [HideInInspector]
    public bool lowOxStart;
    [HideInInspector]
    public bool lowOxStop;
    [HideInInspector]
    public bool killNow;
    // Seconds of oxygen left once the supply runs low.
    public float lowOxTime = 120.0f;
    private float oxygenLeft;
    private GameObject player;

    public virtual void Start()
    {
        player = GameObject.Find("/Player");
    }

    public virtual void Update()
    {
        if (lowOxStart)
        {
            lowOxStart = false;
            oxygenLeft = lowOxTime;
            (player.GetComponent("LPThirdPersonController") as LPThirdPersonController).walkOnly = true;
            (player.GetComponent("LPThirdPersonController") as LPThirdPersonController).staggering = true;
        }
        if (lowOxStop)
        {
            lowOxStop = false;
            lowOxActive = false;
        }
        if (lowOxActive)
        {
            oxygenLeft -= Time.deltaTime;
            if (!(oxygenLeft > 0))
            {
                killNow = true;
            }
        }
        if (killNow)
        {
            killNow = false;
            lowOxActive = false;
            (player.GetComponent("LPThirdPersonController") as LPThirdPersonController).staggering = false;
            (player.GetComponent("characterDamage") as characterDamage).hitPoints = 0;
        }
    }
}
