/*
 * Kills the player on entering this trigger while isActive is set. It sets blast power and zero
 * hit points on the player's characterDamage component, plays a death sound if one is assigned,
 * and resets every object tagged tumbleRocks. Five seconds later it calls reactivate on two
 * components of each entry in resetObjects.
 */
using System;

[Serializable]
public class rockDeath : UnityEngine.MonoBehaviour
{
	private UnityEngine.GameObject player;

	public float explosiveBlastPower;

	public UnityEngine.AudioClip dieSound;

	public UnityEngine.GameObject[] resetObjects;

	public bool isActive;

	public rockDeath()
	{
		isActive = true;
	}

	public virtual void Start()
	{
		// Looked up once by absolute path; the name check in OnTriggerEnter decides which collider
		// counts as the player.
		player = UnityEngine.GameObject.Find("/Player");
	}

	public virtual System.Collections.IEnumerator OnTriggerEnter(UnityEngine.Collider other)
	{
		if (other.gameObject.name == "Player" && isActive)
		{
			// The component is fetched by name, so its properties are set by name through the
			// runtime.
			Boo.Lang.Runtime.RuntimeServices.SetProperty(player.GetComponent("characterDamage"), "explosiveBlast", explosiveBlastPower);
			Boo.Lang.Runtime.RuntimeServices.SetProperty(player.GetComponent("characterDamage"), "hitPoints", 0f);
			// A Unity object tests false when the clip is unassigned or destroyed.
			if ((bool)dieSound)
			{
				UnityEngine.AudioSource.PlayClipAtPoint(dieSound, this.transform.position, 0.5f);
			}
			UnityEngine.GameObject[] tumbleRocks = UnityEngine.GameObject.FindGameObjectsWithTag("tumbleRocks");
			for (int i = 0; i < tumbleRocks.Length; i++)
			{
				UnityScript.Lang.UnityRuntimeServices.Invoke(tumbleRocks[i].GetComponent("physicsActions"), "resetPosition", new object[0], typeof(UnityEngine.MonoBehaviour));
			}
			// isActive is not cleared, so entering again during this wait starts another full run.
			yield return new UnityEngine.WaitForSeconds(5f);
			for (int j = 0; j < resetObjects.Length; j++)
			{
				// Each resetObjects entry gets reactivate on both its activateObjects (class bj) and
				// its earthquake component.
				UnityScript.Lang.UnityRuntimeServices.Invoke(resetObjects[j].GetComponent("bj"), "reactivate", new object[0], typeof(UnityEngine.MonoBehaviour));
				UnityScript.Lang.UnityRuntimeServices.Invoke(resetObjects[j].GetComponent("earthquake"), "reactivate", new object[0], typeof(UnityEngine.MonoBehaviour));
			}
		}
	}

	public virtual void Main()
	{
	}
}
