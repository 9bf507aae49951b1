/*
 * Lava fountain built like the geyser but lethal: entering while its big flow is on zeroes the
 * player's hit points and sets fire-death flags. A Pushable object resting in the trigger shuts
 * this fountain's big flow, starts the connectedGeyser's, and removes both the object's rigidbody
 * and this fountain's collider, so the swap happens only once. Turning a fountain's flow on can
 * also play a tower's collapse animation.
 */
using System;
using UnityEngine;

[Serializable]
public class lavaFountain : MonoBehaviour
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
    public AudioClip dieSound;
    public AudioClip towerSound;
    public bool collapseTower;
    public Transform towerToCollapse;

    public lavaFountain()
    {
        speedFactor = 20;
        yMovement = 3;
    }

    public virtual void Start()
    {
        player = GameObject.Find("/Player");
        controller = player.GetComponent(typeof(CharacterController)) as CharacterController;
        geyserHeight = transform.localScale.y / 2;
        bigWater = transform.Find("bigWater");
        smallWater = transform.Find("smallWater");
        bigParticles = bigWater.gameObject.GetComponentsInChildren(typeof(ParticleEmitter));
        smallParticles = smallWater.gameObject.GetComponentsInChildren(typeof(ParticleEmitter));
        // If bigWaterFlow and collapseTower both start true, the tower falls as soon as the level
        // loads, because Start goes through EnableBigWater.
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
        if (other.gameObject.name == "Player")
        {
            // Death is applied through fields on characterDamage, with explosiveBlast zeroed along
            // with the hit points.
            if (bigWaterFlow)
            {
                (player.GetComponent("characterDamage") as characterDamage).explosiveBlast = 0;
                (player.GetComponent("characterDamage") as characterDamage).hitPoints = 0;
                (player.GetComponent("characterDamage") as characterDamage).silentDeath = true;
                (player.GetComponent("characterDamage") as characterDamage).fireDeath = true;
                // dieSound is optional; when set, the clip plays at half volume at the fountain.
                if (dieSound)
                {
                    AudioSource.PlayClipAtPoint(dieSound, transform.position, 0.5f);
                }
            }
        }
    }

    public virtual void OnTriggerStay(Collider other)
    {
        if (other.gameObject.tag == "Pushable")
        {
            // OnTriggerStay fires every physics step, so the bigWaterFlow check limits the swap to
            // a single run.
            if (bigWaterFlow)
            {
                DisableBigWater();
                (connectedGeyser.GetComponent("lavaFountain") as lavaFountain).EnableBigWater();
                // Removing the rigidbody stops physics from moving the pushed object. Destroying
                // this object's collider removes the trigger that kills the player and watches for
                // pushables.
                Destroy(other.gameObject.rigidbody);
                Destroy(collider);
            }
        }
    }

    public virtual void OnTriggerExit(Collider other)
    {
        if (other.gameObject.tag == "Pushable")
        {
            EnableBigWater();
            (connectedGeyser.GetComponent("lavaFountain") as lavaFountain).DisableBigWater();
        }
    }

    public virtual void EnableBigWater()
    {
        bigWaterFlow = true;
        // Lava volumes are 0.4 when the flow is on and 0.2 when it is off.
        audio.volume = 0.4f;
        for (int i = 0, count = bigParticles.Length; i < count; ++i)
        {
            bigParticles[i].gameObject.particleEmitter.emit = true;
        }
        for (int i = 0, count = smallParticles.Length; i < count; ++i)
        {
            smallParticles[i].gameObject.particleEmitter.emit = false;
        }
        // This runs on every call, so each time this fountain's flow turns on, towerSound and the
        // collapse start again. towerToCollapse must be set whenever collapseTower is.
        if (collapseTower)
        {
            if (towerSound)
            {
                AudioSource.PlayClipAtPoint(towerSound, transform.position, 1f);
            }
            // The fall plays at 0.4 speed, and ClampForever holds the last frame so the tower
            // stays down.
            towerToCollapse.gameObject.animation["electricTowerFallOver"].speed = 0.4f;
            towerToCollapse.gameObject.animation["electricTowerFallOver"].wrapMode = WrapMode.ClampForever;
            towerToCollapse.gameObject.animation.Play("electricTowerFallOver");
        }
    }

    public virtual void DisableBigWater()
    {
        bigWaterFlow = false;
        audio.volume = 0.2f;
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
