/*
 * Deactivates every listed object and its children at start and reactivates them whenever the
 * Player object enters the trigger; nothing here deactivates them again.
 */
using UnityEngine;

[System.Serializable]
public class enableObjects : MonoBehaviour
{
    public Transform[] objectsToEnable;

    public enableObjects()
    {
    }

    public virtual void Start()
    {
        for (int i = 0; i < objectsToEnable.Length; i++)
        {
            // An empty array does nothing; a null entry throws.
            objectsToEnable[i].gameObject.SetActiveRecursively(false);
        }
    }

    public virtual void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.name == "Player")
        {
            for (int i = 0; i < objectsToEnable.Length; i++)
            {
                objectsToEnable[i].gameObject.SetActiveRecursively(true);
            }
        }
    }

    public virtual void Main()
    {
    }
}
