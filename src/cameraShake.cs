/*
 * Shakes the camera rig's MC.LocationAdjustment child around its starting local position. Other
 * code sets the static doShake flag, which Update turns into a startShake call, and a positive
 * static customShake overrides the amounts. Each frame jitters the position within the current
 * amounts and shrinks them; after shakeDuration seconds the position and amounts are restored.
 */
using UnityEngine;

[System.Serializable]
public class cameraShake : MonoBehaviour
{
    public static float shakeDuration = 4f;

    private GameObject mcCamera;

    public float shakeAmountX;

    public float shakeAmountY;

    public float shakeAmountZ;

    private float origShakeX;

    private float origShakeY;

    private float origShakeZ;

    private float event1Time;

    public static float customShake;

    private bool event1Active;

    private Vector3 origLocation;

    private GameObject locationAdjustment;

    public static bool doShake;

    public cameraShake()
    {
        shakeAmountX = 0.5f;
        shakeAmountY = 0.5f;
        shakeAmountZ = 0.5f;
    }

    public virtual void Start()
    {
        mcCamera = GameObject.Find("/MasterCameraRig");
        locationAdjustment = GameObject.Find("/MasterCameraRig/MC.LocationAdjustment");
        origLocation = locationAdjustment.transform.localPosition;
        // The inspector amounts are saved so each shake starts from them and ends by restoring
        // them.
        origShakeX = shakeAmountX;
        origShakeY = shakeAmountY;
        origShakeZ = shakeAmountZ;
    }

    public virtual void Update()
    {
        if (doShake)
        {
            startShake();
            doShake = false;
        }
        if (event1Active)
        {
            // While customShake is positive the amounts are reset to it every frame, so the shrink
            // below does not build up.
            if (!(customShake <= 0))
            {
                shakeAmountX = customShake;
                shakeAmountY = customShake;
                shakeAmountZ = customShake;
            }
            locationAdjustment.transform.localPosition = new Vector3(origLocation.x + Random.Range(-shakeAmountX, shakeAmountX), origLocation.y + Random.Range(-shakeAmountY, shakeAmountY), origLocation.z + Random.Range(-shakeAmountZ, shakeAmountZ));
            // Decay is per frame, not per second: with shakeDuration 4 each frame removes 1/80, so
            // an amount falls to about 0.47 of its start after 60 frames.
            shakeAmountX -= shakeAmountX / (shakeDuration * 20);
            shakeAmountY -= shakeAmountY / (shakeDuration * 20);
            shakeAmountZ -= shakeAmountZ / (shakeDuration * 20);
            if (!(Time.time <= (event1Time + shakeDuration)))
            {
                locationAdjustment.transform.localPosition = origLocation;
                event1Active = false;
                shakeAmountX = origShakeX;
                shakeAmountY = origShakeY;
                shakeAmountZ = origShakeZ;
                customShake = 0;
            }
        }
    }

    public virtual void startShake()
    {
        event1Active = true;
        event1Time = Time.time;
        shakeAmountX = origShakeX;
        shakeAmountY = origShakeY;
        shakeAmountZ = origShakeZ;
        locationAdjustment.transform.localPosition = origLocation;
    }

    public virtual void Main()
    {
    }
}
