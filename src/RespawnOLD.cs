/*
 * An empty component with no fields; its Main method does nothing.
 */
using UnityEngine;

[System.Serializable]
public class RespawnOLD : MonoBehaviour
{
    public virtual void Main()
    {
    }
}
