using UnityEngine;

/// <summary>
/// On the Headlamp and HeadlampGlow objects: the Headlamp button switches the lamp (its light and
/// any glow renderer) on and off while lightEnabled is set and neither the PDA nor the pause menu is
/// open. Death clears lightEnabled and turns the lamp off; respawn sets it again.
/// </summary>
[System.Serializable]
public class toggleHeadlamp : MonoBehaviour
{
	public bool lightEnabled = true;

	public virtual void Update ()
	{
		if (Input.GetButtonDown("Headlamp") && lightEnabled && !showHidePDA.pdaIsOpen && !pauseMenu.showMenu)
		{
			if (light && light.enabled || renderer && renderer.enabled)
			{
				turnOff();
			}
			else
			{
				turnOn();
			}
		}
	}

	public virtual void turnOff ()
	{
		setLamp(false);
	}

	public virtual void turnOn ()
	{
		setLamp(true);
	}

	private void setLamp (bool on)
	{
		if (light)
		{
			light.enabled = on;
		}
		if (renderer)
		{
			renderer.enabled = on;
		}
	}
}
