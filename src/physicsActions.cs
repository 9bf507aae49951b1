using UnityEngine;

/// <summary>
/// Tumbling rock (tag "tumbleRocks"). It rests, kinematic, where the scene put it until doTumble
/// hands it to physics; resetPosition puts it back at its start pose, at rest again.
/// </summary>
[System.Serializable]
public class physicsActions : MonoBehaviour
{
    private Vector3 origPosition;
    private Quaternion origRotation;

    public virtual void Start()
    {
        origPosition = transform.position;
        origRotation = transform.rotation;
    }

    public virtual void doTumble()
    {
        rigidbody.isKinematic = false;
        rigidbody.useGravity = true;
    }

    public virtual void resetPosition()
    {
        rigidbody.isKinematic = true;
        rigidbody.useGravity = false;
        rigidbody.velocity = Vector3.zero;
        rigidbody.angularVelocity = Vector3.zero;
        transform.position = origPosition;
        transform.rotation = origRotation;
    }
}
