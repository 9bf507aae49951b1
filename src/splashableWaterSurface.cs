/*
 * A water trigger that spawns splash prefabs at the surface height for the player and for objects
 * tagged "Pushable". It also runs a splash sound on the player's splashSound child. OnTriggerEnter
 * and OnTriggerStay start the MakeSplash coroutine, which spawns the splashes, starts the sound at
 * volume 0.7 and sets soundPlaying. Update clears soundPlaying once the player is neither moving
 * fast nor falling, then fades the volume out. nextSplashTime spaces the repeated splashes made
 * while the player runs.
 */
using System;
using System.Collections;
using UnityEngine;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[Serializable]
public class splashableWaterSurface : MonoBehaviour
{
    GameObject player;
    public Transform footSplash;
    public Transform bigSplash;
    private Transform splashInstance;
    private Component[] footSplashParticles;
    private float nextSplashTime;
    private Vector3 splashLocation;
    private GameObject splashSound;
    /// <summary>
    /// Shared flag: MakeSplash sets it, and Update or OnTriggerExit clears it, which starts the
    /// volume fade.
    /// </summary>
    private bool soundPlaying;
    private Component controllerScript;
    private float charSpeed;
    private float vertSpeed;
    private Transform targetObj;

    public void Start()
    {
        player = GameObject.Find("/Player");
        splashSound = GameObject.Find("/Player/splashSound");
    }

    public void Update()
    {
        if (soundPlaying)
        {
            charSpeed = (player.GetComponent("LPThirdPersonController") as LPThirdPersonController).moveSpeed;
            vertSpeed = (player.GetComponent("LPThirdPersonController") as LPThirdPersonController).verticalSpeed;
            // Stops when moveSpeed is below 3 and verticalSpeed is above -1, meaning the player is
            // neither running nor falling.
            if (!(charSpeed >= 3) && !(vertSpeed <= -1))
            {
                soundPlaying = false;
            }
        }
        // Volume drops 1 per second without stopping the source. From 0.7 it reaches 0 in about
        // 0.7 s.
        if (!soundPlaying && !(splashSound.audio.volume <= 0))
        {
            splashSound.audio.volume = splashSound.audio.volume - Time.deltaTime;
        }
    }

    public void OnTriggerStay(Collider other)
    {
        if (other.gameObject.name == "Player")
        {
            charSpeed = (player.GetComponent("LPThirdPersonController") as LPThirdPersonController).moveSpeed;
            // While the player runs through the water, splashes repeat at most once every 0.15 s,
            // the gap set through nextSplashTime.
            if (!(charSpeed <= 3) && !(Time.time <= nextSplashTime))
            {
                StartCoroutine(MakeSplash("player"));
            }
        }
    }

    public void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.name == "Player")
        {
            // Entering always splashes, at any speed; after that, OnTriggerStay adds splashes only
            // above speed 3.
            StartCoroutine(MakeSplash("player"));
        }
        if (other.gameObject.tag == "Pushable")
        {
            targetObj = other.transform;
            StartCoroutine(MakeSplash("pushableObject"));
        }
    }

    public void OnTriggerExit(Collider other)
    {
        if (other.gameObject.name == "Player")
        {
            soundPlaying = false;
        }
    }

    public IEnumerator MakeSplash(object splashSource)
    {
        if (RuntimeServices.EqualityOperator(splashSource, "player"))
        {
            if (footSplash)
            {
                // x and z come from the player and y from this water object, so the splash sits on
                // the surface under the player.
                splashLocation = new Vector3(player.transform.position.x, transform.position.y, player.transform.position.z);
                splashInstance = (Instantiate(footSplash, splashLocation, player.transform.rotation) as Transform);
                // Collects the legacy ParticleEmitter components of the newly spawned instance,
                // replacing any earlier list.
                footSplashParticles = splashInstance.gameObject.GetComponentsInChildren(typeof(ParticleEmitter));
            }
            if (!soundPlaying)
            {
                splashSound.audio.Play();
                splashSound.audio.volume = 0.7f;
                soundPlaying = true;
            }
            for (int i = 0; i < footSplashParticles.Length; i++)
            {
                footSplashParticles[i].gameObject.particleEmitter.emit = true;
            }
            // Blocks OnTriggerStay from starting another splash for 0.15 s.
            nextSplashTime = Time.time + (0.15f);
        }
        if (RuntimeServices.EqualityOperator(splashSource, "pushableObject"))
        {
            if (bigSplash)
            {
                var splashCount = 0;
                // Spawns three big splashes, one per frame. Each is offset by one random value
                // from 1 to 2, added to both x and z, e.g. 1.5 puts it 1.5 units along each axis.
                while (splashCount < 3)
                {
                    var randomOffset = UnityEngine.Random.Range(1f, 2f);
                    splashLocation = new Vector3(targetObj.position.x + (randomOffset), transform.position.y, targetObj.position.z + (randomOffset));
                    splashInstance = (Instantiate(bigSplash, splashLocation, targetObj.rotation) as Transform);
                    footSplashParticles = splashInstance.gameObject.GetComponentsInChildren(typeof(ParticleEmitter));
                    yield return null;
                    splashCount++;
                }
            }
            if (!soundPlaying)
            {
                splashSound.audio.Play();
                splashSound.audio.volume = 0.7f;
                soundPlaying = true;
            }
            // footSplashParticles now holds only the last of the three instances' emitters, so
            // only those are switched on here.
            for (int k = 0; k < footSplashParticles.Length; k++)
            {
                footSplashParticles[k].gameObject.particleEmitter.emit = true;
            }
            yield return new WaitForSeconds(1);
        }
    }
}
