/*
 * When the Player object enters the trigger, starts each target's dustDevilActions activateDevil
 * coroutine and sets loopTime to 1 on the optional townMusic's playMusic, then stays inert until
 * reactivate is called.
 */
using UnityEngine;

[System.Serializable]
public class activateDustDevil : MonoBehaviour
{
    private GameObject player;
    public GameObject[] targets;
    public GameObject townMusic;
    private bool event1Enabled;

    public activateDustDevil()
    {
        event1Enabled = true;
    }

    public virtual void Start()
    {
        player = GameObject.Find("/Player");
    }

    public virtual void activateObjects()
    {
        // Each coroutine is started on the target's own component, so it runs on that object; a
        // target without the component throws here.
        for (int i = 0; i < targets.Length; i++)
        {
            (targets[i].GetComponent("dustDevilActions") as dustDevilActions).StartCoroutine((targets[i].GetComponent("dustDevilActions") as dustDevilActions).activateDevil());
        }
        if (townMusic)
        {
            (townMusic.GetComponent("playMusic") as playMusic).loopTime = 1;
        }
        event1Enabled = false;
    }

    public virtual void OnTriggerEnter(Collider other)
    {
        if ((other.gameObject.name == "Player") && event1Enabled)
        {
            this.activateObjects();
        }
    }

    public virtual void reactivate()
    {
        event1Enabled = true;
    }

    public virtual void Main()
    {
    }
}
