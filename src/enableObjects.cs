using UnityEngine;

[System.Serializable]
public class enableObjects : MonoBehaviour
{
    public Transform[] objectsToEnable;

    public enableObjects()
    {
    }

    /// <summary>
    /// Hides the objects and their children at load. A null entry throws.
    /// </summary>
    public virtual void Start()
    {
        int i = 0;
        Transform[] hiddenObjects = objectsToEnable;
        for (int j = hiddenObjects.Length; i < j; i++)
        {
            hiddenObjects[i].gameObject.SetActiveRecursively(false);
        }
    }

    /// <summary>
    /// This is not one-shot. Every entry re-enables the objects, which is harmless once they are
    /// shown.
    /// </summary>
    public virtual void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.name == "Player")
        {
            int i = 0;
            Transform[] shownObjects = objectsToEnable;
            for (int j = shownObjects.Length; i < j; i++)
            {
                shownObjects[i].gameObject.SetActiveRecursively(true);
            }
        }
    }

    public virtual void Main()
    {
    }
}
