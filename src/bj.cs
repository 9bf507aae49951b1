/*
 * On the Player object entering the trigger, applies up to three actions to the targets: doTumble
 * on each physicsActions, and playing or stopping each target's particle system. The component
 * then waits for reactivate, unless a particle flag was set, in which case it removes itself.
 */
using UnityEngine;

[System.Serializable]
public class bj : MonoBehaviour
{
    public GameObject player;
    public GameObject[] targets;
    private bool event1Enabled;
    public bool enablePhysics;
    public bool enableParticles;
    public bool disableParticles;

    public bj()
    {
        event1Enabled = true;
        enablePhysics = true;
    }

    public virtual void Start()
    {
        player = GameObject.Find("/Player");
    }

    public virtual void activateObjects()
    {
        if (enablePhysics)
        {
            for (int i = 0; i < targets.Length; i++)
            {
                (targets[i].GetComponent("physicsActions") as physicsActions).doTumble();
            }
        }
        if (enableParticles)
        {
            for (int i = 0; i < targets.Length; i++)
            {
                targets[i].transform.particleSystem.Play();
            }
            // Destroy takes effect after this frame, so the later steps still run; with both
            // particle flags set, particles are started and then stopped in one call.
            Destroy(this);
        }
        if (disableParticles)
        {
            for (int i = 0; i < targets.Length; i++)
            {
                targets[i].transform.particleSystem.Stop();
            }
            Destroy(this);
        }
        event1Enabled = false;
    }

    public virtual void OnTriggerEnter(Collider other)
    {
        if ((other.gameObject.name == "Player") && event1Enabled)
        {
            this.activateObjects();
        }
    }

    public virtual void reactivate()
    {
        event1Enabled = true;
    }

    public virtual void Main()
    {
    }
}
