using UnityEngine;

[System.Serializable]
public class chapterPopUp : MonoBehaviour {

	//Message Text
	public string chapterText;
	
	
	// Use this for initialization
	public virtual void Start () {
	}
	
	// Update is called once per frame
	public virtual void Update () {
	}

	public virtual void OnTriggerEnter ( Collider other  ){
	
		if(other.gameObject.name == "Player"){
			chapterMsg.chapterTitle = Language.Get(chapterText, "alerts");
			chapterMsg.showChapter = true;	
			// Removes only this component, so the title shows once while the object and collider
			// stay.
			Object.Destroy(this);
		}
	}
}
