/*
 * Changes the GlobalFog settings on a fixed camera path once the Player object enters this
 * trigger, either copying this component's four fog values or zeroing only the fog density.
 */
using UnityEngine;

[System.Serializable]
public class GlobalFogToggle : MonoBehaviour
{
    public bool FadeIn;

    private bool doFade;
    private GameObject player;
    private GameObject camera1;

    public float startDistance;

    public float globalDensity;

    public float heightScale;

    public float height;

    /// <summary>
    /// Values set in the inspector can replace these defaults; startDistance stays 0 unless set.
    /// </summary>
    public GlobalFogToggle()
    {
        FadeIn = true;

        globalDensity = 1.0f;

        heightScale = 80;

        height = 325;
    }

    public virtual void Start()
    {
        player = GameObject.Find("/Player");
        camera1 = GameObject.Find("/MasterCameraRig/MC.LocationAdjustment/MC.StraferPoint/MC.RotationPoint/MC.Scroller/MC.Camera");
    }

    public virtual void Update()
    {
        // The trigger only sets doFade; the change is applied on the next Update and the flag
        // cleared, so each entry applies it once.
        if (doFade)
        {
            if (FadeIn)
            {
                (camera1.GetComponent("GlobalFog") as GlobalFog).startDistance = startDistance;
                (camera1.GetComponent("GlobalFog") as GlobalFog).globalDensity = globalDensity;
                (camera1.GetComponent("GlobalFog") as GlobalFog).heightScale = heightScale;
                (camera1.GetComponent("GlobalFog") as GlobalFog).height = height;
            }
            else
            {
                (camera1.GetComponent("GlobalFog") as GlobalFog).globalDensity = 0;
            }
            doFade = false;
        }
    }

    public virtual void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.name == "Player")
        {
            doFade = true;
        }
    }

    public virtual void Main()
    {
    }
}
