/*
 * On the Player object entering the trigger, sets loopTime to 1 and copies fadeOutTime onto
 * targetMusic's playMusic component, then destroys this component so it acts only once.
 */
using UnityEngine;

[System.Serializable]
public class fadeOutMusic : MonoBehaviour
{
    public Transform targetMusic;
    public float fadeOutTime;

    public fadeOutMusic()
    {
        fadeOutTime = 3.0f;
    }

    public virtual void Start()
    {
    }

    public virtual void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.name == "Player")
        {
            (targetMusic.GetComponent("playMusic") as playMusic).loopTime = 1;
            (targetMusic.GetComponent("playMusic") as playMusic).fadeOutTime = fadeOutTime;
            Destroy(this);
        }
    }

    public virtual void Main()
    {
    }
}
