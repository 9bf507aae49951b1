/*
 * Runs a scripted camera move while the player is inside this trigger. On entry it disables the
 * rig's MasterCamera and MCScroll components, and the rig then rises while facing the player. On
 * exit it moves the rig back to the player and re-enables both components with fixed settings.
 * startEvent1 and endEvent1 are public, and endEvent1 relies on startEvent1 having disabled those
 * components first.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class wanderingCamera : MonoBehaviour
{
    private GameObject mcCamera;
    private GameObject camera1;
    private GameObject rotationObject;
    private GameObject scroller;
    private GameObject player;
    private GameObject robotArm;
    private Vector3 startHeight;
    private float slewSpeed;
    private bool event1Active;

    public wanderingCamera()
    {
        slewSpeed = 1;
    }

    public virtual void Start()
    {
        mcCamera = GameObject.Find("/MasterCameraRig");
        camera1 = GameObject.Find("/MasterCameraRig/MC.LocationAdjustment/MC.StraferPoint/MC.RotationPoint/MC.Scroller/MC.Camera");
        rotationObject = GameObject.Find("/MasterCameraRig/MC.LocationAdjustment/MC.StraferPoint/MC.RotationPoint");
        scroller = GameObject.Find("/MasterCameraRig/MC.LocationAdjustment/MC.StraferPoint/MC.RotationPoint/MC.Scroller");
        player = GameObject.Find("/Player");
        robotArm = GameObject.Find("/Player/robotArm");
    }

    public virtual void Update()
    {
        Vector3 newPosition = default(Vector3);
        if (event1Active)
        {
            mcCamera.transform.LookAt(player.transform.position);
            // The rig climbs 2.5 units per second until it is 8 units above the height recorded by
            // startEvent1, so the climb takes about 3.2 seconds.
            if (mcCamera.transform.position.y < (startHeight.y + 8))
            {
                newPosition = mcCamera.transform.position;
                newPosition.y = mcCamera.transform.position.y + (2.5f * Time.deltaTime);
                mcCamera.transform.position = newPosition;
            }
        }
    }

    public virtual void startEvent1()
    {
        event1Active = true;
        // The components are found by name and their properties are set through RuntimeServices,
        // so no compile-time reference to their types is needed.
        RuntimeServices.SetProperty(mcCamera.GetComponent("MasterCamera"), "enabled", false);
        RuntimeServices.SetProperty(mcCamera.GetComponent("MCScroll"), "enabled", false);
        // Zeroing the rotation point's local rotation clears whatever rotation it held before the
        // event.
        rotationObject.transform.localRotation = Quaternion.Euler(Vector3.zero);
        startHeight = mcCamera.transform.position;
    }

    public virtual void endEvent1()
    {
        mcCamera.transform.position = player.transform.position;
        // Keeps only the yaw so the rig ends upright.
        mcCamera.transform.localEulerAngles = new Vector3(0, mcCamera.transform.localEulerAngles.y, 0);
        RuntimeServices.SetProperty(mcCamera.GetComponent("MasterCamera"), "enabled", true);
        RuntimeServices.SetProperty(mcCamera.GetComponent("MasterCamera"), "hRotation", 0);
        // The pitch is read from the rotation point's world angles after the rig's pitch and roll
        // have just been cleared.
        RuntimeServices.SetProperty(mcCamera.GetComponent("MasterCamera"), "vRotation", rotationObject.transform.eulerAngles.x);
        RuntimeServices.SetProperty(mcCamera.GetComponent("MasterCamera"), "preferredDistance", 8f);
        RuntimeServices.SetProperty(mcCamera.GetComponent("MCScroll"), "enabled", true);
        event1Active = false;
    }

    public virtual void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.name == "Player")
        {
            startEvent1();
        }
    }

    public virtual void OnTriggerExit(Collider other)
    {
        if (other.gameObject.name == "Player")
        {
            endEvent1();
        }
    }

    public virtual void Main()
    {
    }
}
