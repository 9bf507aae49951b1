/*
 * Scrolls the material's main texture sideways at scrollSpeed UV units per second, driven by
 * elapsed time so the offset keeps growing.
 */
using System;
using UnityEngine;

[Serializable]
public class textureAnimation : MonoBehaviour
{
    public float scrollSpeed;

    public textureAnimation()
    {
        scrollSpeed = 0.5f;
    }

    public virtual void Start()
    {
    }

    public virtual void Update()
    {
        float offset = Time.time * scrollSpeed;
        renderer.material.SetTextureOffset("_MainTex", new Vector2(offset, 0));
    }

    public virtual void Main()
    {
    }
}
