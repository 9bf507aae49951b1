/*
 * Plays a root-girl assembly when the player touches this trigger. The collider is removed, the
 * sound and the sped-up assemble animation start, and 3.8 s later the DustParticles child begins
 * emitting.
 */
using System;
using UnityEngine;

[Serializable]
public class rootGirlTrap : MonoBehaviour
{
    public rootGirlTrap()
    {
    }

    public virtual void Start()
    {
        dustParticles = transform.Find("DustParticles");
        // Assembly plays at 1.1× speed, and the other two clips are set to loop.
        transform.gameObject.animation["RootGirlAssembleFast"].speed = 1.1f;
        transform.gameObject.animation["RootGirlComeSlowly"].wrapMode = WrapMode.Loop;
        transform.gameObject.animation["RootGirlStanding"].wrapMode = WrapMode.Loop;
    }

    public virtual void Update()
    {
    }

    public virtual void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.name == "Player")
        {
            StartCoroutine(rootGirlTransform());
        }
    }

    public virtual System.Collections.IEnumerator rootGirlTransform()
    {
        Destroy(collider);
        audio.Play();
        gameObject.animation.Play("RootGirlAssembleFast");
        yield return new WaitForSeconds(3.80f);
        dustParticles.gameObject.particleEmitter.emit = true;
    }

    private Transform dustParticles;
}
