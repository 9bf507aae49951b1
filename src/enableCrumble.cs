using UnityEngine;

/// <summary>
/// Walkway rock. walkwayCrumble sets enableGravity to let the rock fall under physics and
/// disableGravity to stop its physics where it lies; each request is carried out once, on the
/// next frame.
/// </summary>
[System.Serializable]
public class enableCrumble : MonoBehaviour
{
    public bool enableGravity;
    public bool disableGravity;

    public virtual void Update()
    {
        if (enableGravity)
        {
            enableGravity = false;
            rigidbody.isKinematic = false;
            rigidbody.useGravity = true;
        }
        if (disableGravity)
        {
            disableGravity = false;
            rigidbody.useGravity = false;
            rigidbody.isKinematic = true;
        }
    }
}
