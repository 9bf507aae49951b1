using UnityEngine;

/// <summary>
/// A checkpoint trigger. When the player walks in it becomes currentRespawn, where characterDamage
/// puts the player back after a death, and the game is saved there: the chapter, the player's and
/// Aelita's positions (zero while she is carried, so resume leaves her where the scene has her), the
/// collected PDA entries and the environment trigger to re-apply. The chapter's first checkpoint is
/// marked initialRespawn.
/// </summary>
[System.Serializable]
public class respawnPoint : MonoBehaviour
{
	[System.NonSerialized]
	public static respawnPoint currentRespawn;
	public bool initialRespawn;

	public virtual void Start ()
	{
		if (initialRespawn)
		{
			currentRespawn = this;
		}
	}

	public virtual void OnTriggerEnter (Collider other)
	{
		if (other.gameObject.name == "Player")
		{
			currentRespawn = this;
			ES2.Save(logTracker.curChap, "lpSave.txt?tag=curChap");
			ES2.Save(transform.position, "lpSave.txt?tag=playerPosition");
			GameObject aelita = GameObject.Find("/Aelita");
			ES2.Save(aelita && !inventory.carryAelita ? aelita.transform.position : Vector3.zero, "lpSave.txt?tag=aelitaPosition");
			logTracker.SaveLogs();
			// A resumed game re-applies the environment trigger entered last in this scene.
			ES2.Save(adjustEnvironment.lastApplied != null, "lpSave.txt?tag=doAdjustEnv");
			if (adjustEnvironment.lastApplied != null)
			{
				ES2.Save(adjustEnvironment.lastApplied.name, "lpSave.txt?tag=adjustEnvironment");
			}
		}
	}
}
