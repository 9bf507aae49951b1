/*
 * Each frame this pins the object to its parent's origin and zeroes its world rotation, keeping it
 * upright however the parent turns.
 */
using System;
using UnityEngine;

[Serializable]
public class fireOrientUp : MonoBehaviour
{
    public virtual void Start()
    {
    }

    public virtual void Update()
    {
        transform.eulerAngles = Vector3.zero;
        transform.localPosition = Vector3.zero;
    }

    public virtual void Main()
    {
    }
}
