/*
 * Routes UI events between named widgets and the rest of the game through one shared instance. The
 * Set*CallBack methods look up a widget setting by name through PageManager and give it a
 * delegate. SetCustomCallBack attaches delegates straight to a Button, Toggle or InputField
 * instead. Other code assigns the public Action fields, and each matching *CallBack method invokes
 * its field only when it is set, so an unset action makes the call a no-op.
 * GetInputFieldDataString and ChangeScene also go out through these fields.
 */
using System;
using UnityEngine.Events;
using UnityEngine;
using UnityEngine.UI;

public partial class IOManager
{
	/// <summary>
	/// Created once when the class is first used; the private constructor stops other code from
	/// making more instances.
	/// </summary>
	public static readonly IOManager Instance = new IOManager ();
	
	public Action guestAction;
	public Action userAction;
	public Action vipAction;
	public Action loginAction;
	public Action backAction;
	
	public Action <bool> praticeAction;
	public Action <bool> quickMatchAction;
	
	public Action <string, bool> changeUISceneAction;
	public Action <string> inputFieldDataAction;
	
	public string inputFieldData;
	
	IOManager ()
	{
	}

	/// <summary>
	/// Does nothing when PageManager returns no button setting for UIName.
	/// </summary>
	public void SetButtonCallBack (string UIName, Action callFunction)
	{
		PageManager.ButtonSetting tempButton = PageManager.Instance.GetButtonGameObject (UIName);
        if (tempButton != null) {
            tempButton.buttonAction = callFunction;
            tempButton.AddUIButtonListener ();
        }
	}
	
	/// <summary>
	/// Clears every listener on the button before adding one, so the button ends with a single
	/// click handler. That handler calls callFunction with the _parameter captured at registration.
	/// </summary>
	public void SetButtonCallBack (string UIName, Action <int> callFunction, int _parameter)
	{
		PageManager.ButtonSetting tempButton = PageManager.Instance.GetButtonGameObject (UIName);
        if (tempButton != null) {
            tempButton.buttonIntAction = callFunction;
			tempButton.buttonRef.onClick.RemoveAllListeners ();
			tempButton.buttonRef.onClick.AddListener(() => {
				tempButton.buttonIntAction (_parameter);
			});
        }
	}
	
	public void SetToggleCallBack (string UIName, Action <bool> callFunction)
	{
		PageManager.ToggleSetting tempToggle = PageManager.Instance.GetToggleGameObject (UIName);
        if (tempToggle != null) {
            tempToggle.toggleAction = callFunction;
			tempToggle.AddUIToggleListener ();
        }
	}
	
	public void SetInputFieldCallBack (string UIName, Action <string> callFunction)
	{
		PageManager.InputFieldSetting tempInputField = PageManager.Instance.GetInputfieldGameObject (UIName);
        if (tempInputField != null) {
            tempInputField.inputFieldAction = callFunction;
			tempInputField.AddUIInputFieldListener ();
        }
	}

	/// <summary>
	/// Adds without removing earlier listeners, so calling this twice on the same button runs
	/// callFunction twice per click.
	/// </summary>
	public void SetCustomCallBack (Button UIObject, Action callFunction)
	{
		if (UIObject != null) {
			UIObject.onClick.AddListener(() => {
				callFunction();
			});
		}
	}
	
	public void SetCustomCallBack (Toggle UIObject, Action <bool> callFunction)
	{
		if (UIObject != null) {
			UIObject.onValueChanged.AddListener((bool x) => {
				callFunction(x);
				});
		}
	}
	
	public void SetCustomCallBack (InputField UIObject, Action <string> callFunction)
	{
		if (UIObject != null) {
			UIObject.onEndEdit.AddListener((string x) => {
				callFunction(x);
				});
		}
	}
	
	/// <summary>
	/// callFunction is not used: every listener on onClick is removed, including any added by other
	/// code.
	/// </summary>
	public void RemoveCustomCallBack (Button UIObject, Action callFunction)
	{
		if (UIObject != null) {
			UIObject.onClick.RemoveAllListeners();
		}
	}
	
	public void RemoveCustomCallBack (Toggle UIObject, Action <bool> callFunction)
	{
		if (UIObject != null) {
			UIObject.onValueChanged.RemoveAllListeners();
		}
	}
	
	public void RemoveCustomCallBack (InputField UIObject, Action <string> callFunction)
	{
		if (UIObject != null) {
			UIObject.onEndEdit.RemoveAllListeners();
		}
	}
	
	public void GuestCallBack ()
	{
		if (guestAction != null) {
            guestAction ();
        }   
	}
	
	public void UserCallBack ()
	{
		if (userAction != null) {
            userAction ();
        } 
	}
	
	public void VipCallBack ()
	{
		if (vipAction != null) {
            vipAction ();
        }
	}
	
	public void BackCallBack ()
	{
		if (backAction != null) {
            backAction ();
        }
	}
	
	public void PraticeCallBack (bool selected)
	{
		if (praticeAction != null) {
            praticeAction (selected);
        }
	}
	
	public void QuickMatchCallBack (bool selected)
	{
		if (quickMatchAction != null) {
            quickMatchAction (selected);
        }
	}
	
	public void LoginCallBack ()
	{
		if (loginAction != null) {
            loginAction ();
        }
	}
	
	public void InputFieldDataCallback (string callName)
	{
		if (inputFieldDataAction != null) {
			inputFieldDataAction(callName);
        }
	}

	public void ToggleCallback (bool buttonFlag)
	{
		Debug.Log (buttonFlag);
	}
	
	/// <summary>
	/// Relies on the inputFieldDataAction handler writing inputFieldData during the call. If no
	/// handler is set, or it writes nothing, the value from an earlier call is returned.
	/// </summary>
	public string GetInputFieldDataString (string name)
	{
		InputFieldDataCallback (name);
		return inputFieldData;
	}
	
	/// <summary>
	/// Sends the number as text with intFlag true, so 3 becomes ChangeScene("3", true).
	/// </summary>
	public void ChangeScene (int sceneName)
	{
		ChangeScene (sceneName.ToString (), true);
	}
	
	public void ChangeScene (string sceneName, bool intFlag = false)
	{
		if (changeUISceneAction != null) {
            changeUISceneAction (sceneName, intFlag);
        }
	}
}
