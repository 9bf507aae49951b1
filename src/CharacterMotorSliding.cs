using UnityEngine;

/// <summary>
/// Plain serializable settings class, not a component. It appears as a nested group in the
/// inspector of the field that holds it.
/// </summary>
[System.Serializable]
public class CharacterMotorSliding
{
    // Does this character want to slide?
    public bool enabled = true;
    
    // How fast does this character slide?
    public float slidingSpeed = 8.0f;
    
    // The direction we're sliding in ...
    public Vector3 direction;
    
    // ... and how much additional control we have over the direction
    public float sidewaysControl = 1.0f;
    
    // Likewise, the amount of additional speed the player can add (by running downhill).
    public float speedControl = 0.2f;
}
