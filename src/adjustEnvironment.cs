/*
 * A trigger zone that changes the scene's look when the object named "Player" enters it. It sets
 * fog, ambient light, skybox, the two suns, the visor material, foot dust and the camera's
 * GlobalFog, and it switches listed objects on or off. Start looks up the scene objects by path,
 * and OnTriggerEnter runs the makeAdjustments coroutine to apply the values. When fadeTime and
 * fogDensity are both nonzero, makeAdjustments only records the start values and sets fadeFog.
 * Update then blends fog density and camera fog height over fadeTime seconds, counted from
 * startTime.
 */
using System;
using System.Collections;
using UnityEngine;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[Serializable]
public class adjustEnvironment : MonoBehaviour
{
    public Material visorMaterial;
    public Material newSky;
    private Light priSun;
    private Light secSun;
    private GameObject player;
    private GameObject mcCamera;
    private GameObject camera1;
    private GameObject rotationPoint;
    public float fogDensity = 0.004f;
    public Color fogColor = new Color(0.85882354f, 0.80784315f, 0.52156866f);
    public Color ambientLight = new Color(0.11372549f, 0.11764706f, 0);
    public bool setSunIntensity = true;
    public float priSunIntensity = 0.65f;
    public float secSunIntensity = 0.2f;
    public bool setPriSunColor = false;
    public Color priSunColor;
    public bool setSecSunColor = false;
    public Color secSunColor;
    public bool disableFlare = false;
    public bool enableFootDust = true;
    public float cameraFogStartDistance = 0;
    public float cameraFogDensity = 0;
    public Color cameraFogColor;
    public float cameraFogHeightScale = 0;
    public float cameraFogHeight = 0;
    /// <summary>
    /// Start value of the camera fog height for a fade, captured in makeAdjustments before Update
    /// blends toward cameraFogHeight.
    /// </summary>
    private float oldCamFogHeight = 0;
    private float lerpCamFogHeight = 0;
    /// <summary>
    /// Fade length in seconds; 0 applies fog at once. It is also how long a one-shot zone waits
    /// before removing itself.
    /// </summary>
    public float fadeTime = 0;
    /// <summary>
    /// Set by makeAdjustments when a fade starts; Update clears it once the fade reaches its end.
    /// </summary>
    private bool fadeFog = false;
    private float oldFogDensity = 0;
    /// <summary>
    /// Stamped at the end of makeAdjustments; Update measures fade progress from this time.
    /// </summary>
    private float startTime;
    private float lerpFog;
    private GameObject visor;
    private float fadePercent;

    /// <summary>
    /// Enabled before objectsToDisable is processed, so an object listed in both ends up inactive.
    /// </summary>
    public Transform[] objectsToEnable;
    public Transform[] objectsToDisable;
    public bool onlyTriggerOnce = true;
    /// <summary>
    /// The trigger applied last in this scene; a checkpoint saves its name so a resumed game applies
    /// it again.
    /// </summary>
    [NonSerialized]
    public static GameObject lastApplied;

    public void Start()
    {
        // GameObject.Find returns null for any path not in the scene; camera1 must carry a
        // GlobalFog component for the later casts.
        player = GameObject.Find("/Player");
        visor = GameObject.Find("basicVisor");
        mcCamera = GameObject.Find("/MasterCameraRig");
        camera1 = GameObject.Find("/MasterCameraRig/MC.LocationAdjustment/MC.StraferPoint/MC.RotationPoint/MC.Scroller/MC.Camera");
        rotationPoint = GameObject.Find("/MasterCameraRig/MC.LocationAdjustment/MC.StraferPoint/MC.RotationPoint");

        // The sun lights are assigned only when their objects exist; otherwise they stay null.
        if (GameObject.Find("/SunPrimaryDay"))
        {
            priSun = GameObject.Find("/SunPrimaryDay").light;
        }

        if (GameObject.Find("/SunSecondaryDay"))
        {
            secSun = GameObject.Find("/SunSecondaryDay").light;
        }
    }

    public void Update()
    {
        if (fadeFog)
        {
            // Example: fadeTime 2 and 1 s elapsed gives 0.5, halfway from the old density to
            // fogDensity. Mathf.Lerp clamps t to 0..1, so overshooting frames hold the target.
            fadePercent = (Time.time - startTime) / fadeTime;
            lerpFog = Mathf.Lerp(oldFogDensity, fogDensity, fadePercent);
            RenderSettings.fogDensity = lerpFog;

            // Camera fog height only fades when fogDensity is nonzero, because fadeFog is only set
            // in that branch; otherwise makeAdjustments sets it at once.
            lerpCamFogHeight = Mathf.Lerp(oldCamFogHeight, cameraFogHeight, fadePercent);
            (camera1.GetComponent("GlobalFog") as GlobalFog).height = lerpCamFogHeight;

            // A fadePercent of 1 or more ends the fade; the final frame has already written the
            // target values.
            if (!(fadePercent < 1))
            {
                fadeFog = false;
                print("done fading");
            }
        }
    }

    public void OnTriggerEnter(Collider other)
    {
        // Matches on the GameObject's name, not on a tag or component.
        if (other.gameObject.name == "Player")
        {
            StartCoroutine(makeAdjustments());
        }
    }

    public IEnumerator makeAdjustments()
    {
        // Recorded before any change, so even a zone that removes itself stays the latest applied.
        lastApplied = gameObject;
        for (int i = 0; i < objectsToEnable.Length; i++)
        {
            objectsToEnable[i].gameObject.SetActiveRecursively(true);
        }
        for (int j = 0; j < objectsToDisable.Length; j++)
        {
            objectsToDisable[j].gameObject.SetActiveRecursively(false);
        }
        if (visorMaterial != null)
        {
            visor.renderer.material = visorMaterial;
        }
        // A fogDensity of 0 leaves the scene's fog density untouched rather than clearing fog.
        if (fogDensity != 0)
        {
            if (fadeTime == 0)
            {
                RenderSettings.fogDensity = fogDensity;
            }
            else
            {
                // The current density becomes the fade's start value; Update does the blending.
                oldFogDensity = RenderSettings.fogDensity;
                fadeFog = true;
            }
        }
        // Colour and ambient light switch at once, even during a fade.
        RenderSettings.fogColor = fogColor;
        RenderSettings.ambientLight = ambientLight;
        if (newSky)
        {
            RenderSettings.skybox = newSky;
        }
        if (setSunIntensity)
        {
            priSun.enabled = true;
            secSun.enabled = true;
            priSun.intensity = priSunIntensity;
            secSun.intensity = secSunIntensity;
        }
        if (setPriSunColor)
        {
            priSun.color = priSunColor;
        }
        if (setSecSunColor)
        {
            secSun.color = secSunColor;
        }
        // Only removes the flare; nothing here puts it back.
        if (disableFlare)
        {
            priSun.flare = null;
        }
        (player.GetComponent("LPThirdPersonController") as LPThirdPersonController).dustEnabled = enableFootDust;
        (camera1.GetComponent("GlobalFog") as GlobalFog).startDistance = cameraFogStartDistance;
        (camera1.GetComponent("GlobalFog") as GlobalFog).globalDensity = cameraFogDensity;
        (camera1.GetComponent("GlobalFog") as GlobalFog).heightScale = cameraFogHeightScale;
        // When fading, only the current height is captured here as the start value; Update moves
        // it to cameraFogHeight. A zone that leaves the fog density alone sets the height at once.
        if (fadeTime == 0 || fogDensity == 0)
        {
            (camera1.GetComponent("GlobalFog") as GlobalFog).height = cameraFogHeight;
        }
        else
        {
            oldCamFogHeight = (camera1.GetComponent("GlobalFog") as GlobalFog).height;
        }
        // A colour left unset in the inspector is (0, 0, 0, 0); the scene fog colour stands in.
        if (cameraFogColor != new Color(0, 0, 0, 0))
        {
            (camera1.GetComponent("GlobalFog") as GlobalFog).globalFogColor = cameraFogColor;
        }
        else
        {
            (camera1.GetComponent("GlobalFog") as GlobalFog).globalFogColor = fogColor;
        }
        // All settings are applied in this same frame before the first yield, so Update starts the
        // fade on the next frame.
        startTime = Time.time;
        // Waits out the fade, then destroys this component only, not its GameObject, so later
        // entries change nothing.
        if (onlyTriggerOnce)
        {
            yield return new WaitForSeconds(fadeTime);
            UnityEngine.Object.Destroy(this);
        }
    }
}
