/*
 * Connects desktop keys and PLController.Instance callbacks to the game manager components on the
 * object tagged GameManager, and shows or hides the main-menu UI roots. Start calls Init, which
 * finds those components and UI objects by tag and registers the callbacks. While gameFramework is
 * in gState.GamePlay, Update passes the assigned button objects to ioManager.inputPress as if they
 * were pressed. Keypad Enter and the start and guest callbacks all lead to StartGame.
 */
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// GameController
/// </summary>
[System.Serializable]
public class GameController : MonoBehaviour {

	public gameManager gameManager;
	public IOManager ioManager;
	public gameFramework gameFramework;
	public GameObject uiRoot2D;
	public GameObject panelBackground;
	public GameObject chaButton1;
	public GameObject chaButton2;
	public GameObject chaButton3;
	public GameObject leafButton1;
	public GameObject leafButton2;
	public GameController()
	{
	}

	public virtual void Awake()
	{
	}

	public virtual void Start()
	{
		Init();
	}

	public virtual void Update()
	{
		if (Input.GetKeyDown(KeyCode.KeypadEnter))
		{
			StartGame();			
		}
		
		//Desktop Input - Ovveride Chameleon
		if(this.gameFramework.gameState== gState.GamePlay) {
			// The else-if chain forwards at most one key per frame, in the order A, S, D, K, L.
			if(Input.GetKeyDown(KeyCode.A)) {
				Debug.Log("A - Chameleon 1");
				ioManager.inputPress(chaButton1);
			}else if(Input.GetKeyDown(KeyCode.S)) {
				Debug.Log("S - Chameleon 2");	
				ioManager.inputPress(chaButton2);
			}else if(Input.GetKeyDown(KeyCode.D)) {
				Debug.Log("D - Chameleon 3");
				ioManager.inputPress(chaButton3);
			}else if(Input.GetKeyDown(KeyCode.K)) {
				Debug.Log("K - Leaf 1");
				ioManager.inputPress(leafButton1);
			}else if(Input.GetKeyDown(KeyCode.L)) {
				Debug.Log("L - Leaf 2");
				ioManager.inputPress(leafButton2);
			}
		}
	}
	
	public virtual void Exit()
	{
		EtceteraAndroid.showAlert("Exit Game", "Are you sure you want to exit?", "Yes", "No");
		// Removing the handler before adding it keeps a single subscription, even when Exit is
		// called again.
		EtceteraAndroidManager.alertButtonClickedEvent -= ExitEvent;
		EtceteraAndroidManager.alertButtonClickedEvent += ExitEvent;
	}

	public virtual void ExitEvent(object tempString)
	{
		// object.Equals compares by value, so any argument equal to the string "Yes" quits and
		// every other button is ignored.
		if (object.Equals(tempString, "Yes")) //Yes
		{
			Debug.Log("Quit");
			Application.Quit();
		}
	}	

	public virtual void Init()
	{
		// An object tagged GameManager must exist when Init runs, because GetComponent is called
		// on the FindWithTag result without a check.
		this.gameManager = GameObject.FindWithTag("GameManager").GetComponent<gameManager>();
		this.gameFramework = GameObject.FindWithTag("GameManager").GetComponent<gameFramework>();
		ioManager = GameObject.FindWithTag("GameManager").GetComponent<IOManager>();
		
		uiRoot2D = GameObject.FindWithTag("UIRoot2D");
		panelBackground = GameObject.FindWithTag("PanelBackground");

		PLController.Instance.OnStartGame = StartGame;
		PLController.Instance.OnClickGuestButton = StartGame;
		
		PLController.Instance.OnCompleteSubmitScore = GameOverButton;
		PLController.Instance.OnCompleteGame = this.gameFramework.backMenu;
	}
	
	public virtual void OffMainMenu()
	{
		uiRoot2D.SetActive(false);
		panelBackground.SetActive(false);
	}

	public virtual void OnMainMenu()
	{
		uiRoot2D.SetActive(true);
		panelBackground.SetActive(true);
	}

	public virtual void StartGame()
	{
		// StartGame turns the UI roots back on before sending command 0 to gameManager.
		OnMainMenu();
		this.gameManager.cmdProcessing(0);
	}

	public virtual void BackToMainMenu()
	{
		this.gameManager.cmdProcessing(2);
	}

	public virtual void GameOverButton()
	{
		PLController.Instance.ToggleGameOverButton(true,0,-2);
	}
}
