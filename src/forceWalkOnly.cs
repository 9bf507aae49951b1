/*
 * When the Player object enters the trigger, sets the player's LPThirdPersonController walkOnly
 * property to the opposite of enableRunning, optionally sets staggering to true, and destroys
 * destroyOtherObject if one is assigned.
 */
using UnityEngine;

[System.Serializable]
public class forceWalkOnly : MonoBehaviour
{
    private GameObject player;
    private GameObject robotArm;
    private GameObject mcCamera;
    public bool makeStagger;
    public bool enableRunning;
    public GameObject destroyOtherObject;

    public forceWalkOnly()
    {
    }

    public virtual void Start()
    {
        player = GameObject.Find("/Player");
        robotArm = GameObject.Find("/Player/robotArm");
        mcCamera = GameObject.Find("/MasterCameraRig");
    }

    public virtual void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.name == "Player")
        {
            startEvent1();
        }
    }

    public virtual void startEvent1()
    {
        if (!enableRunning)
        {
            // The properties are set by name at run time through the Boo runtime, so the
            // controller type is never referenced here and a misspelt name fails only when this
            // runs.
            Boo.Lang.Runtime.RuntimeServices.SetProperty(player.GetComponent("LPThirdPersonController"), "walkOnly", true);
        }
        else
        {
            Boo.Lang.Runtime.RuntimeServices.SetProperty(player.GetComponent("LPThirdPersonController"), "walkOnly", false);
        }
        if (makeStagger)
        {
            Boo.Lang.Runtime.RuntimeServices.SetProperty(player.GetComponent("LPThirdPersonController"), "staggering", true);
        }
        if (destroyOtherObject)
        {
            Destroy(destroyOtherObject);
        }
    }

    public virtual void Main()
    {
    }
}
