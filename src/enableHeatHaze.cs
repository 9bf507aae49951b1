/*
 * Sets the static MasterCamera.heatHaze flag while the object named "Player" is inside this
 * trigger, and clears it when the player leaves.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[Serializable]
public class enableHeatHaze : MonoBehaviour
{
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
            MasterCamera.heatHaze = true;
        }
    }

    public void OnTriggerExit(Collider other)
    {
        if (other.gameObject.name == "Player")
        {
            MasterCamera.heatHaze = false;
        }
    }
}
