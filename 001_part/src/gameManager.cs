/*
 * Wires player input to game actions: IOManager turns UI button GameObjects and polled keyboard
 * keys into inputObject entries, and the gameManager singleton looks each event up in its
 * inputList. It then hands the event back to IOManager.processCommands, which scans every
 * commandQue for a matching input and state and calls cmdProcessing with that queue's index, and
 * that index selects a gameFramework action in a fixed switch. gameManager.Awake must run first to
 * set the static instance that every Get() call relies on. Start then builds the input list and
 * command queues before setting startInput, which gates key polling.
 */
using UnityEngine;

[System.Serializable]
public class inputObject {
	public inputType iType;
	public GameObject referenceObject;
	public KeyCode referenceKey;
	public inputObject(inputType type, GameObject refObj) {
		iType = type;
		referenceObject = refObj;
	}
	public inputObject(inputType type, KeyCode refKey) {
		iType = type;
		referenceKey = refKey;
	}
}
[System.Serializable]
public class commandObject {
	public inputObject[] command;
	public float timeTo;
	public float timeFrom;
	public float timedAt;
	public bool state;
	public bool happening;
	public commandObject(inputObject[] iO, float tA, float tF, bool uD) {
		command = iO;
		timeTo = tA;
		timeFrom = tF;
		state = uD;
	}
}
[System.Serializable]
public class commandQue {
	public commandObject[] commands;
	public commandQue(commandObject[] cO) {
		commands = cO;
	}
}
[System.Serializable]
public partial class IOManager : MonoBehaviour {
	public GameObject[] inputsList;
	/// <summary>
	/// The last entry of inputsList must carry a keyInputList and is not an input itself; the
	/// others become ButtonUI entries, followed by its keys as Keyboard entries. For example, 4
	/// GameObjects and 2 keys give buttons at 0-2 and keys at 3-4, with seperator set to 3.
	/// </summary>
	public void initInputs() {
		keyInputList keyInput = inputsList[inputsList.Length - 1].GetComponent(typeof(keyInputList)) as keyInputList;
		inputObject[] totalInputs = new inputObject[inputsList.Length - 1 + keyInput.inputs.Length];
		for (int i = 0; i < totalInputs.Length; i++) {
			if (i < inputsList.Length-1) {
				totalInputs[i] = new inputObject(inputType.ButtonUI,inputsList[i]);
			} else {
				// Only the first keyboard index is recorded, and only while seperator is still 0.
				if (gameManager.Get().seperator == 0)
					gameManager.Get().seperator = i;
				// Subtracting inputsList.Length-1 maps slot i back to a 0-based position in
				// keyInput.inputs: slot 3 above reads key 0.
				totalInputs[i] = new inputObject(inputType.Keyboard,keyInput.inputs[i-inputsList.Length+1]);
			}
		}
		gameManager.Get().initiateInputs(totalInputs);
	}
	/// <summary>
	/// Forwards obj as a press only if it appears anywhere in inputsList, and logs an error
	/// otherwise.
	/// </summary>
	public void inputPress(GameObject obj) {
		Debug.Log("IOManager - inputPress ="+obj);
		bool found = false;
		for (int i = 0; i < inputsList.Length; i++) {
			if (inputsList[i] == obj) {
				found = true;
				gameManager.Get().inputProcessing(obj, true);
				break;
			}
		}
		if (!found) {
			Debug.LogError("Unknown Input Received, please identify GameObject \n\"" + obj + "\"");
		}
	}
	/// <summary>
	/// Release counterpart of inputPress, forwarding state false.
	/// </summary>
	public void inputRelease(GameObject obj) {
		bool found = false;
		for (int i = 0; i < inputsList.Length; i++) {
			if (inputsList[i] == obj) {
				found = true;
				gameManager.Get().inputProcessing(obj, false);
				break;
			}
		}
		if (!found) {
			Debug.LogError("Unknown Input Received, please identify GameObject \n\"" + obj + "\"");
		}
	}
	/// <summary>
	/// Walks every queue, every step and every input of that step. When an input matches iObj (by
	/// GameObject for UI entries, by KeyCode otherwise) and the step's state equals the press or
	/// release state, the queue's index is dispatched. There is no break, so an input listed in
	/// several steps or queues triggers cmdProcessing once per match.
	/// </summary>
	public void processCommands(inputObject iObj, int i, bool state) {
		for (int comQueue = 0; comQueue < gameManager.Get().commandsList.Length; comQueue++) {
			for (int specCom = 0; specCom < gameManager.Get().commandsList[comQueue].commands.Length; specCom++) {
				for (int cmd = 0; cmd < gameManager.Get().commandsList[comQueue].commands[specCom].command.Length; cmd++) {
					if (iObj.referenceObject != null) {
						GameObject otherCmd = gameManager.Get().commandsList[comQueue].commands[specCom].command[cmd].referenceObject;
						GameObject thisCmd = iObj.referenceObject;
						if (thisCmd == otherCmd && gameManager.Get().commandsList[comQueue].commands[specCom].state == state) {
							gameManager.Get().cmdProcessing(comQueue);
						}
					} else if (iObj.referenceObject == null) {
						KeyCode otherCmd = gameManager.Get().commandsList[comQueue].commands[specCom].command[cmd].referenceKey;
						KeyCode thisCmd = iObj.referenceKey;
						if (thisCmd == otherCmd && gameManager.Get().commandsList[comQueue].commands[specCom].state == state) {
							gameManager.Get().cmdProcessing(comQueue);
						}
					}
				}
			}
		}
	}
	/// <summary>
	/// Resets the happening flag on every step of que and leaves the other fields as they are.
	/// </summary>
	public void clearQue(commandQue que) {
		for (int cmdQue = 0; cmdQue < que.commands.Length; cmdQue++) {
			if (que.commands[cmdQue].happening)
				que.commands[cmdQue].happening = false;
		}
	}
	/// <summary>
	/// Once startInput is set, Input.GetKey polls each key every frame. A held key is therefore
	/// reported as a press on every frame, about 30 times a second at the frame-rate target, and
	/// keys never send a release.
	/// </summary>
	public void Update() {
		if (gameManager.Get().startInput) {
			keyInputList keyInput = inputsList[inputsList.Length - 1].GetComponent(typeof(keyInputList)) as keyInputList;
			for (int i = 0; i < keyInput.inputs.Length; i++) {
				if (Input.GetKey(keyInput.inputs[i])) {
					gameManager.Get().inputProcessing(keyInput.inputs[i], true);
				}
			}
		}
	}
	public void Main () {
	
	}
}
[System.Serializable]
public class characterManager : MonoBehaviour {
	public void Main () {
	
	}
}
[System.Serializable]
public enum LogoPositioning {
	Centered = 0,
	Stretched = 1,
}

[System.Serializable]
public enum SplashType {
	LoadNextLevelThenFadeOut = 0,
	FadeOutThenLoadNextLevel = 1,
}
[System.Serializable]
public enum scenes {
	Starting = 0,
	Loading = 1,
	Logo = 2,
	Stage = 3,
}
[System.Serializable]
public enum OS {
	Nil=0,
	iOS=1,
	Android=2,
	Windows=3,
	Mac=4,
	Web=5,
	Flash=6, 
	Wii=7,
	PS3=8,
	Xbox=9,
}
[System.Serializable]
public class gameManager : MonoBehaviour {
	/// <summary>
	/// Assigned in Awake; Get() returns null before that, and the managers in this file reach
	/// gameManager only through it.
	/// </summary>
	[System.NonSerialized]
	public static gameManager theGameManager;
	public GameObject mainCamera;
	public GameObject UICamera;
	public gameData gData;
	public gameFramework gFramework;
	public menuManager menuMan;
	public IOManager IOMan;
	public characterManager charMan;
	public levelManager levelMan;
	public storyManager storyMan;
	public soundManager soundMan;
	public PLManager plManager;
	[System.NonSerialized]
	public static OS currentOS = OS.Nil;
	[System.NonSerialized]
	public static scenes currentScene = scenes.Stage;
	[System.NonSerialized]
	public static scenes nextScene = scenes.Logo;
	[System.NonSerialized]
	public static bool gamePause = true;
	public inputObject[] inputList;
	/// <summary>
	/// Each queue's index here is the case number handled by cmdProcessing.
	/// </summary>
	public commandQue[] commandsList;
	/// <summary>
	/// Index of the first keyboard entry in inputList; entries below it are UI buttons.
	/// </summary>
	public int seperator;
	public bool startInput = false;
	public static gameManager Get() {
		return theGameManager;
	}
	public void Awake ()
	{
		Debug.Log("PART 1 - gameManager - Awake()");
		// Caps the frame rate, then collects the sibling manager components on this GameObject and
		// logs an error for each one that is absent.
		Application.targetFrameRate = 30;
		theGameManager = GetComponent(typeof(gameManager)) as gameManager;
		if (theGameManager == null) {
			Debug.LogError("No Object of Type \"" + typeof(gameManager) + "\" was found.");
		}
		menuMan = GetComponent(typeof(menuManager)) as menuManager;
		if (menuMan == null) {
			Debug.LogError("No Object of Type \"" + typeof(menuManager) + "\" was found.");
		}
		IOMan = GetComponent(typeof(IOManager)) as IOManager;
		if (IOMan == null) {
			Debug.LogError("No Object of Type \"" + typeof(IOManager) + "\" was found.");
		}
		charMan = GetComponent(typeof(characterManager)) as characterManager;
		if (charMan == null) {
			Debug.LogError("No Object of Type \"" + typeof(characterManager) + "\" was found.");
		}
		levelMan = GetComponent(typeof(levelManager)) as levelManager;
		if (levelMan == null) {
			Debug.LogError("No Object of Type \"" + typeof(levelManager) + "\" was found.");
		}
		storyMan = GetComponent(typeof(storyManager)) as storyManager;
		if (storyMan == null) {
			Debug.LogError("No Object of Type \"" + typeof(storyManager) + "\" was found.");
		}
		soundMan = GetComponent(typeof(soundManager)) as soundManager;
		if (soundMan == null) {
			Debug.LogError("No Object of Type \"" + typeof(soundManager) + "\" was found.");
		}
		// Platforms not listed leave currentOS at Nil, so detection is tried again on a later
		// Awake.
		if (currentOS == OS.Nil)
		{
			RuntimePlatform platform = Application.platform;
			if (platform == RuntimePlatform.IPhonePlayer)
				currentOS = OS.iOS;
			else if (platform == RuntimePlatform.Android)
				currentOS = OS.Android;
			else if (platform == RuntimePlatform.WindowsPlayer || platform == RuntimePlatform.WindowsEditor)
				currentOS = OS.Windows;
			else if (platform == RuntimePlatform.OSXEditor || platform == RuntimePlatform.OSXPlayer || platform == RuntimePlatform.OSXDashboardPlayer)
				currentOS = OS.Mac;
			else if (platform == RuntimePlatform.OSXWebPlayer || platform == RuntimePlatform.WindowsWebPlayer || platform == RuntimePlatform.NaCl)
				currentOS = OS.Web;
			else if (platform == RuntimePlatform.FlashPlayer)
				currentOS = OS.Flash;
			else if (platform == RuntimePlatform.PS3)
				currentOS = OS.PS3;
			else if (platform == RuntimePlatform.XBOX360)
				currentOS = OS.Xbox;
		}
	}
	public void Start() {
		// plManager is read by cmdProcessing case 14.
		plManager = (PLManager)GameObject.FindWithTag("PLManager").GetComponent("PLManager");
		Debug.Log("PART 2 - gameManager - Start()");
		Debug.Log("currentScene = "+currentScene);
		// In the Stage scene, save data loads first and inputs are built before the command
		// queues. startInput is set last, so Update never polls keys before inputList and
		// commandsList exist.
		switch (currentScene) {
			case scenes.Stage:
			gData.loadSaveData();
			IOMan.initInputs();
			commandsList = gData.initCommandQues();
			gFramework.initStage();
			startInput = true;
			break;
		}

	}	
	public void initiateInputs(inputObject[] list) {
		inputList = list;
	}
	/// <summary>
	/// Searches only the UI range below seperator and, in the Stage scene, passes the first match
	/// with its index to processCommands. Unmatched objects, including the key-list holder, are
	/// ignored.
	/// </summary>
	public void inputProcessing(GameObject gObj, bool state) {
		for (int i = 0; i < seperator; i++) {
			if (gObj == inputList[i].referenceObject) {
				if (currentScene == scenes.Stage)
					IOMan.processCommands(inputList[i],i,state);
				break;
			}
		}
	}
	/// <summary>
	/// Searches only the keyboard range from seperator to the end of inputList.
	/// </summary>
	public void inputProcessing(KeyCode kC, bool state) {
		for (int i = seperator; i < inputList.Length; i++) {
			if (kC == inputList[i].referenceKey) {
				if (currentScene == scenes.Stage)
					IOMan.processCommands(inputList[i],i,state);
				break;
			}
		}
	}
	/// <summary>
	/// Maps a command-queue index to its action; indices 11 and 13 both call soundControl.
	/// </summary>
	public void cmdProcessing(int index) {
		switch (index) {
			case 0 :
				gFramework.startGame();
				break;
			case 1 :
				gFramework.skipOpening();
				break;
			case 2 :
				gFramework.backMenu();
				break;
			case 3 :
				gFramework.controlCharacter(1);
				break;
			case 4 :
				gFramework.controlCharacter(2);
				break;
			case 5 :
				gFramework.controlCharacter(3);
				break;
			case 6 :
				gFramework.controlLeaf(1);
				break;
			case 7 :
				gFramework.controlLeaf(2);
				break;
			case 8 :
				gFramework.freeGame();
				break;
			case 9 :
				gFramework.pauseGame();
				break;
			case 10 :
				gFramework.openURL();
				break;
			case 11 :
				gFramework.soundControl();
				break;
			case 12 :
				gFramework.resumeGame();
				break;
			case 13 :
				gFramework.soundControl();
				break;
			case 14 :
				// In govCOD mode, this opens OpenBraneVio with pauseResume; in gameOver mode, it
				// returns to the menu; in any other mode, it does nothing.
				if (plManager.plGameMode == PLManager.PLGameMode.govCOD) 
					plManager.OpenBraneVio(PLManager.PLGameState.pauseResume);
				if (plManager.plGameMode == PLManager.PLGameMode.gameOver)
					gFramework.backMenu();
				break;
			case 15 :
				gFramework.replayGame();
				break;
			case 16 :
				gFramework.showLeaderboard();
				break;
			// Indices 17 to 20 and any other value have no action.
			case 17 :
				break;
			case 18 :
				break;
			case 19 :
				break;
			case 20 :
				break;
			default :
				break;
		}
	}
	public void setAtlas () {
	}
	/// <summary>
	/// Stores the score as a one-element int array under highscore, plus the music and sound flags,
	/// then reads the array back for the log.
	/// </summary>
	public void saveGame () {
		int[] hiList = new int[] { gameData.saveScore };
		ArrayPrefs.SetIntArray("highscore", hiList);
		ArrayPrefs.SetBool("music", gameData.music);
		ArrayPrefs.SetBool("sound", gameData.sound);
		Debug.Log("ave game +== "+ArrayPrefs.GetIntArray("highscore")[0]);
	}
	public void Main () {
	
	}
}
[System.Serializable]
public class levelManager : MonoBehaviour {
	public void Main () {
	
	}
}

[System.Serializable]
public enum ArrayType { Float, Int32, Bool, String, Vector2, Vector3, Quaternion, Color }

[System.Serializable]
public class menuManager : MonoBehaviour {
	public void Main () {
	
	}
}
[System.Serializable]
public enum gState {
	MainMenu = 0,
	Opening = 1,
	GamePlay = 2,
	GameEnd = 3,
}
[System.Serializable]
public enum Axis {
	XAxis = 0,
	YAxis = 1,
	ZAxis = 2,
}
[System.Serializable]
public enum inputType {
	ButtonUI = 0,
	AnalogUI = 1,
	Keyboard = 2,
	Gyro = 3,
	Accel = 4,
}
[System.Serializable]
public enum chrState {
	Idle = 0,
	Shoot = 1,
	Pull = 2,
	Stun = 3,
	Shock = 4,
}
[System.Serializable]
public enum leafState {
	Wait = 0,
	Standby = 1,
	Drop = 2,
}
[System.Serializable]
public class soundManager : MonoBehaviour {
	public AudioClip[] bgMusic;
	public AudioClip[] sEffect;
	public void Main () {
	
	}
}
[System.Serializable]
internal enum FadeStatus {
	Paused, FadeIn, FadeWaiting, FadeOut
}
[System.Serializable]
public class storyManager : MonoBehaviour {
	public void Main () {
	
	}
}
