using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// On the door that holds the relic buttons. A button pressed by the robot arm hands over its
/// buttonValue and sets buttonPressed; Update takes each press in turn. Once as many presses as the
/// combination holds are in, the door opens (its animation plays) if they match it in order, and
/// otherwise every button is reset for another try.
/// </summary>
[System.Serializable]
public class doorRelicPuzzle : MonoBehaviour
{
	public int[] combination;
	public bool doorEnabled = true;
	[HideInInspector]
	public bool doorOpen;
	[HideInInspector]
	public int buttonValue;
	[HideInInspector]
	public bool buttonPressed;
	private List<int> presses = new List<int>();

	public virtual void Update ()
	{
		if (!buttonPressed) return;
		buttonPressed = false;
		presses.Add(buttonValue);
		if (presses.Count < combination.Length) return;
		for (int i = 0; i < combination.Length; i++)
		{
			if (presses[i] != combination[i])
			{
				presses.Clear();
				foreach (doorRelicPuzzleButton button in GetComponentsInChildren(typeof(doorRelicPuzzleButton)))
				{
					button.ResetButton();
				}
				return;
			}
		}
		doorOpen = true;
		animation.Play();
	}
}
