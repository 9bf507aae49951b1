using System;
using UnityEngine;
using Boo.Lang.Runtime;
using UnityScript.Lang;

/// <summary>
/// Scrolls the object down its local Y at speed units per second. After it has dropped cookieSize
/// it snaps back to the start, so the movement loops. With speed 10 and cookieSize 100, one cycle
/// takes 10 s.
/// </summary>
[Serializable]
public class cloudMovement : MonoBehaviour
{
    float origPosition;
    public float cookieSize = 100;
    public float speed = 10;

    // Use this for initialization
    public void Start()
    {
        // The starting Y is recorded once and used as the anchor for every cycle.
        origPosition = transform.localPosition.y;
    }

    // Update is called once per frame
    public void Update()
    {
        if (!(transform.localPosition.y <= origPosition - (cookieSize)))
        {
            var newPosition = transform.localPosition.y - Time.deltaTime * speed;
            var position = transform.localPosition;
            var newY = newPosition;
            (position).y = newY;
            var movedPosition = position;
            transform.localPosition = movedPosition;
        }
        else
        {
            var newPosition2 = origPosition;
            var resetPosition = transform.localPosition;
            var resetY = newPosition2;
            (resetPosition).y = resetY;
            var restoredPosition = resetPosition;
            transform.localPosition = restoredPosition;
        }
    }
}
