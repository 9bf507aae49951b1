/*
 * Slides the object down its local y axis at speed units per second, then snaps it back to its
 * starting height once it has dropped cookieSize below that height.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[Serializable]
public class cloudMovement : MonoBehaviour
{
    float origPosition;
    public float cookieSize = 100;
    public float speed = 10;

    // Use this for initialization
    public void Start()
    {
        origPosition = transform.localPosition.y;
    }

    // Update is called once per frame
    public void Update()
    {
        // Example: start 0, cookieSize 100, speed 10 means about 10 s of descent, then a jump back
        // to 0.
        if (!(transform.localPosition.y <= origPosition - (cookieSize)))
        {
            var newY = transform.localPosition.y - Time.deltaTime * speed;
            var position = transform.localPosition;
            position.y = newY;
            transform.localPosition = position;
        }
        else
        {
            var resetPosition = transform.localPosition;
            resetPosition.y = origPosition;
            transform.localPosition = resetPosition;
        }
    }
}
