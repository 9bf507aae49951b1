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

    /// <summary>
    /// The flags are independent and are checked in order. With both particle flags set, Play and
    /// then Stop run in the same call.
    /// </summary>
    public virtual void activateObjects()
    {
        if (enablePhysics)
        {
            // Every target needs a physicsActions component.
            int i = 0;
            GameObject[] physicsTargets = targets;
            for (int j = physicsTargets.Length; i < j; i++)
            {
                (physicsTargets[i].GetComponent("physicsActions") as physicsActions).doTumble();
            }
        }
        if (enableParticles)
        {
            int i = 0;
            GameObject[] particleTargets = targets;
            for (int j = particleTargets.Length; i < j; i++)
            {
                // Every target needs a ParticleSystem here, or this throws.
                particleTargets[i].transform.particleSystem.Play();
            }
            // Destroy is deferred, so the blocks below still run in this call. This component is
            // gone by the next trigger, and reactivate() cannot revive it.
            Destroy(this);
        }
        if (disableParticles)
        {
            int i = 0;
            GameObject[] stopTargets = targets;
            for (int j = stopTargets.Length; i < j; i++)
            {
                stopTargets[i].transform.particleSystem.Stop();
            }
            Destroy(this);
        }
        // In physics-only mode, this is what blocks further triggers until reactivate() is called.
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
