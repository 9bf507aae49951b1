using UnityEngine;

/// <summary>
/// What the player carries, as statics other scripts set and read. The component (on /Player)
/// carries out the headlamp requests: disableHeadlamp turns both lamps off and locks them,
/// enableHeadlamp unlocks them and turns them on. Each request is cleared once done.
/// </summary>
[System.Serializable]
public class inventory : MonoBehaviour
{
	[System.NonSerialized]
	public static bool hasArm;
	[System.NonSerialized]
	public static bool canUseArm;
	[System.NonSerialized]
	public static bool disableArm;
	[System.NonSerialized]
	public static bool carryAelita;
	[System.NonSerialized]
	public static bool disableHeadlamp;
	[System.NonSerialized]
	public static bool enableHeadlamp;
	[System.NonSerialized]
	public static int hasKey;

	public virtual void Update ()
	{
		if (disableHeadlamp)
		{
			disableHeadlamp = false;
			foreach (string lamp in new string[]{"Headlamp", "HeadlampGlow"})
			{
				((toggleHeadlamp)GameObject.Find(lamp).GetComponent("toggleHeadlamp")).turnOff();
				((toggleHeadlamp)GameObject.Find(lamp).GetComponent("toggleHeadlamp")).lightEnabled = false;
			}
		}
		if (enableHeadlamp)
		{
			enableHeadlamp = false;
			foreach (string lamp in new string[]{"Headlamp", "HeadlampGlow"})
			{
				((toggleHeadlamp)GameObject.Find(lamp).GetComponent("toggleHeadlamp")).lightEnabled = true;
				((toggleHeadlamp)GameObject.Find(lamp).GetComponent("toggleHeadlamp")).turnOn();
			}
		}
	}
}
