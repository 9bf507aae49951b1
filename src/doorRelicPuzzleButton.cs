/*
 * A door puzzle button: when robotArmTarget touches it while the parent's doorRelicPuzzle is
 * enabled and not open, it hands that component its buttonValue, raises buttonPressed and slides
 * the doorBtnMesh child 0.2 along local x. It then ignores further touches until ResetButton moves
 * the mesh back to the x recorded in Start.
 */
using UnityEngine;
	[System.Serializable]
	public class doorRelicPuzzleButton : MonoBehaviour {
	public int buttonValue;
	private bool buttonDown;
	private Transform doorRight;
	private Transform doorLeft;
	float origPositionX;
	public virtual void  Start (){
		doorRight = transform.parent;
		// Recorded before any press, so ResetButton can undo the 0.2 offset.
		origPositionX = transform.Find("doorBtnMesh").localPosition.x;
	}
	
	public virtual void  Update (){
		
	}

	public virtual void  OnTriggerEnter ( Collider  other  ){
		if(!((doorRelicPuzzle)transform.parent.GetComponent("doorRelicPuzzle")).doorOpen && other.gameObject.name == "robotArmTarget" && !buttonDown && ((doorRelicPuzzle)transform.parent.GetComponent("doorRelicPuzzle")).doorEnabled){
				((doorRelicPuzzle)transform.parent.GetComponent("doorRelicPuzzle")).buttonValue = buttonValue;
			((doorRelicPuzzle)transform.parent.GetComponent("doorRelicPuzzle")).buttonPressed = true;
			DepressButton ();
		}
	}

	public virtual void  DepressButton (){
		transform.Find("doorBtnMesh").localPosition = new Vector3(transform.Find("doorBtnMesh").localPosition.x + .2f, transform.Find("doorBtnMesh").localPosition.y, transform.Find("doorBtnMesh").localPosition.z);
		buttonDown=true;
	}

	public virtual void  ResetButton (){
		transform.Find("doorBtnMesh").localPosition = new Vector3(origPositionX, transform.Find("doorBtnMesh").localPosition.y, transform.Find("doorBtnMesh").localPosition.z);
		buttonDown=false;
	}
}
