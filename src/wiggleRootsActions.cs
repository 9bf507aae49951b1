/*
 * Stops this object's animation at start and plays `idleWiggles` after a random delay of 0 to 7
 * seconds, so separate copies start at different times.
 */
using System;
using System.Collections;
using Boo.Lang;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class wiggleRootsActions : MonoBehaviour
{
    public virtual void Start()
    {
        animation.Stop();
        StartCoroutine_Auto(RandomStart());
    }

    public virtual void Update()
    {
    }

    public virtual IEnumerator RandomStart()
    {
        yield return new WaitForSeconds(UnityEngine.Random.Range(0f, 7f));
        animation.Play("idleWiggles");
    }

}
