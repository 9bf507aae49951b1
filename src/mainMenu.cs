/*
 * Runs the main menu and the chapter loader: it starts new or saved games, maps chapter numbers to
 * scenes, and rebuilds the PDA's document, log and science tables from logTracker's parallel
 * arrays colLogs (text keys), colChap (chapter) and colType (table). startNewChapter and
 * ResumeSavedGame set the static flags, fade out, wait two seconds and run loadChapter, which
 * loads the scene and repopulates the tables; ResumeSavedGame then restores saved positions.
 * ShowChapters and ShowAllChapters reveal chapter-select buttons, the first only for chapters that
 * have collected entries.
 */
using UnityEngine;
using System.Collections;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[System.Serializable]
public class mainMenu : MonoBehaviour
{
	private GameObject player;
	
	private GameObject aelita;
	
	private GameObject mainMenuGUI;
	
	private GameObject curTable;
	
	/// <summary>
	/// Indexed by chapter number: slot 0 is null and chapters 1 to 20 map to scenes, several
	/// sharing one, so chapter 5 loads russianTown and chapter 20 loads greenland.
	/// </summary>
	public UnityScript.Lang.Array sceneNames = new UnityScript.Lang.Array(new object[]{null, "landingSite", "landingSite", "russianTown", "russianTown", "russianTown", "russianTown", "wasteland", "wasteland", "nightfall", "nightfall", "deadForest", "deadForest", "cliffs", "cliffs", "cliffs", "crater", "crater", "crater", "crater", "greenland"});
	
	public Transform logEntryPrefab;
	
	private Transform newLogEntry;
	
	private GameObject logTable;
	
	private GameObject docTable;
	
	private GameObject sciTable;
	
	private GameObject newLogTitle;
	
	private GameObject newLogBody;
	
	private string thisLogName;
	
	[System.NonSerialized]
	public static bool showMainMenu = true;
	
	/// <summary>
	/// loadChapter reads this to choose between dropping the current chapter's entries and
	/// rebuilding only earlier chapters, or restoring every chapter up to the current one.
	/// </summary>
	[System.NonSerialized]
	[HideInInspector]
	public static bool levelStart = true;
	
	[System.NonSerialized]
	[HideInInspector]
	public static bool sceneStart = true;
	
	/// <summary>
	/// When set, loadChapter ignores the save and gives the PDA only the intro document.
	/// </summary>
	private bool newGame;
	
	private string sceneName;
	
	private Component[] chapLabels;
	
	private Component[] chapButtons;
	
	public GameObject lastCheckpointBtn;
	
	/// <summary>
	/// Chapter-select buttons in chapter order: ShowChapters pairs the first with chapter 1, the
	/// second with chapter 2, and so on.
	/// </summary>
	public UIButtonKeys[] chapBtnKeys;
	public GameObject resumeBtn;
	public virtual void Awake (){
		// Keeping this object across scene loads lets the coroutines started here keep running
		// after Application.LoadLevel in loadChapter.
		Object.DontDestroyOnLoad(transform.gameObject);
		Screen.lockCursor = false;
	}
	public virtual void Start (){
		docTable = GameObject.Find("/masterController/pdaGUI/Camera/Anchor/DocPanel/DocList/SubPanel/Table");
		logTable = GameObject.Find("/masterController/pdaGUI/Camera/Anchor/LogPanel/LogList/SubPanel/Table");
		sciTable = GameObject.Find("/masterController/pdaGUI/Camera/Anchor/SciPanel/SciList/SubPanel/Table");
		mainMenuGUI = GameObject.Find("mainMenuGUI/Camera");
		// The chapter panel's labels and buttons, found also while hidden: label 0 is the panel's
		// heading, label n and button n-1 belong to chapter n.
		chapLabels = transform.Find("mainMenuGUI/Camera/Anchor/chapterPanel").GetComponentsInChildren(typeof(UILabel), true);
		chapButtons = transform.Find("mainMenuGUI/Camera/Anchor/chapterPanel").GetComponentsInChildren(typeof(UIImageButton), true);
		// The last-checkpoint button starts hidden, and the resume button is shown only when the
		// save holds a curChap entry.
		lastCheckpointBtn.SetActiveRecursively(false);
		if (ES2.Exists("lpSave.txt?tag=curChap")){
			resumeBtn.SetActiveRecursively(true);
		}
	}
	public virtual void Update (){
		// GetKey is true while a key is held, so holding C, H and P together starts a new
		// ShowAllChapters run every frame.
		if (Input.GetKey("c") && Input.GetKey("h") && Input.GetKey("p")){
			StartCoroutine_Auto(ShowAllChapters());
		}
	}
	public virtual IEnumerator ResumeSavedGame (){
		Time.timeScale = 1;
		pauseMenu.showMenu = false;
		levelStart = false;
		sceneStart = false;
		newGame = false;
		showMainMenu = false;
		// The fade is started, then two seconds pass before the chapter is loaded.
		FadeInOrOut.FadeAndLoadLevel(false, Color.black, 0.50f, 0);
		yield return new WaitForSeconds(2);
		// Without a saved curChap, logTracker.curChap keeps its current value.
		if (ES2.Exists("lpSave.txt?tag=curChap")){
			logTracker.curChap = ES2.Load<int>("lpSave.txt?tag=curChap");
		}
		print("saved chapter: " + ES2.Load<int>("lpSave.txt?tag=curChap"));
		// newGame and levelStart are false here, so loadChapter restores every saved entry up to
		// and including the saved chapter before positions are applied.
		yield return StartCoroutine_Auto(loadChapter(logTracker.curChap));
		player = GameObject.Find("/Player");
		aelita = GameObject.Find("/Aelita");
		if (ES2.Exists("lpSave.txt?tag=playerPosition")){
			player.transform.position = ES2.Load<Vector3>("lpSave.txt?tag=playerPosition");
		}
		if (ES2.Exists("lpSave.txt?tag=aelitaPosition")){
			Vector3 newPosition = ES2.Load<Vector3>("lpSave.txt?tag=aelitaPosition");
			// A zero vector counts as no saved position, and Aelita stays where the scene put her.
			if ( newPosition != Vector3.zero ) {
				aelita.transform.position = newPosition;
			}
		}
		// Only when both tags exist and doAdjustEnv is true is the named child of triggers moved
		// onto the restored player position.
		if (ES2.Exists("lpSave.txt?tag=adjustEnvironment") && ES2.Exists("lpSave.txt?tag=doAdjustEnv") && ES2.Load<bool>("lpSave.txt?tag=doAdjustEnv") == true){
			GameObject adjustEnvironmentObj = GameObject.Find("triggers/" + ES2.Load<string>("lpSave.txt?tag=adjustEnvironment"));
			adjustEnvironmentObj.transform.position = player.transform.position;
			// Set here too, so the checkpoint saves it again even if its message comes first.
			adjustEnvironment.lastApplied = adjustEnvironmentObj;
		}
	}
	/// <summary>
	/// The flags come from the caller: with nGame true the PDA gets only the intro document, and
	/// with lStart true the chapter's own entries are dropped before rebuilding.
	/// </summary>
	public virtual IEnumerator startNewChapter (int level, bool lStart, bool sStart, bool nGame){
		Time.timeScale = 1;
		pauseMenu.showMenu = false;
		levelStart = lStart;
		sceneStart = sStart;
		newGame = nGame;
		showMainMenu = false;
		FadeInOrOut.FadeAndLoadLevel(false, Color.black, 0.50f, 0);
		yield return new WaitForSeconds(2);
		yield return StartCoroutine_Auto(loadChapter(level));
	}
	public virtual IEnumerator loadChapter (int level){
		showMainMenu = false;
		// level must index sceneNames, from 1 to 20; slot 0 holds null.
		sceneName = (string)sceneNames[level];
		pauseMenu.pauseEnabled = true;
		Application.LoadLevel(sceneName);
		logTracker.curChap = level;
		// Waiting one frame lets the scene load requested above happen before the tables are
		// cleared and rebuilt.
		yield return null;
		// Entries are named from this counter, which counts down: the first rebuilt entry is
		// 900log, the next 899log.
		logTracker.itemNo = 900;
		foreach (Transform childDocLog in docTable.transform){
			Destroy(childDocLog.gameObject);
		}
		foreach (Transform childLogLog in logTable.transform){
			Destroy(childLogLog.gameObject);
		}
		foreach (Transform childSciLog in sciTable.transform){
			Destroy(childSciLog.gameObject);
		}
		// Destroy takes effect at the end of the frame, and the new entries reuse names such as
		// 900log, so this wait keeps the path lookups below from finding the old entries.
		yield return null;
		// The intro is recorded as chapter 1, type 0, so later rebuilds put it in the document
		// table.
		if (newGame){
			newLogEntry = (Transform)Object.Instantiate(logEntryPrefab, docTable.transform.position, docTable.transform.rotation);
			newLogEntry.gameObject.name = logTracker.itemNo + "log";
			newLogEntry.gameObject.transform.parent = docTable.transform;
			newLogEntry.gameObject.transform.localScale = new Vector3(1, 1, 1);
			newLogTitle = GameObject.Find("/masterController/pdaGUI/Camera/Anchor/DocPanel/DocList/SubPanel/Table/" + logTracker.itemNo + "log" + "/Title");
			(newLogTitle.GetComponent("UILabel") as UILabel).text = Language.Get("pda_intro_title", "documents");
			newLogBody = GameObject.Find("/masterController/pdaGUI/Camera/Anchor/DocPanel/DocList/SubPanel/Table/" + logTracker.itemNo + "log" + "/Tween/Description");
			(newLogBody.GetComponent("UILabel") as UILabel).text = Language.Get("pda_intro", "documents");
			logTracker.colLogs.push("pda_intro");
			logTracker.colChap.push(1);
			logTracker.colType.push(0);
			logTracker.itemNo--;
		}
		else {
			// colChap and colType are loaded only when colLogs exists; otherwise all three keep
			// their in-memory contents.
			if (ES2.Exists("lpSave.txt?tag=colLogs")){
				logTracker.colLogs = (UnityScript.Lang.Array)ES2.LoadArray<string>("lpSave.txt?tag=colLogs");
				if (ES2.Exists("lpSave.txt?tag=colChap")){
					logTracker.colChap = (UnityScript.Lang.Array)ES2.LoadArray<int>("lpSave.txt?tag=colChap");
				}
				if (ES2.Exists("lpSave.txt?tag=colType")){
					logTracker.colType = (UnityScript.Lang.Array)ES2.LoadArray<int>("lpSave.txt?tag=colType");
				}
			}
			if (levelStart){
				// Removing an entry shifts the next one into slot i, so i is decremented to check
				// it; colType is guarded because it can be shorter than the others when its tag
				// was not saved.
				for (int i = 0;i < logTracker.colLogs.length;i++){
					if (RuntimeServices.EqualityOperator(logTracker.colChap[i], logTracker.curChap)){
						logTracker.colLogs.RemoveAt(i);
						logTracker.colChap.RemoveAt(i);
						if (i < logTracker.colType.length){
							logTracker.colType.RemoveAt(i);
						}
						i--;
					}
				}
				// Starting chapter 1 dropped the intro, which is recorded as chapter 1, so it is
				// recreated and recorded again.
				if (level == 1){
					newLogEntry = (Transform)Object.Instantiate(logEntryPrefab, docTable.transform.position, docTable.transform.rotation);
					newLogEntry.gameObject.name = logTracker.itemNo + "log";
					newLogEntry.gameObject.transform.parent = docTable.transform;
					newLogEntry.gameObject.transform.localScale = new Vector3(1, 1, 1);
					newLogTitle = GameObject.Find("/masterController/pdaGUI/Camera/Anchor/DocPanel/DocList/SubPanel/Table/" + logTracker.itemNo + "log" + "/Title");
					(newLogTitle.GetComponent("UILabel") as UILabel).text = Language.Get("pda_intro_title", "documents");
					newLogBody = GameObject.Find("/masterController/pdaGUI/Camera/Anchor/DocPanel/DocList/SubPanel/Table/" + logTracker.itemNo + "log" + "/Tween/Description");
					(newLogBody.GetComponent("UILabel") as UILabel).text = Language.Get("pda_intro", "documents");
					logTracker.colLogs.push("pda_intro");
					logTracker.colChap.push(1);
					logTracker.colType.push(0);
					logTracker.itemNo--;
				}
				// Only chapters before the current one are rebuilt, in chapter order and then
				// array order: with curChap 3, entries of chapters 1 and 2 are shown.
				for (int l = 1;l < logTracker.curChap;l++){
					for (int k = 0;k < logTracker.colLogs.length;k++){
						if (RuntimeServices.EqualityOperator(logTracker.colChap[k], l)){
							// Type 0 goes to the document table, 1 to the log table and 2 to the
							// science table; any other type leaves curTable as it was set for the
							// previous entry.
							if (RuntimeServices.EqualityOperator(logTracker.colType[k], 0)){
								curTable = docTable;
								(transform.gameObject.GetComponent("showHidePDA") as showHidePDA).showDocWindow();
							}
							if (RuntimeServices.EqualityOperator(logTracker.colType[k], 1)){
								curTable = logTable;
								(transform.gameObject.GetComponent("showHidePDA") as showHidePDA).showLogWindow();
							}
							if (RuntimeServices.EqualityOperator(logTracker.colType[k], 2)){
								curTable = sciTable;
								(transform.gameObject.GetComponent("showHidePDA") as showHidePDA).showSciWindow();
							}
							newLogEntry = (Transform)Object.Instantiate(logEntryPrefab, curTable.transform.position, curTable.transform.rotation);
							newLogEntry.gameObject.name = logTracker.itemNo + "log";
							newLogEntry.gameObject.transform.parent = curTable.transform;
							newLogEntry.gameObject.transform.localScale = new Vector3(1, 1, 1);
							// The entry is looked up by the table's name followed by the entry
							// name, and its title uses the text key plus _title.
							newLogTitle = GameObject.Find(curTable.name + "/" + logTracker.itemNo + "log" + "/Title");
							thisLogName = Language.Get(logTracker.colLogs[k] + "_title", "documents");
							(newLogTitle.GetComponent("UILabel") as UILabel).text = thisLogName;
							newLogBody = GameObject.Find(curTable.name + "/" + logTracker.itemNo + "log" + "/Tween/Description");
							(newLogBody.GetComponent("UILabel") as UILabel).text = Language.Get((string)logTracker.colLogs[k], "documents");
							logTracker.itemNo--;
						}
					}
				}
			}
			else {
				print("not a level start");
				// Unlike the level-start branch, this includes the current chapter: with curChap
				// 3, chapters 1, 2 and 3 are shown.
				for (int j = 1;j <= logTracker.curChap;j++){
					for (int jk = 0;jk < logTracker.colLogs.length;jk++){
						print(logTracker.colLogs.length);
						if (RuntimeServices.EqualityOperator(logTracker.colChap[jk], j)){
							if (RuntimeServices.EqualityOperator(logTracker.colType[jk], 0)){
								curTable = docTable;
								(transform.gameObject.GetComponent("showHidePDA") as showHidePDA).showDocWindow();
							}
							if (RuntimeServices.EqualityOperator(logTracker.colType[jk], 1)){
								curTable = logTable;
								(transform.gameObject.GetComponent("showHidePDA") as showHidePDA).showLogWindow();
							}
							if (RuntimeServices.EqualityOperator(logTracker.colType[jk], 2)){
								curTable = sciTable;
								(transform.gameObject.GetComponent("showHidePDA") as showHidePDA).showSciWindow();
							}
							newLogEntry = (Transform)Object.Instantiate(logEntryPrefab, curTable.transform.position, curTable.transform.rotation);
							newLogEntry.gameObject.name = logTracker.itemNo + "log";
							newLogEntry.gameObject.transform.parent = curTable.transform;
							newLogEntry.gameObject.transform.localScale = new Vector3(1, 1, 1);
							newLogTitle = GameObject.Find(curTable.name + "/" + logTracker.itemNo + "log" + "/Title");
							thisLogName = Language.Get(logTracker.colLogs[jk] + "_title", "documents");
							(newLogTitle.GetComponent("UILabel") as UILabel).text = thisLogName;
							newLogBody = GameObject.Find(curTable.name + "/" + logTracker.itemNo + "log" + "/Tween/Description");
							(newLogBody.GetComponent("UILabel") as UILabel).text = Language.Get((string)logTracker.colLogs[jk], "documents");
							logTracker.itemNo--;
						}
					}
				}
			}
		}
	}
	public virtual IEnumerator ShowAllChapters (){
		UILabel chapLabel;
		Transform childLogLog;
		// The same work repeats for 20 frames; button n is given label n and the chap_n_title
		// text, starting at 1.
		for (int i = 0;i < 20;i++){
			int k = 1;
			foreach (Component chapButton in chapButtons){
				chapButton.gameObject.SetActiveRecursively(true);
				chapLabel = (UILabel)chapLabels[k];
				chapLabel.text = Language.Get("chap_" + k + "_title", "travel");
				k++;
			}
			yield return null;
		}
	}
	public virtual IEnumerator ShowChapters (){
		UILabel chapLabel;
		Transform childLogLog;
		// Repeats for 20 frames; for each button, i is its chapter number, counting from 1.
		for (int j = 0;j < 20;j++){
			int i = 1;
			foreach (UIButtonKeys key in chapBtnKeys){
				UIImageButton chapButton = key.gameObject.GetComponent("UIImageButton") as UIImageButton;
				BoxCollider chapCollide = key.gameObject.GetComponent("BoxCollider") as BoxCollider;
				// A button is revealed if any collected entry has its chapter; several matches
				// reapply the same settings.
				for (int k = 0;k < logTracker.colLogs.length;k++){
					if (RuntimeServices.EqualityOperator(logTracker.colChap[k], i)){
						chapButton.gameObject.SetActiveRecursively(true);
						// Resizes the button's collider to a 1 by 2 by 1 box centred one unit up.
						chapCollide.center = new Vector3(0, 1, 0);
						chapCollide.size = new Vector3(1, 2, 1);
						chapLabel = (UILabel)chapLabels[i];
						chapLabel.text = Language.Get("chap_" + i + "_title", "travel");
					}
				}
				i++;
			}
			yield return null;
		}
	}
	public virtual void ShowResumeButton (){
	}
}
