/*
 * While the player stays inside this trigger, this pushes the player's CharacterController along
 * (xMovement, 0, zMovement). The push strength depends on the distance from the trigger's center,
 * and stumbleBackwards stays set until the player leaves.
 */
using System;
using UnityEngine;

[Serializable]
public class blowingWind : MonoBehaviour
{
    private GameObject player;
    private CharacterController controller;
    private float curRatio;
    private float windLength;
    public float speedFactor;
    public float xMovement;
    public float zMovement;

    public blowingWind()
    {
        speedFactor = 12;
        xMovement = -1;
        zMovement = -1;
    }

    public virtual void Start()
    {
        player = GameObject.Find("/Player");
        controller = player.GetComponent(typeof(CharacterController)) as CharacterController;
        windLength = transform.localScale.z / 2;
    }

    public virtual void Update()
    {
    }

    public virtual void OnTriggerStay(Collider other)
    {
        if (other.gameObject.name == "Player")
        {
            // Example: a z scale of 10 gives windLength 5. At distance 5 the ratio is 5 - 5/5 = 4,
            // so the push is 4 × 12 = 48 times deltaTime.
            curRatio = windLength - (Vector3.Distance(transform.position, player.transform.position) / windLength);
            // SimpleMove ignores the vector's y component and applies gravity.
            controller.SimpleMove(new Vector3(xMovement, 0, zMovement) * (curRatio * speedFactor) * Time.deltaTime);
            (player.GetComponent("LPThirdPersonController") as LPThirdPersonController).stumbleBackwards = true;
        }
    }

    public virtual void OnTriggerExit(Collider other)
    {
        if (other.gameObject.name == "Player")
        {
            (player.GetComponent("LPThirdPersonController") as LPThirdPersonController).stumbleBackwards = false;
        }
    }

    public virtual void Main()
    {
    }
}
