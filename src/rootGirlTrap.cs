using System;
using UnityEngine;

// Token: 0x020002B4 RID: 692
[Serializable]
public class rootGirlTrap : MonoBehaviour
{
    // Token: 0x06000F2A RID: 3882 RVA: 0x00004EEA File Offset: 0x000030EA
    public rootGirlTrap()
    {
    } // constructor

    // Token: 0x06000F2D RID: 3885 RVA: 0x00038CE0 File Offset: 0x00036EE0
    public virtual void Start()
    {
        // Cached once; rootGirlTransform dereferences it 3.8 s after the player enters, so a child
        // named DustParticles must exist.
        dustParticles = transform.Find("DustParticles");
        // Speed 1.1 plays the assemble clip 10% faster than authored.
        transform.gameObject.animation["RootGirlAssembleFast"].speed = 1.1f;
        transform.gameObject.animation["RootGirlComeSlowly"].wrapMode = WrapMode.Loop;
        transform.gameObject.animation["RootGirlStanding"].wrapMode = WrapMode.Loop;
    } // Start

    // Token: 0x06000F2E RID: 3886 RVA: 0x000020FB File Offset: 0x000002FB
    public virtual void Update()
    {
    } // Update

    // Token: 0x06000F2F RID: 3887 RVA: 0x00038D80 File Offset: 0x00036F80
    public virtual void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.name == "Player")
        {
            StartCoroutine(rootGirlTransform());
        } // if
    } // OnTriggerEnter

    // Token: 0x06000F2F RID: 3887 RVA: 0x00038DB4 File Offset: 0x00036FB4
    public virtual System.Collections.IEnumerator rootGirlTransform()
    {
        // Removing the collider first stops further OnTriggerEnter calls from this trigger, so the
        // sequence runs once.
        Destroy(collider);
        audio.Play();
        gameObject.animation.Play("RootGirlAssembleFast");
        // Dust starts 3.8 s after the assemble clip begins.
        yield return new WaitForSeconds(3.80f);
        dustParticles.gameObject.particleEmitter.emit = true;
    } // rootGirlTransform

    // Token: 0x04000B2C RID: 2860
    private Transform dustParticles;
} // rootGirlTrap
