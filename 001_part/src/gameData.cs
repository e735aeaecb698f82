/*
 * Holds the game's saved settings and fixed text as statics, loads what gameManager.saveGame
 * writes, and builds the command queues that IOManager.processCommands walks: the index of a
 * queue is the command number that gameManager.cmdProcessing handles.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class gameData : MonoBehaviour {
	[System.NonSerialized]
	public static bool music = true;
	[System.NonSerialized]
	public static bool sound = true;
	[System.NonSerialized]
	public static int saveScore = 0;
	// Build Settings scene names, one for each value of the scenes enum (Starting, Loading, Logo, Stage).
	// The scenes are named after the enum; gameFramework loads the Stage one after the logo.
	[System.NonSerialized]
	public static string[] sceneNames = new string[] { "Starting", "Loading", "Logo", "Stage" };
	// Lines typed out by gameFramework.typeDialogue(1..3) during the opening.
	[System.NonSerialized]
	public static string[] dialogue = new string[] {
		"The ants are coming for our tree! Get ready!",
		"Shoot your tongue to catch the ants before they get past you.",
		"Tip the leaves to drop water on the big ones and slow them down.",
	};

	public void loadSaveData() {
		// Same keys as gameManager.saveGame; when nothing has been saved yet the defaults above stay
		// (score 0, music and sound on).
		int[] hiList = ArrayPrefs.GetIntArray("highscore");
		if (hiList != null && hiList.Length > 0) {
			saveScore = hiList[0];
		}
		music = ArrayPrefs.GetBool("music", music);
		sound = ArrayPrefs.GetBool("sound", sound);
		Debug.Log("gameData - loadSaveData() highscore = " + saveScore + ", music = " + music + ", sound = " + sound);
	}

	public commandQue[] initCommandQues() {
		inputObject[] inputs = gameManager.Get().inputList;
		if (inputs == null) {
			inputs = new inputObject[0];
		}
		// One queue for each command handled by gameManager.cmdProcessing (0 to 16); cases 17 to 20
		// do nothing, so no queue is built for them.
		List<commandObject>[] queues = new List<commandObject>[17];
		for (int cmd = 0; cmd < queues.Length; cmd++) {
			queues[cmd] = new List<commandObject>();
		}
		int buttonNo = 0;
		for (int i = 0; i < inputs.Length; i++) {
			int cmd = -1;
			if (inputs[i].iType == inputType.ButtonUI) {
				// Buttons come first in inputList, in the order of IOManager.inputsList. The scene's
				// list is not in the code, so the plainest mapping is used: the n-th button fires
				// command n (the menu and pause sound buttons are separate commands 11 and 13 for
				// this reason). A button past command 16 is left unbound.
				cmd = buttonNo;
				buttonNo++;
			} else if (inputs[i].iType == inputType.Keyboard) {
				// Keys from keyInputList, bound by key as GameController.Update binds them on the
				// desktop: A, S, D the three chameleons, K, L the two leaves. KeypadEnter is left to
				// GameController.StartGame, which also shows the main menu again. Other keys are not
				// bound.
				switch (inputs[i].referenceKey) {
					case KeyCode.A :
						cmd = 3;
						break;
					case KeyCode.S :
						cmd = 4;
						break;
					case KeyCode.D :
						cmd = 5;
						break;
					case KeyCode.K :
						cmd = 6;
						break;
					case KeyCode.L :
						cmd = 7;
						break;
				}
			}
			if (cmd >= 0 && cmd < queues.Length) {
				// A single input with no timing window, fired on press.
				queues[cmd].Add(new commandObject(new inputObject[] { inputs[i] }, 0f, 0f, true));
			}
		}
		commandQue[] commandQues = new commandQue[queues.Length];
		for (int cmd = 0; cmd < queues.Length; cmd++) {
			commandQues[cmd] = new commandQue(queues[cmd].ToArray());
		}
		return commandQues;
	}
}
