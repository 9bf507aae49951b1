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
		player = UnityEngine.GameObject.Find("/Player");
	}

	/// <summary>
	/// Unity runs this as a coroutine. Only an object named exactly "Player" sets it off, and only
	/// while isActive is true.
	/// </summary>
	public virtual System.Collections.IEnumerator OnTriggerEnter(UnityEngine.Collider other)
	{
		if (((UnityEngine.Object)((UnityEngine.Component)other).gameObject).name == "Player" && isActive)
		{
			// These fields on characterDamage are set by name at runtime. Renaming them only fails
			// when this runs.
			Boo.Lang.Runtime.RuntimeServices.SetProperty((object)player.GetComponent("characterDamage"), "explosiveBlast", (object)explosiveBlastPower);
			Boo.Lang.Runtime.RuntimeServices.SetProperty((object)player.GetComponent("characterDamage"), "hitPoints", (object)(float)0);
			if ((bool)(UnityEngine.Object)dieSound)
			{
				UnityEngine.AudioSource.PlayClipAtPoint(dieSound, ((UnityEngine.Component)this).transform.position, 0.5f);
			}
			int i = 0;
			// Tumble rocks are reset at once. resetObjects wait five seconds, until after the
			// death.
			UnityEngine.GameObject[] tumbleRocks = UnityEngine.GameObject.FindGameObjectsWithTag("tumbleRocks");
			int rockCount = tumbleRocks.Length;
			while (i < rockCount)
			{
				UnityScript.Lang.UnityRuntimeServices.Invoke((object)tumbleRocks[i].GetComponent("physicsActions"), "resetPosition", new object[0], typeof(UnityEngine.MonoBehaviour));
				i++;
			}
			yield return (object)new UnityEngine.WaitForSeconds(5f);
			int j = 0;
			UnityEngine.GameObject[] objects = resetObjects;
			int objectCount = objects.Length;
			while (j < objectCount)
			{
				// Each resetObjects entry gets reactivate on both its activateObjects (class bj) and
				// its earthquake component.
				UnityScript.Lang.UnityRuntimeServices.Invoke((object)objects[j].GetComponent("bj"), "reactivate", new object[0], typeof(UnityEngine.MonoBehaviour));
				UnityScript.Lang.UnityRuntimeServices.Invoke((object)objects[j].GetComponent("earthquake"), "reactivate", new object[0], typeof(UnityEngine.MonoBehaviour));
				j++;
			}
		}
	}

	public virtual void Main()
	{
	}
}
