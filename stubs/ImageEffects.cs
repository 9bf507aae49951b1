// Stand-in for the engine's Image Effects package (camera post-processing scripts). Nothing is
// rendered: each effect is a MonoBehaviour that keeps the settings the game reads and writes,
// some of them by name through late-bound calls, so they are public fields of the real types.
// Only the members the game's scripts use.
using UnityEngine;

/// <summary>Height-based fog over the camera image.</summary>
public class GlobalFog : MonoBehaviour
{
    public float startDistance;
    public float globalDensity;
    public float heightScale;
    public float height;
    public Color globalFogColor;
}

/// <summary>Light shafts from the sun.</summary>
public class SunShafts : MonoBehaviour
{
    public float sunShaftIntensity;
}

/// <summary>Depth of field: the distance kept sharp and how wide the sharp zone is.</summary>
public class DepthOfField34 : MonoBehaviour
{
    public float focalPoint;
    public float focalSize;
}

/// <summary>Darkened screen corners.</summary>
public class Vignetting : MonoBehaviour
{
    public float intensity;
}

/// <summary>Bloom glow around bright areas.</summary>
public class BloomAndLensFlares : MonoBehaviour
{
    public float bloomIntensity;
}

/// <summary>Screen-space ambient occlusion; the game only switches it on and off.</summary>
public class SSAOEffect : MonoBehaviour
{
}
