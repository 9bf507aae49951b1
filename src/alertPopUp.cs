using UnityEngine;

[System.Serializable]
public class alertPopUp : MonoBehaviour {

	//Message Text
	public string alertText;
	
	
	// Use this for initialization
	public virtual void Start () {
	}
	
	// Update is called once per frame
	public virtual void Update () {
	}

	public virtual void OnTriggerEnter ( Collider other  ){
	
		if(other.gameObject.name == "Player"){
			alertMsg.alertMessage = Language.Get(alertText, "alerts");
			alertMsg.showAlert = true;
			// Removes only this component, so the alert fires once while the object and collider
			// stay.
			Object.Destroy(this);
		}
	}
}
