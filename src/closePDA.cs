/*
 * Clicking this object closes the PDA by calling hidePDA on the showHidePDA component of the
 * object named masterController.
 */
using UnityEngine;

[System.Serializable]
public class closePDA : MonoBehaviour {

	//masterController object.
	public GameObject masterC;
	
	//==================================================================
	// Use for Start
	//==================================================================

	public virtual void Start ()
	{
		// Start replaces any masterC set in the Inspector. GameObject.Find returns null when no
		// object has that name.
		masterC = (GameObject.Find ("masterController"));
	}
	
	//==================================================================
	// Update is called once per frame
	//==================================================================

	public virtual void Update ()
	{
	}
	
	//==================================================================
	// Description: Close PDA.
	//==================================================================
	
	public virtual void OnClick ()
	{
		((showHidePDA)masterC.GetComponent("showHidePDA")).hidePDA();
	}
}
