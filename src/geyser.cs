/*
 * Water geyser that lifts the player while its big flow is on and trades flow with a linked
 * geyser. A Pushable object entering the trigger turns this geyser's big flow off and the
 * connectedGeyser's on, and leaving reverses the swap. EnableBigWater and DisableBigWater keep
 * bigWaterFlow, the audio volume and the active emitters in step, and OnTriggerStay reads that
 * flag.
 */
using System;
using UnityEngine;

[Serializable]
public class geyser : MonoBehaviour
{
    private GameObject player;
    private CharacterController controller;
    private float curRatio;
    private float geyserHeight;
    public float speedFactor;
    public float xMovement;
    public float yMovement;
    public float zMovement;
    public bool bigWaterFlow;
    private Transform bigWater;
    private Transform smallWater;
    private Component[] bigParticles;
    private Component[] smallParticles;
    public GameObject connectedGeyser;

    public geyser()
    {
        speedFactor = 20;
        yMovement = 3;
    }

    public virtual void Start()
    {
        player = GameObject.Find("/Player");
        controller = player.GetComponent(typeof(CharacterController)) as CharacterController;
        // Half the y scale, used both to scale the lift ratio and to divide the distance in it.
        geyserHeight = transform.localScale.y / 2;
        // Start requires child objects named bigWater and smallWater.
        bigWater = transform.Find("bigWater");
        smallWater = transform.Find("smallWater");
        bigParticles = bigWater.gameObject.GetComponentsInChildren(typeof(ParticleEmitter));
        smallParticles = smallWater.gameObject.GetComponentsInChildren(typeof(ParticleEmitter));
        // Applies the inspector's starting flow state to the emitters and the volume.
        if (bigWaterFlow)
        {
            EnableBigWater();
        }
        else
        {
            DisableBigWater();
        }
    }

    public virtual void Update()
    {
    }

    public virtual void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Pushable")
        {
            // connectedGeyser must be set and must carry a geyser component for the swap to work.
            DisableBigWater();
            (connectedGeyser.GetComponent("geyser") as geyser).EnableBigWater();
        }
    }

    public virtual void OnTriggerStay(Collider other)
    {
        if (other.gameObject.name == "Player")
        {
            if (bigWaterFlow)
            {
                // Example: a y scale of 10 gives geyserHeight 5. At distance 2.5 the ratio is 5 -
                // 0.5 = 4.5, so with speedFactor 20 and yMovement 3 the player moves 270 ×
                // deltaTime along local y. Translate works in the player's local space by default.
                curRatio = geyserHeight - (Vector3.Distance(transform.position, player.transform.position) / geyserHeight);
                controller.transform.Translate(new Vector3(xMovement, yMovement, zMovement) * (curRatio * speedFactor) * Time.deltaTime);
                (player.GetComponent("LPThirdPersonController") as LPThirdPersonController).falling = true;
                (player.GetComponent("LPThirdPersonController") as LPThirdPersonController).geyserFall = true;
            }
        }
    }

    public virtual void OnTriggerExit(Collider other)
    {
        // On exit only geyserFall is cleared; falling stays as OnTriggerStay set it.
        if (other.gameObject.name == "Player")
        {
            (player.GetComponent("LPThirdPersonController") as LPThirdPersonController).geyserFall = false;
        }
        if (other.gameObject.tag == "Pushable")
        {
            EnableBigWater();
            (connectedGeyser.GetComponent("geyser") as geyser).DisableBigWater();
        }
    }

    public virtual void EnableBigWater()
    {
        bigWaterFlow = true;
        // The big flow plays louder: 0.9, against 0.25 when it is off.
        audio.volume = 0.9f;
        for (int i = 0, count = bigParticles.Length; i < count; ++i)
        {
            bigParticles[i].gameObject.particleEmitter.emit = true;
        }
        for (int i = 0, count = smallParticles.Length; i < count; ++i)
        {
            smallParticles[i].gameObject.particleEmitter.emit = false;
        }
    }

    public virtual void DisableBigWater()
    {
        bigWaterFlow = false;
        audio.volume = 0.25f;
        for (int i = 0, count = bigParticles.Length; i < count; ++i)
        {
            bigParticles[i].gameObject.particleEmitter.emit = false;
        }
        for (int i = 0, count = smallParticles.Length; i < count; ++i)
        {
            smallParticles[i].gameObject.particleEmitter.emit = true;
        }
    }

    public virtual void Main()
    {
    }
}
