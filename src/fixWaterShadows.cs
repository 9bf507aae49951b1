/*
 * Switches the SunPrimaryDay light to soft shadows just before this camera renders and back to
 * none right after, so only this camera's view is shadowed. Without that light, the component
 * removes itself.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[Serializable]
public class fixWaterShadows : MonoBehaviour
{
    private GameObject priSun;

    public void Start()
    {
        if (GameObject.Find("SunPrimaryDay"))
        {
            priSun = GameObject.Find("SunPrimaryDay");
        }
        else
        {
            UnityEngine.Object.Destroy(this);
        }
    }

    public void Update()
    {
    }

    public void OnPreRender()
    {
        priSun.light.shadows = LightShadows.Soft;
    }

    public void OnPostRender()
    {
        priSun.light.shadows = LightShadows.None;
    }
}
