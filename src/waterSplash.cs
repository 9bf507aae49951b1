/*
 * Destroys the GameObject it is on two seconds after Start, so each spawned copy removes itself.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[Serializable]
public class waterSplash : MonoBehaviour
{
    public void Start()
    {
        UnityEngine.Object.Destroy(gameObject, 2);
    }
}
