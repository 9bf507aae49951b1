/*
 * Adds a collected entry to the PDA when Player walks into it: it opens the PDA, waits 0.9 s,
 * switches to the document, log or science window chosen by logType and hides the pickup's
 * document mesh. With a prefab set, it builds a numbered entry with localized title and body in
 * that window's table and links its ExpandBtn navigation to the entry added before it. It then
 * records the entry in logTracker, decrements the shared counter and removes itself.
 */
using UnityEngine;
using System.Collections;
using UnityScript.Lang;
	[System.Serializable]
	public class logEntry : MonoBehaviour {
	private GameObject player;
	private GameObject masterC;
	public Transform logEntryPrefab;
	private Transform newLogEntry;
	private GameObject docTable;
	private GameObject logTable;
	private GameObject sciTable;
	private GameObject curTable;
	private GameObject docMesh;
	public string logBody;
	private string thisLogName;
	public bool giveKey;
	public int logType;
	public virtual void  Start (){
		masterC = GameObject.Find("/masterController");
		docTable = ((showHidePDA)GameObject.Find("/masterController").GetComponent("showHidePDA")).docTable.gameObject;
		logTable = ((showHidePDA)GameObject.Find("/masterController").GetComponent("showHidePDA")).logTable.gameObject;
		sciTable = ((showHidePDA)GameObject.Find("/masterController").GetComponent("showHidePDA")).sciTable.gameObject;
		player = GameObject.Find("/Player");
	}

	public virtual void  Update (){
		
	}

	public virtual void  OnTriggerEnter ( Collider  other  ){
		if(other.gameObject.name == "Player")
			StartCoroutine(AddLogEntry());
	}

	public virtual IEnumerator AddLogEntry (){
			((showHidePDA)masterC.GetComponent("showHidePDA")).showPDA();
			yield return new WaitForSeconds (.9f);
				if(logType == 0){ //this is a document
					curTable = docTable;
					((showHidePDA)masterC.GetComponent("showHidePDA")).showDocWindow();
				}
				if(logType == 1){ //this is a log
					curTable = logTable;
					((showHidePDA)masterC.GetComponent("showHidePDA")).showLogWindow();
				}
				if(logType == 2){ //this is sci
					curTable = sciTable;
					((showHidePDA)masterC.GetComponent("showHidePDA")).showSciWindow();
				}
	if(GameObject.Find("/logFiles/" + gameObject.name + "/russianDocument1")){ //hide the document
		docMesh = GameObject.Find("/logFiles/" + gameObject.name + "/russianDocument1");
		docMesh.SetActiveRecursively(false);
	}
			if (logEntryPrefab) { //for objects that require them
				newLogEntry = (Transform)Instantiate(logEntryPrefab, curTable.transform.position, curTable.transform.rotation);
				// The number must stay three digits, because the scan below reads it back by
				// cutting the last three characters.
				newLogEntry.gameObject.name = logTracker.itemNo + "log"; //give it a name 992log
				newLogEntry.gameObject.transform.parent = curTable.transform; //move to correct parent
				newLogEntry.gameObject.transform.localScale = new Vector3(1,1,1); //set scale to 1 just in case
				// Found by path, so the prefab needs children named Title and Tween/Description.
				GameObject newLogTitle = GameObject.Find(curTable.name + "/" + logTracker.itemNo + "log" + "/Title"); //find the new log entry title
			thisLogName = Language.Get(logBody + "_title", "documents");
				((UILabel)newLogTitle.GetComponent("UILabel")).text = thisLogName; //set the title
				GameObject newLogBody = GameObject.Find(curTable.name + "/" + logTracker.itemNo + "log"  + "/Tween/Description");
				((UILabel)newLogBody.GetComponent("UILabel")).text = Language.Get(logBody, "documents"); //set the body
			}
	
		yield return null;
			// 999 is a ceiling; the loop keeps the smallest number above the new one, e.g. with
			// 995log and 994log present and itemNo 993 it picks 994.
			int prevLog=999;
				foreach(Transform otherLogs in curTable.transform){ //check all log instances
					// Turns "994log" into "994"; a child name shorter than six characters would
					// throw.
					string thisNo = otherLogs.gameObject.name.Remove(3,3);
					if(UnityBuiltins.parseInt(thisNo) > logTracker.itemNo && UnityBuiltins.parseInt(thisNo) < UnityBuiltins.parseInt(prevLog))
						prevLog = UnityBuiltins.parseInt(thisNo); //find previous log
				}
				if(prevLog < 999){ //if another log found then link up arrows
					GameObject newLogExpandBtn = GameObject.Find(curTable.name + "/" + logTracker.itemNo + "log" + "/ExpandBtn");
					GameObject prevLogItem = GameObject.Find(curTable.name + "/" + prevLog + "log"  + "/ExpandBtn");
					// The new entry's down key leads to the previous entry and that entry's up key
					// leads back, so newer entries sit above older ones.
					UIButtonKeys selectDown = (UIButtonKeys)prevLogItem.GetComponent("UIButtonKeys");
					((UIButtonKeys)newLogExpandBtn.GetComponent("UIButtonKeys")).selectOnDown = selectDown;
					GameObject prevLogExpandBtn = GameObject.Find(curTable.name + "/" + prevLog + "log"  + "/ExpandBtn");
					UIButtonKeys prevSelectUp = (UIButtonKeys)newLogExpandBtn.GetComponent("UIButtonKeys");
					((UIButtonKeys)prevLogExpandBtn.GetComponent("UIButtonKeys")).selectOnUp = prevSelectUp;
				}
				((UIDraggablePanel)curTable.transform.parent.GetComponent("UIDraggablePanel")).ResetPosition();
				if(giveKey)
					inventory.hasKey+=1;
			logTracker.colLogs.push(logBody);
			logTracker.colChap.push(logTracker.curChap);
			logTracker.colType.push(logType);
			// Lowering itemNo gives the next entry a smaller number, which lets the search above
			// find this one as its predecessor.
			logTracker.itemNo-=1;
			yield return null;
		// Removes only this component, so the trigger cannot add the entry again.
		Destroy(this);
	}
}
