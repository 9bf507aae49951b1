/*
 * When the object named "Player" enters, plays every ParticleSystem on this object and its
 * children, and its own AudioSource if present.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[Serializable]
public class particlesTrigger : MonoBehaviour
{
    Component[] particleObjects;

    public void Start()
    {
    }

    public void Update()
    {
    }

    public void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.name == "Player")
        {
            // Gathered again on each entry, so every entry restarts all systems, including ones
            // added since.
            particleObjects = transform.gameObject.GetComponentsInChildren(typeof(ParticleSystem));
            for (int i = 0; i < particleObjects.Length; i++)
            {
                (particleObjects[i] as ParticleSystem).Play();
            }
            if (this.audio)
            {
                this.audio.Play();
            }
        }
    }
}
