/*
 * Runs a Unity arcade game. Three chameleons flick their tongues up at ants walking in from the
 * left edge, two leaves drop water that slows ants, and each ant that reaches the right edge costs
 * one of three lives. Public methods such as initStage, startGame, controlCharacter and
 * controlLeaf are the entry points. setState swaps panels and resets per-state data, and Update
 * advances play each frame according to gameState. Hits arrive in OnTrigger and go to eatAnt or
 * dropAnt. Update then finishes each ant through eatScore, bombChameleon, antEnter and
 * destroyStuff, all sharing the packed antList and antCounter, so initStage must run first.
 */
using UnityEngine;

[System.Serializable]
public class gameFramework : MonoBehaviour
{
	/// <summary>
	/// Scene objects set in the Inspector. The chameleons and tongues are repositioned through
	/// moveObj, and leaf1 to leaf3 double as the life display, sliding away one by one as lives are
	/// lost.
	/// </summary>
	public GameObject mainCha1;
	public GameObject mainCha2;
	public GameObject mainCha3;
	public GameObject tongue1;
	public GameObject tongue2;
	public GameObject tongue3;
	public GameObject leaf1;
	public GameObject leaf2;
	public GameObject leaf3;
	public GameObject leafBg;
	/// <summary>
	/// Prefabs cloned at runtime. waterLeaf is the droplet resting at a leaf, waterDrop the falling
	/// droplet, waterBack the bubble attached to a soaked ant, explosion the bomb effect, and the
	/// two armor prefabs are shed when a black or white ant is eaten.
	/// </summary>
	public GameObject waterLeaf;
	public GameObject waterDrop;
	public GameObject waterBack;
	public GameObject explosion;
	public GameObject lightArmor;
	public GameObject heavyArmor;
	public GameObject gameCenter;
	public GameObject facebook;
	public GameObject eye1;
	public GameObject eye2;
	
	/// <summary>
	/// setState switches these panels on and off as a group for each state. panelBomb only serves
	/// as the parent for explosion clones.
	/// </summary>
	public GameObject panelMainMenu;
	public GameObject panelOpening;
	public GameObject panelGamePlay;
	public GameObject panelStage;
	public GameObject panelBomb;
	public GameObject panelPause;
	public GameObject panelGameEnd;
	
	public GameObject readySign;
	public GameObject dialogueBox1;
	public GameObject dialogueMessage1;
	
	public GameObject highScoreLabel;
	public GameObject scoreLabel;
	public GameObject endScoreLabel;
	public GameObject newScoreShow;
	public GameObject noScoreShow;
	
	public GameObject pauseButton;
	public UISprite pauseSprite;
	public UISprite soundSprite;
	public UISprite soundMenuSprite;
	public UILabel soundLabel;
	
	/// <summary>
	/// Ant prefabs by type number: spawnStuff clones ant1 for type 1 through ant6 for type 6.
	/// </summary>
	public GameObject ant1;
	public GameObject ant2;
	public GameObject ant3;
	public GameObject ant4;
	public GameObject ant5;
	public GameObject ant6;
	
	public AudioClip backgroundMusic;
	public AudioClip seClick;
	public AudioClip seShoot;
	public AudioClip seLeaf;
	public AudioClip seExplosion;
	public AudioClip seWater;
	
	/// <summary>
	/// Replaced by a tag lookup each time the main menu state is entered. Its game mode decides
	/// which pause and end-screen buttons stay visible and whether the score is submitted.
	/// </summary>
	public PLManager plManager;
	public GameObject mainMenu_Play;
	public GameObject stage_Pause_MainMenu;
	public GameObject stage_End_MainMenu;
	public GameObject stage_End_Replay;
	public GameObject plGameOverButton;
	
	/// <summary>
	/// Current screen state, which Update branches on every frame. antEnter writes GameEnd here
	/// directly, and the GameEnd branch of Update calls setState itself about 2.5 s later.
	/// </summary>
	public gState gameState;
	
	/// <summary>
	/// Per-chameleon cycle. Idle, then Shoot while the tongue rises, then Pull while it retracts.
	/// Stun follows swallowing a bomb ant, and Shock is used during the game-over animation.
	/// </summary>
	chrState cha1State;
	chrState cha2State;
	chrState cha3State;
	/// <summary>
	/// Sprites of each chameleon's first child, fetched in setState(GamePlay). setState(GameEnd)
	/// and Update dereference them, so GamePlay must have been entered before either runs.
	/// </summary>
	UISprite cha1Sprite;
	UISprite cha2Sprite;
	UISprite cha3Sprite;
	/// <summary>
	/// Droplet state for each of the two leaves. Wait while a new droplet slides into place,
	/// Standby when it can be dropped, Drop while it falls.
	/// </summary>
	leafState leaf1State;
	leafState leaf2State;
	
	/// <summary>
	/// Time.time stamps. Each timed phase is measured as Time.time minus one of these, so resetting
	/// a stamp restarts that phase.
	/// </summary>
	float logoStart; //timer
	float openingStart;
	float eyeStart;
	float characterStart;
	/// <summary>
	/// charAniStart is the shared clock for water bobbing and game-over shaking. Each spN stamp
	/// paces the walk cycle of one or two ant types.
	/// </summary>
	float charAniStart;
	float sp2AniStart;
	float sp4AniStart;
	float sp5AniStart;
	float sp7AniStart;
	float sp9AniStart;
	
	float dialogueStart;
	
	float cha1ShootStart;
	float cha2ShootStart;
	float cha3ShootStart;
	
	/// <summary>
	/// Start of each chameleon's stun, which Update splits into stunned, sinking, rising and
	/// back-to-idle phases.
	/// </summary>
	float cha1StunStart;
	float cha2StunStart;
	float cha3StunStart;
	
	float gameEndStart;
	
	float leaf1Counter;
	float leaf2Counter;
	/// <summary>
	/// Start of each explosion clone. Update shows its three frames over 0.6 s from this stamp and
	/// then destroys it.
	/// </summary>
	float explo1Counter;
	float explo2Counter;
	float explo3Counter;
	/// <summary>
	/// Time of the last spawn attempt. Update tries again once more than one second has passed.
	/// </summary>
	float spawnerCounter;
	
	/// <summary>
	/// Typing state for typeDialogue. dialogueCounter is the index of the next character to append,
	/// and dialogueOn is cleared when the text runs out.
	/// </summary>
	bool dialogueOn;
	int dialogueId;
	int dialogueCounter;
	
	/// <summary>
	/// life starts at 3 and antEnter subtracts one per escaped ant. At 0 the game ends, and the
	/// lives lost slide out leaf3, then leaf2, then leaf1.
	/// </summary>
	int life;
	int score;
	/// <summary>
	/// Ranges 1 to 4 and is set only from the score thresholds in eatScore. It selects the spawn
	/// tables and the random speed boost of extra and bomb ants.
	/// </summary>
	int difficulty;
	
	/// <summary>
	/// Holds up to ten live ants, packed into slots 0 to antCounter-1. destroyStuff keeps the
	/// packing by moving the last ant into a freed slot.
	/// </summary>
	antClass[] antList;
	antClass newAnt; //variable for new object
	int antCounter; //count
	
	GameObject water1; //First Water Object
	GameObject water2; //Second Water Object
	GameObject explo1; //First Explosion Object
	GameObject explo2; //Second Explosion Object
	GameObject explo3; //Third Explosion Object
	
	/// <summary>
	/// Armor shed by a black or white ant eaten by tongue 1, 2 or 3. Each piece falls in Update and
	/// is destroyed below y -400, and a new shed from the same tongue replaces the old one.
	/// </summary>
	GameObject armor1;
	GameObject armor2;
	GameObject armor3;
	
	/// <summary>
	/// Background music source on its own object, created by initStage. Its volume, not its play
	/// state, follows the sound toggle, and it drops to 0.1 on game over.
	/// </summary>
	AudioSource bgm;
	GameObject bgmPlayer;
	
	/// <summary>
	/// While set, Update returns early in GamePlay and controlCharacter ignores input, which
	/// freezes ants, tongues and water.
	/// </summary>
	bool isPause;
	
	GameObject debugAnt;
	GameObject debugWater;
	GameObject debugExplo;
	
	int isDebugBomb;
	/// <summary>
	/// Number of live bomb ants. Once it reaches 2, spawnStuff rerolls most new bombers, and eatAnt
	/// and antEnter decrement it.
	/// </summary>
	int bomberCount;
	
	/// <summary>
	/// World x of the left and right screen edges, measured in setState(MainMenu). Ants spawn 40
	/// units left of borderLeft and cost a life once their x reaches borderRight, and the life
	/// leaves are placed relative to borderRight.
	/// </summary>
	int borderLeft;
	int borderRight;
	 
	/*
	 * Ant Type
	 * 1 = Little Ant, 10px
	 * 2 = Big Ant, 25px
	 * 3 = Extra Ant, 65px
	 * 4 = black Ant, 180-185px
	 * 5 = White Ant, 325-365px
	 * 6 = Bomb Ant
	 */
	 
	/*
	 * Ant State
	 * 0 = Idle
	 * 1 = Dead
	 * 2 = On Water
	 * 3 = Destroy
	 */
	 
	/*
	 * Leaf State
	 * 0 = Idle
	 * 1 = Standby
	 * 2 = Drop
	 */
	
	public virtual void initLogoTimer() {
		// Update compares against this stamp while in the logo scene, so the stage scene loads on
		// the first later frame.
		logoStart = Time.time;
	}		
	
	/// <summary>
	/// Creates the music object with its own AudioSource and AudioListener, then enters the main
	/// menu. The source must exist before setState, because the MainMenu branch stops it, sets its
	/// volume and restarts it.
	/// </summary>
	public virtual void initStage() {
		bgmPlayer = new GameObject("BGMusicObject");
		bgm = (AudioSource) bgmPlayer.AddComponent(typeof(AudioSource));
		bgmPlayer.AddComponent(typeof(AudioListener));
		
		// The listener sits at the UI camera's position, which is the same point every sound
		// effect here is played at with PlayClipAtPoint.
		bgmPlayer.transform.position = gameManager.Get().UICamera.transform.position;	
		bgm.clip = backgroundMusic;		
		// When music is off, the volume stays at its default here; setState(MainMenu) right after
		// sets it to 0.
		if (gameData.music) {
			bgm.volume = 0.5f;	
		}
		bgm.loop = true;
		
		gameState = gState.MainMenu;
		setState(gameState);
		if (gameData.music) {
			AudioSource.PlayClipAtPoint(seClick, gameManager.Get().UICamera.transform.position, 1);
		}
	}
	
	/// <summary>
	/// Enters Opening, which slides the stage panel and hides the chameleons and tongues. Update
	/// has no Opening branch, so play only begins when skipOpening or replayGame switches to
	/// GamePlay.
	/// </summary>
	public virtual void startGame() {
		gameState = gState.Opening;
		setState(gameState);
		if (gameData.music) {
			AudioSource.PlayClipAtPoint(seClick, gameManager.Get().UICamera.transform.position, 1);
		}
	}
	
	/// <summary>
	/// Jumps straight to GamePlay, which builds a fresh round through setState.
	/// </summary>
	public virtual void skipOpening() {
		gameState = gState.GamePlay;
		setState(gameState);
		if (gameData.music) {
			AudioSource.PlayClipAtPoint(seClick, gameManager.Get().UICamera.transform.position, 1);
		}
	}
	
	/// <summary>
	/// Toggles pause, but only during GamePlay. Opening the pause panel also refreshes the sound
	/// button from gameData.music and, in ScoreChallenge or GrandPrize mode, hides the panel's
	/// main-menu button.
	/// </summary>
	public virtual void pauseGame() {
		if (gameState != gState.GamePlay) {
			return;	
		}
			
		if (isPause) {
			isPause = false;
			pauseSprite.spriteName = "Button_Pause";
			panelPause.SetActiveRecursively(false);			
		} else if (isPause == false) {
			isPause = true;
			pauseSprite.spriteName = "Button_ResumeInGame";
			panelPause.SetActiveRecursively(true);	
			if (plManager.plGameMode == PLManager.PLGameMode.ScoreChallenge || plManager.plGameMode == PLManager.PLGameMode.GrandPrize) {
				stage_Pause_MainMenu.SetActive(false);
			}		
			if (gameData.music) {
				soundSprite.spriteName = "Button_PauseSoundOn";	
			} else if (gameData.music == false) {
				soundSprite.spriteName = "Button_PauseSoundOff";	
			}
		}
	}
	
	/// <summary>
	/// Flips gameData.music and mirrors it on both sound buttons. The music keeps playing and only
	/// its volume switches between 0 and 0.5, so turning sound back on continues mid-track.
	/// </summary>
	public virtual void soundControl() {
		if (gameData.music) {
			gameData.music = false;
			soundSprite.spriteName = "Button_PauseSoundOff";
			soundMenuSprite.spriteName = "Button_SoundOff";
			bgm.volume = 0f;
		} else if (gameData.music == false) {
			gameData.music = true;
			soundSprite.spriteName = "Button_PauseSoundOn";
			soundMenuSprite.spriteName = "Button_SoundOn";
			bgm.volume = 0.5f;			
		}
	}
	
	/// <summary>
	/// Clears pause unconditionally, without the GamePlay check or the toggle that pauseGame
	/// performs.
	/// </summary>
	public virtual void resumeGame() {
		isPause = false;
		pauseSprite.spriteName = "Button_Pause";
		panelPause.SetActiveRecursively(false);
	}
	
	/// <summary>
	/// Tears down the round's ants with their water bubbles, explosions and armor before returning
	/// to MainMenu. References are set to null after Destroy, so the null checks elsewhere treat
	/// them as gone at once.
	/// </summary>
	public virtual void backMenu() {
		for (int i=0; i<antList.Length; i++) {
			if(antList[i] != null) {
				Destroy(antList[i].theObject);
			}
			if(antList[i] != null && antList[i].theWater != null) {
				Destroy(antList[i].theWater);
			}
			antList[i] = null;
		}
		
		if (explo1 != null) {
			Destroy(explo1);
		}
		if (explo2 != null) {
			Destroy(explo2);
		}
		if (explo3 != null) {
			Destroy(explo3);
		}
		explo1 = null;
		explo2 = null;
		explo3 = null;
		
		if (armor1 != null) {
			Destroy(armor1);
		}
		if (armor2 != null) {
			Destroy(armor2);
		}
		if (armor3 != null) {
			Destroy(armor3);
		}
		armor1 = null;
		armor2 = null;
		armor3 = null;
			
		gameState = gState.MainMenu;
		setState(gameState);
		if (gameData.music) {
			AudioSource.PlayClipAtPoint(seClick, gameManager.Get().UICamera.transform.position, 1);
		}
		// Hides the end-screen button used in the PL game modes before the next round.
		plGameOverButton.SetActive(false);
	}
	
	/// <summary>
	/// Restores the music volume that antEnter lowered to 0.1 at game over, then starts a new round
	/// through setState(GamePlay).
	/// </summary>
	public virtual void replayGame() {
		if (gameData.music) {
			bgm.volume = 0.5f;
		}
		
		gameState = gState.GamePlay;
		setState(gameState);
		if (gameData.music) {
			AudioSource.PlayClipAtPoint(seClick, gameManager.Get().UICamera.transform.position, 1);
		}
	}
	
	public virtual void showLeaderboard() {
		
	}
	
	/// <summary>
	/// Applies the panel layout and initial data for a state; callers assign gameState first and
	/// pass it in. The GamePlay branch resets the whole round, so entering it again restarts the
	/// game.
	/// </summary>
	public virtual void setState(gState currentState) {
		switch(currentState) {
			case gState.MainMenu:
				panelMainMenu.SetActiveRecursively(true);
				panelOpening.SetActiveRecursively(false);
				panelGamePlay.SetActiveRecursively(false);
				panelStage.SetActiveRecursively(false);
				panelGameEnd.SetActiveRecursively(false);
				panelPause.SetActiveRecursively(false);
				// If no object carries the PLManager tag, FindWithTag returns null and the
				// GetComponent call on it throws.
				plManager = (PLManager)GameObject.FindWithTag("PLManager").GetComponent("PLManager");
				mainMenu_Play.SetActive(false);
				// Shows the saved best score, which only setState(GameEnd) raises.
				highScoreLabel.GetComponent<UILabel>().text = string.Empty + gameData.saveScore;
				// Restarts the 10 s eye-blink loop that Update runs in the main menu.
				eyeStart = Time.time;
				// Music restarts from the beginning on every visit to the menu. When sound is off
				// it plays at volume 0 rather than stopping, so soundControl only has to change
				// the volume.
				if (bgm.isPlaying) {
					bgm.Stop();
				}
				if (gameData.music) {
					bgm.volume = 0.5f;
				} else if (gameData.music == false) {
					bgm.volume = 0f;
				}
				bgm.Play();
				if (gameData.music == false) {
					soundSprite.spriteName = "Button_SoundOff";
					soundMenuSprite.spriteName = "Button_SoundOff";
				} else if (gameData.music) {
					soundSprite.spriteName = "Button_SoundOn";
					soundMenuSprite.spriteName = "Button_SoundOn";
				}
				// Converts the screen corners (0,0) and (Screen.width,0) to world space and
				// truncates them to int. GamePlay and spawnStuff rely on these values, so the menu
				// must be entered before the first round.
				borderLeft = (int) gameManager.Get().mainCamera.GetComponent<Camera>().ScreenToWorldPoint(new Vector3(0, 0, 0)).x;
				borderRight = (int) gameManager.Get().mainCamera.GetComponent<Camera>().ScreenToWorldPoint(new Vector3(Screen.width, 0, 0)).x;
				break;
			case gState.Opening:
				panelMainMenu.SetActiveRecursively(false);
				panelOpening.SetActiveRecursively(true);
				panelGamePlay.SetActiveRecursively(false);
				panelStage.SetActiveRecursively(true);
				panelGameEnd.SetActiveRecursively(false);
				panelPause.SetActiveRecursively(false);
				mainCha1.SetActiveRecursively(false);
				mainCha2.SetActiveRecursively(false);
				mainCha3.SetActiveRecursively(false);
				tongue1.SetActiveRecursively(false);
				tongue2.SetActiveRecursively(false);
				tongue3.SetActiveRecursively(false);
				
				// Dialogue typing restarts from the first character each time the opening runs.
				dialogueOn = false;
				dialogueId = 0;
				dialogueCounter = 0;
				
				openingStart = Time.time;
				characterStart = Time.time;
	
				// Places the stage panel at local y 640 for the opening; GamePlay moves it back to
				// the origin.
				moveObj(panelStage, new Vector3(0, 640, 0), new Vector3(0, 0, 0), new Vector3(1, 1, 1)); //moveObj(obj, move to, orient to, scale to)
				break;
			case gState.GamePlay:
				panelMainMenu.SetActiveRecursively(false);
				panelOpening.SetActiveRecursively(false);
				panelGamePlay.SetActiveRecursively(true);
				panelStage.SetActiveRecursively(true);
				panelGameEnd.SetActiveRecursively(false);
				panelPause.SetActiveRecursively(false);
				readySign.SetActiveRecursively(false);
				mainCha1.SetActiveRecursively(true);
				mainCha2.SetActiveRecursively(true);
				mainCha3.SetActiveRecursively(true);
				tongue1.SetActiveRecursively(true);	
				tongue2.SetActiveRecursively(true);
				tongue3.SetActiveRecursively(true);
				leaf1.SetActiveRecursively(true);
				leaf2.SetActiveRecursively(true);
				leaf3.SetActiveRecursively(true);
				
				// moveObj writes each fixed position below as localPosition. The life leaves sit
				// at borderRight minus 125, 85 and 45; for example, a borderRight of 480 puts them
				// at x 355, 395 and 435.
				moveObj(panelStage, new Vector3(0, 0, 0), new Vector3(0, 0, 0), new Vector3(1, 1, 1)); //moveObj(obj, move to, orient to, scale to)
				moveObj(mainCha1, new Vector3(-370.5725f, -207.3267f, mainCha1.transform.position.z), new Vector3(0, 0, 0), new Vector3(0.8f, 0.8f, 1));
				moveObj(mainCha2, new Vector3(52.72108f, -202.8357f, mainCha2.transform.position.z), new Vector3(0, 0, 0), new Vector3(0.8f, 0.8f, 1));
				moveObj(mainCha3, new Vector3(382.2382f, -193.8519f, mainCha3.transform.position.z), new Vector3(0, 0, 0), new Vector3(0.8f, 0.8f, 1));
				moveObj(tongue1, new Vector3(-300.659f, -420, tongue1.transform.position.z), new Vector3(0, 0, 0), new Vector3(1, 1, 1));	
				moveObj(tongue2, new Vector3(-1.458008f, -420, tongue2.transform.position.z), new Vector3(0, 0, 0), new Vector3(1, 1, 1));	
				moveObj(tongue3, new Vector3(346.3121f, -420, tongue3.transform.position.z), new Vector3(0, 0, 0), new Vector3(1, 1, 1));	
				moveObj(leaf1, new Vector3(borderRight-85-40, 271.5662f, leaf1.transform.position.z), new Vector3(0, 0, 0), new Vector3(1, 1, 1));
				moveObj(leaf2, new Vector3(borderRight-85, 271.5662f, leaf2.transform.position.z), new Vector3(0, 0, 0), new Vector3(1, 1, 1));
				moveObj(leaf3, new Vector3(borderRight-85+40, 271.5662f, leaf3.transform.position.z), new Vector3(0, 0, 0), new Vector3(1, 1, 1));
				moveObj(leafBg, new Vector3(borderRight-85, 269.4434f, leafBg.transform.position.z), new Vector3(0, 0, 0), new Vector3(160, 88, 1));
				
				//state
				cha1State = chrState.Idle;
				cha2State = chrState.Idle;
				cha3State = chrState.Idle;
				// Both leaves start in Wait, so their droplets must slide down to y 270 before
				// controlLeaf can drop them.
				leaf1State = leafState.Wait;
				leaf2State = leafState.Wait;
				leaf1Counter = Time.time;
				leaf2Counter = Time.time;
				
				//water
				if (water1 != null) {
					Destroy(water1);
				}
				if (water2 != null) {
					Destroy(water2);	
				}
				// After any droplets left from an earlier round are destroyed, new resting
				// droplets start at y 410 above each leaf's x and slide down during Wait.
				water1 = (GameObject) Object.Instantiate(waterLeaf, panelStage.transform.position, panelStage.transform.rotation);		
				water1.transform.parent = panelStage.transform;
				moveObj(water1, new Vector3(-253.2125f, 410, water1.transform.position.z), new Vector3(0, 0, 0), new Vector3(1, 1, 1)); //moveObj(obj, move to, orient to, scale to)				
				water2 = (GameObject) Object.Instantiate(waterLeaf, panelStage.transform.position, panelStage.transform.rotation);		
				water2.transform.parent = panelStage.transform;
				moveObj(water2, new Vector3(242.2125f, 410, water2.transform.position.z), new Vector3(0, 0, 0), new Vector3(1, 1, 1)); //moveObj(obj, move to, orient to, scale to)
				
				// Each chameleon's visible sprite is its first child, which the GameEnd code and
				// Update change every frame.
				GameObject childCh;
				childCh = mainCha1.transform.GetChild(0).gameObject;
				cha1Sprite = childCh.GetComponent("UISprite") as UISprite;
				childCh = mainCha2.transform.GetChild(0).gameObject;
				cha2Sprite = childCh.GetComponent("UISprite") as UISprite;
				childCh = mainCha3.transform.GetChild(0).gameObject;
				cha3Sprite = childCh.GetComponent("UISprite") as UISprite;
				
				characterStart = Time.time;
				
				sp2AniStart = Time.time;
				sp4AniStart = Time.time;
				sp5AniStart = Time.time;
				sp7AniStart = Time.time;
				sp9AniStart = Time.time;
				charAniStart = Time.time;
				// The extra 1.5 s delays the first spawn. Update spawns once Time.time exceeds
				// this stamp by more than 1 s, so the first ant comes about 2.5 s after the round
				// starts.
				spawnerCounter = Time.time + 1.5f;
				
				// A fresh ten-slot ant array and zeroed counters start the round. A score of 0
				// also means difficulty 1 until eatScore raises it.
				antList = new antClass[10];
				antCounter = 0;
				bomberCount = 0;
				
				score = 0;
				difficulty = 1;
				life = 3;
				
				for (int i=0; i<antList.Length; i++) {
					if(antList[i] != null) {
						Destroy(antList[i].theObject);
					}
					if(antList[i] != null && antList[i].theWater != null) {
						Destroy(antList[i].theWater);
					}
					antList[i] = null;
				}
				if (explo1 != null) {
					Destroy(explo1);
				}
				if (explo2 != null) {
					Destroy(explo2);
				}
				if (explo3 != null) {
					Destroy(explo3);
				}
				explo1 = null;
				explo2 = null;
				explo3 = null;
				
				if (armor1 != null) {
					Destroy(armor1);
				}
				if (armor2 != null) {
					Destroy(armor2);
				}
				if (armor3 != null) {
					Destroy(armor3);
				}
				armor1 = null;
				armor2 = null;
				armor3 = null;
				
				// Clearing pause here means a replay never starts frozen.
				isPause = false;
				pauseSprite.spriteName = "Button_Pause";
				break;
			// Update reaches this branch 2.5 to 3 s after the last life is lost, while
			// panelGameEnd is still inactive. Activating the panel here is what stops Update from
			// calling it again.
			case gState.GameEnd:
				panelGameEnd.SetActiveRecursively(true);
				// In these three PL modes, the local menu and replay buttons give way to the PL
				// game-over button, and the score is submitted through plManager.
				if (plManager.plGameMode == PLManager.PLGameMode.ArcadePlay || plManager.plGameMode == PLManager.PLGameMode.ScoreChallenge || plManager.plGameMode == PLManager.PLGameMode.GrandPrize) {
					stage_End_MainMenu.SetActive(false);
					stage_End_Replay.SetActive(false);
					plGameOverButton.SetActive(true);
					plManager.SubmitScore(score);
				}
				// The score also goes to PLController whenever PlayerPrefs holds a GAMEMODE key,
				// independently of the mode check above.
				if (PlayerPrefs.HasKey("GAMEMODE")) { // a game started from PLController's pages
					PLController.Instance.EndGame(score);
				}

				// Ants and their bubbles are destroyed and their slots nulled, but antCounter
				// keeps its value until setState(GamePlay) resets it.
				for (int i=0; i<antList.Length; i++) {
					if(antList[i] != null) {
						Destroy(antList[i].theObject);
					}
					if(antList[i] != null && antList[i].theWater != null) {
						Destroy(antList[i].theWater);
					}
					antList[i] = null;
				}			
		
				// A tie counts as a new best: with saveScore 200 and score 200, the new-score
				// badge shows and the game is saved.
				if(score >= gameData.saveScore) {
					gameData.saveScore = score;
					gameManager.Get().saveGame();
					newScoreShow.SetActiveRecursively(true);
					noScoreShow.SetActiveRecursively(false);
					endScoreLabel.GetComponent<UILabel>().text = string.Empty + gameData.saveScore;
				} else {
					newScoreShow.SetActiveRecursively(false);
					noScoreShow.SetActiveRecursively(true);
					endScoreLabel.GetComponent<UILabel>().text = string.Empty + score;
				}
				// Moves the leaf backdrop up to y 1000. Setting the chameleons back to Idle ends
				// the Shock shaking that Update runs in GameEnd.
				moveObj(leafBg, new Vector3(borderRight-85, 1000, leafBg.transform.position.z), new Vector3(0, 0, 0), new Vector3(160, 88, 1));
				cha1State = chrState.Idle;
				cha2State = chrState.Idle;
				cha3State = chrState.Idle;
				
				cha1Sprite.spriteName = "Chameleon1_01";
				cha2Sprite.spriteName = "Chameleon2_01";
				cha3Sprite.spriteName = "Chameleon3_01";	
				
				// The droplets are destroyed here and rebuilt by setState(GamePlay) on replay.
				if(water1 != null) {
					Destroy(water1);
				}
				if(water2 != null) {
					Destroy(water2);
				}		
				if (explo1 != null) {
					Destroy(explo1);
				}
				if (explo2 != null) {
					Destroy(explo2);
				}
				if (explo3 != null) {
					Destroy(explo3);
				}
				explo1 = null;
				explo2 = null;
				explo3 = null;
				
				if (armor1 != null) {
					Destroy(armor1);
				}
				if (armor2 != null) {
					Destroy(armor2);
				}
				if (armor3 != null) {
					Destroy(armor3);
				}
				armor1 = null;
				armor2 = null;
				armor3 = null;
				break;
		}	
	}
	
	/// <summary>
	/// Fires the tongue of chameleon 1, 2 or 3 only when that chameleon is Idle, so taps during
	/// Shoot, Pull or Stun are ignored. Any other id does nothing.
	/// </summary>
	public virtual void controlCharacter(int controlId) {
		if (isPause) {
			return;	
		}
		
		//CONTROL CHAR 1
		if(controlId == 1) {
			if(cha1State == chrState.Idle) { 
				cha1State = chrState.Shoot;
				cha1ShootStart = Time.time;
				if (gameData.music) {
					AudioSource.PlayClipAtPoint(seShoot, gameManager.Get().UICamera.transform.position, 1);
				}
			}
		}
		
		//CONTROL CHAR 2
		else if(controlId == 2) {
			if(cha2State == chrState.Idle) { 
				cha2State = chrState.Shoot;
				cha2ShootStart = Time.time;
				if (gameData.music) {
					AudioSource.PlayClipAtPoint(seShoot, gameManager.Get().UICamera.transform.position, 1);
				}
			}
		}
		
		//CONTROL CHAR 3
		else if(controlId == 3) {
			if(cha3State == chrState.Idle) { 
				cha3State = chrState.Shoot;
				cha3ShootStart = Time.time;
				if (gameData.music) {
					AudioSource.PlayClipAtPoint(seShoot, gameManager.Get().UICamera.transform.position, 1);
				}
			}
		}
	}
	
	/// <summary>
	/// Drops the droplet of leaf 1 or 2 only in Standby. The resting droplet is swapped for a
	/// falling one at y 280 and the leaf moves to Drop, where Update lowers it and OnTrigger can
	/// soak an ant.
	/// </summary>
	public virtual void controlLeaf(int controlId) {
		bool drop = false;
		if(controlId == 1) {
			if(leaf1State == leafState.Standby) {
				Destroy(water1);
				water1 = (GameObject) Object.Instantiate(waterDrop, panelStage.transform.position, panelStage.transform.rotation);		
				water1.transform.parent = panelStage.transform;
				moveObj(water1, new Vector3(-253.2125f, 280, 469), new Vector3(0, 0, 0), new Vector3(1, 1, 1)); //moveObj(obj, move to, orient to, scale to)
				leaf1State = leafState.Drop;
				drop = true;
			}
		}
		if(controlId == 2) {
			if(leaf2State == leafState.Standby) {
				Destroy(water2);
				water2 = (GameObject) Object.Instantiate(waterDrop, panelStage.transform.position, panelStage.transform.rotation);		
				water2.transform.parent = panelStage.transform;
				moveObj(water2, new Vector3(242.2125f, 280, 469), new Vector3(0, 0, 0), new Vector3(1, 1, 1)); //moveObj(obj, move to, orient to, scale to)
				leaf2State = leafState.Drop;
				drop = true;
			}
		}
		// The water sound plays only when a drop actually started.
		if(drop && gameData.music) {
					AudioSource.PlayClipAtPoint(seWater, gameManager.Get().UICamera.transform.position, 1);
				}
	}	
	
	/// <summary>
	/// Makes at most one ant per call in three rolls. The first decides whether anything spawns,
	/// the second picks the type from the difficulty table, and the third picks one of three
	/// heights. a, b and c are those heights, paired with sprite depths 2, 3 and 4.
	/// </summary>
	public virtual void spawnStuff() {
		float a = 170.6009f;
		float b = 73.84821f;
		float c = -23.484192f;
		int spawnAnt;
		int posAnt;
		int posAnt2; //true random posAnt1
		
		posAnt = -1;
		// Rounding a float between 1 and 10 gives 1 to 10, with the end values half as likely as
		// the others. A roll of 1 to 3 skips this spawn at difficulty 1 or 2, 1 to 2 at difficulty
		// 3, and only 1 at difficulty 4; posAnt -1 marks the skip.
		spawnAnt = (int) Mathf.Round(Random.Range(1f, 10f));
		switch(difficulty) {
			case 1:
				if(spawnAnt >= 1 && spawnAnt <= 3) {
					posAnt = -1;
				}
				else if(spawnAnt >= 4 && spawnAnt <= 10) {
					posAnt = 1;
				}							
				break;
			case 2:
				if(spawnAnt >= 1 && spawnAnt <= 3) {
					posAnt = -1;
				}
				else if(spawnAnt >= 4 && spawnAnt <= 10) {
					posAnt = 1;
				}							
				break;
			case 3:
				if(spawnAnt >= 1 && spawnAnt <= 2) {
					posAnt = -1;
				}
				else if(spawnAnt >= 3 && spawnAnt <= 10) {
					posAnt = 1;
				}							
				break;
			case 4:
				if(spawnAnt == 1) {
					posAnt = -1;
				}
				else if(spawnAnt >= 2 && spawnAnt <= 10) {
					posAnt = 1;
				}
				break;
		}
		
		// The second roll runs from 1 to 12+difficulty and indexes the type tables below, where
		// values past each table's last bracket give a bomb. At difficulty 1: 1 to 5 small, 6 to 8
		// big, 9 extra, 10 or 11 black, 12 white, 13 bomb.
		spawnAnt = (int) Mathf.Round(Random.Range(1f, 12f + difficulty));		
		
		GameObject newO = null;	
		GameObject parent = panelStage;
		
		// A full array of ten forces a skip because there is no free slot. Update already stops
		// calling here at seven.
		if (antCounter >= 10) {
			posAnt = -1;	
		}
		
		int type = -1;
		if (posAnt != -1) {
			switch(difficulty) {
				case 1:
					if(spawnAnt >= 1 && spawnAnt <= 5) {
						type = 1;
					} else if(spawnAnt >= 6 && spawnAnt <= 8) {
						type = 2;
					} else if(spawnAnt == 9) {
						type = 3;
					}	else if(spawnAnt >= 10 && spawnAnt <= 11) {
						type = 4;
					} else if(spawnAnt == 12) {
						type = 5;
					} else{
						type = 6;
					}		
					break;
				case 2:
					if(spawnAnt >= 1 && spawnAnt <= 4) {
						type = 1;
					} else if(spawnAnt >= 5 && spawnAnt <= 7) {
						type = 2;
					} else if(spawnAnt >= 8 && spawnAnt <= 9) {
						type = 3;
					}	else if(spawnAnt >= 10 && spawnAnt <= 11) {
						type = 4;
					} else if(spawnAnt == 12) {
						type = 5;
					} else{
						type = 6;
					}
					break;
				case 3:
					if(spawnAnt >= 1 && spawnAnt <= 3) {
						type = 1;
					} else if(spawnAnt >= 4 && spawnAnt <= 6) {
						type = 2;
					} else if(spawnAnt >= 7 && spawnAnt <= 9) {
						type = 3;
					}	else if(spawnAnt >= 10 && spawnAnt <= 11) {
						type = 4;
					} else if(spawnAnt >= 12 && spawnAnt <= 13) {
						type = 5;
					} else{
						type = 6;
					}
					break;
				case 4:
					if(spawnAnt >= 1 && spawnAnt <= 2) {
						type = 1;
					} else if(spawnAnt >= 3 && spawnAnt <= 5) {
						type = 2;
					} else if(spawnAnt >= 6 && spawnAnt <= 7) {
						type = 3;
					}	else if(spawnAnt >= 8 && spawnAnt <= 10) {
						type = 4;
					} else if(spawnAnt >= 11 && spawnAnt <= 12) {
						type = 5;
					} else{
						type = 6;
					}
					break;
			}
			
			//Random Ke 6 = Bomber
			if (type == 6 && bomberCount >= 2) {
				// With two bombers alive, a new bomber survives one time in four. The integer
				// Range(1, 5) yields 1 to 4: 4 keeps it, 2 or 3 turn it into an extra ant, and 1
				// into a white ant.
				posAnt2 = (int) Mathf.Round(Random.Range(1, 5));
				if(posAnt2 >= 4) {
					type = 6;
				} else if(posAnt2 >= 2) {
					type = 3;
				}	else if(posAnt2 >= 1) {
					type = 5;
				}
			}		
	
			// If the last used slot was emptied without the counter dropping, the counter steps
			// back one so the new ant fills that slot.
			if (antCounter > 0) {
				if (antList[antCounter-1] == null ) {
					antCounter--;
				}
			}
		}
		
		// Each case clones its prefab under panelStage, picks a height with the integer Range(1,
		// 4), which gives 1 to 3, and stores the ant at antList[antCounter]. The cases differ only
		// in prefab, type number and a small y offset, plus bomberCount for bombs.
		switch(type) {
			case 1:							
				newO = (GameObject) Object.Instantiate(ant1, parent.transform.position, parent.transform.rotation);	//Instantiate object	
				newO.transform.parent = parent.transform;
				posAnt = (int) Mathf.Round(Random.Range(1, 4));
				newAnt = new antClass(1);
				newAnt.theObject = newO;
				GameObject childAnt;
				childAnt = newAnt.theObject.transform.GetChild(0).gameObject;
				UISprite sprite = childAnt.GetComponent("UISprite") as UISprite;
				newAnt.theSprite = sprite;
				int height;
				int depth;
				if(posAnt == 1) { height = (int) a; depth = 2;}
				else if(posAnt == 2) { height = (int) b; depth = 3;}
				else{ height = (int) c; depth = 4;}
				// Spawn x is 40 units left of the screen edge. y is the lane height minus 35 plus
				// a per-type offset, here 10; for example, lane b gives 73 - 35 + 10 = 48.
				moveObj(newAnt.theObject, new Vector3(borderLeft-40, height-35+10, 469), new Vector3(0, 0, 0), new Vector3(0.75f, 0.75f, 1));
				// The depth goes on the child sprite, following lanes a, b and c.
				newAnt.theSprite.depth = depth;
				antList[antCounter] = newAnt;
				break;
			case 2:
				newO = (GameObject) Object.Instantiate(ant2, parent.transform.position, parent.transform.rotation);	//Instantiate object	
				newO.transform.parent = parent.transform;
				posAnt = (int) Mathf.Round(Random.Range(1, 4));
				newAnt = new antClass(2);
				newAnt.theObject = newO;
				childAnt = newAnt.theObject.transform.GetChild(0).gameObject;
				sprite = childAnt.GetComponent("UISprite") as UISprite;
				newAnt.theSprite = sprite;
				if(posAnt == 1) { height = (int) a; depth = 2;}
				else if(posAnt == 2) { height = (int) b; depth = 3;}
				else{ height = (int) c; depth = 4;}
				moveObj(newAnt.theObject, new Vector3(borderLeft-40, height-35, 469), new Vector3(0, 0, 0), new Vector3(0.75f, 0.75f, 1));
				newAnt.theSprite.depth = depth;
				antList[antCounter] = newAnt;
				break;	
				
			case 3:
				newO = (GameObject) Object.Instantiate(ant3, parent.transform.position, parent.transform.rotation);	//Instantiate object	
				newO.transform.parent = parent.transform;
				posAnt = (int) Mathf.Round(Random.Range(1, 4));
				newAnt = new antClass(3);
				newAnt.theObject = newO;
				childAnt = newAnt.theObject.transform.GetChild(0).gameObject;
				sprite = childAnt.GetComponent("UISprite") as UISprite;
				newAnt.theSprite = sprite;
				if(posAnt == 1) { height = (int) a; depth = 2;}
				else if(posAnt == 2) { height = (int) b; depth = 3;}
				else{ height = (int) c; depth = 4;}
				moveObj(newAnt.theObject, new Vector3(borderLeft-40, height-35+15, 469), new Vector3(0, 0, 0), new Vector3(0.75f, 0.75f, 1));
				newAnt.theSprite.depth = depth;
				antList[antCounter] = newAnt;
				break;
				
			case 4:
				newO = (GameObject) Object.Instantiate(ant4, parent.transform.position, parent.transform.rotation);	//Instantiate object	
				newO.transform.parent = parent.transform;
				posAnt = (int) Mathf.Round(Random.Range(1, 4));
				newAnt = new antClass(4);
				newAnt.theObject = newO;
				childAnt = newAnt.theObject.transform.GetChild(0).gameObject;
				sprite = childAnt.GetComponent("UISprite") as UISprite;
				newAnt.theSprite = sprite;
				if(posAnt == 1) { height = (int) a; depth = 2;}
				else if(posAnt == 2) { height = (int) b; depth = 3;}
				else{ height = (int) c; depth = 4;}
				moveObj(newAnt.theObject, new Vector3(borderLeft-40, height-35+5, 469), new Vector3(0, 0, 0), new Vector3(0.75f, 0.75f, 1));
				newAnt.theSprite.depth = depth;
				antList[antCounter] = newAnt;
				break;
			
			case 5:
				newO = (GameObject) Object.Instantiate(ant5, parent.transform.position, parent.transform.rotation);	//Instantiate object	
				newO.transform.parent = parent.transform;
				posAnt = (int) Mathf.Round(Random.Range(1, 4));
				newAnt = new antClass(5);
				newAnt.theObject = newO;
				childAnt = newAnt.theObject.transform.GetChild(0).gameObject;
				sprite = childAnt.GetComponent("UISprite") as UISprite;
				newAnt.theSprite = sprite;
				if(posAnt == 1) { height = (int) a; depth = 2;}
				else if(posAnt == 2) { height = (int) b; depth = 3;}
				else{ height = (int) c; depth = 4;}
				moveObj(newAnt.theObject, new Vector3(borderLeft-40, height-35+5, 469), new Vector3(0, 0, 0), new Vector3(0.75f, 0.75f, 1));
				newAnt.theSprite.depth = depth;
				antList[antCounter] = newAnt;
				break;
			case 6:
				newO = (GameObject) Object.Instantiate(ant6, parent.transform.position, parent.transform.rotation);	//Instantiate object	
				newO.transform.parent = parent.transform;
				posAnt = (int) Mathf.Round(Random.Range(1, 4));
				newAnt = new antClass(6);
				newAnt.theObject = newO;
				childAnt = newAnt.theObject.transform.GetChild(0).gameObject;
				sprite = childAnt.GetComponent("UISprite") as UISprite;
				newAnt.theSprite = sprite;
				if(posAnt == 1) { height = (int) a; depth = 2;}
				else if(posAnt == 2) { height = (int) b; depth = 3;}
				else{ height = (int) c; depth = 4;}
				moveObj(newAnt.theObject, new Vector3(borderLeft-40, height-35+5, 469), new Vector3(0, 0, 0), new Vector3(0.75f, 0.75f, 1));
				newAnt.theSprite.depth = depth;
				antList[antCounter] = newAnt;
				// Counted here; decremented when a bomber is eaten or escapes.
				bomberCount++;
				break;		
		}	
		
    	// The count grows only when a type was chosen, which is exactly when posAnt is not -1.
    	if (posAnt != -1) {
			antCounter++;
		}
	}
	
	/// <summary>
	/// Handles a hit between a collider and a tongue or a droplet. A tongue counts only while its
	/// chameleon is in Shoot, and a droplet only while its leaf is in Drop. Each check scans
	/// antList for the ant whose root object was hit and acts on the first match; setting i to 100
	/// ends the loop.
	/// </summary>
	public virtual void OnTrigger(Collider stuffHit, GameObject hitter) {
		//Tongue Collide With Ant (Eating Ant)
		int chaId = -1;
		if(hitter.gameObject == tongue1 && cha1State == chrState.Shoot) { chaId = 1; }
		else if(hitter.gameObject == tongue2 && cha2State == chrState.Shoot) { chaId = 2; }
		else if(hitter.gameObject == tongue3 && cha3State == chrState.Shoot) { chaId = 3; }
		if(chaId != -1) {
			for(int i=0; i<antList.Length; i++) {
				if(antList[i] != null) {		
					if(antList[i].theObject == stuffHit.gameObject) {
						eatAnt(chaId, i);
						i = 100;
					}
				}
			}
		}
		
		//Water Collide With Ant (Setting Ant on Water)
		chaId = -1;
		// The water branch soaks only an ant still in state 0; an eaten or already soaked ant
		// leaves the drop falling.
		if(hitter.gameObject == water1 && leaf1State == leafState.Drop) { 
			chaId = 1;
			Debug.Log("water hit 1");
		}
		else if(hitter.gameObject == water2 && leaf2State == leafState.Drop) { 
			chaId = 2;
			Debug.Log("water hit 2");
		}
		
		if(chaId != -1) {
			Debug.Log("water hit = + "+chaId);
			for(int i=0; i<antList.Length; i++) {
				if(antList[i] != null) {		
					if(antList[i].theObject == stuffHit.gameObject && antList[i].state == 0) { 
						dropAnt(chaId, i);
						i = 100;
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Applies one tongue hit. Types 1 to 3 start falling. A black ant becomes a big ant with speed
	/// 7 and sheds light armor, and a white ant becomes a black ant with speed 4 and sheds heavy
	/// armor, so those take two and three hits. A bomb starts falling and records its eater. Every
	/// branch ends in Pull, which blocks further catches on this shot.
	/// </summary>
	public virtual void eatAnt(int tongue, int id) {
		if (antList[id].type == 1 || antList[id].type == 2 || antList[id].type == 3) {
			antList[id].state = 1;
		} else if (antList[id].type == 4) {
			antList[id].type = 2;
			antList[id].theSprite.spriteName = "Ant2_01"; //Change Sprite to "Ant2_01"
			// The new scale goes on the child sprite, so moveObj's per-frame 0.75 scale on the
			// root does not undo it.
			int x = 81; Vector3 newSize = antList[id].theSprite.transform.localScale; newSize.x = x; antList[id].theSprite.transform.localScale = newSize;
			int y = 88; newSize = antList[id].theSprite.transform.localScale; newSize.y = y; antList[id].theSprite.transform.localScale = newSize;
			antList[id].speed = 7;
			
			if (tongue == 1 && armor1 != null) {
				Destroy(armor1);
			}
			if (tongue == 2 && armor2 != null) {
				Destroy(armor2);
			}
			if (tongue == 3 && armor3 != null) {
				Destroy(armor3);
			}
			
			
			// The armor clone starts at the ant's position and falls in Update; one slot per
			// tongue keeps at most one armor piece per chameleon.
			if(tongue == 1) armor1 = (GameObject) Object.Instantiate(lightArmor, panelStage.transform.position, panelStage.transform.rotation);		
			if(tongue == 1) armor1.transform.parent = panelStage.transform;
			if(tongue == 1) moveObj(armor1, new Vector3(antList[id].theObject.transform.position.x, antList[id].theObject.transform.position.y, antList[id].theObject.transform.position.z), new Vector3(0, 0, 0), new Vector3(1, 1, 1));
			
			if(tongue == 2) armor2 = (GameObject) Object.Instantiate(lightArmor, panelStage.transform.position, panelStage.transform.rotation);		
			if(tongue == 2) armor2.transform.parent = panelStage.transform;
			if(tongue == 2) moveObj(armor2, new Vector3(antList[id].theObject.transform.position.x, antList[id].theObject.transform.position.y, antList[id].theObject.transform.position.z), new Vector3(0, 0, 0), new Vector3(1, 1, 1));
			
			if(tongue == 3) armor3 = (GameObject) Object.Instantiate(lightArmor, panelStage.transform.position, panelStage.transform.rotation);		
			if(tongue == 3) armor3.transform.parent = panelStage.transform;
			if(tongue == 3) moveObj(armor3, new Vector3(antList[id].theObject.transform.position.x, antList[id].theObject.transform.position.y, antList[id].theObject.transform.position.z), new Vector3(0, 0, 0), new Vector3(1, 1, 1));
		} else if (antList[id].type == 5) {
			antList[id].type = 4;
			antList[id].theSprite.spriteName = "Ant4_01"; //Change Sprite to "Ant4_01"
			int x = 79; Vector3 newSize = antList[id].theSprite.transform.localScale; newSize.x = x; antList[id].theSprite.transform.localScale = newSize;
			int y = 108; newSize = antList[id].theSprite.transform.localScale; newSize.y = y; antList[id].theSprite.transform.localScale = newSize;
			antList[id].speed = 4;
			
			if (tongue == 1 && armor1 != null) {
				Destroy(armor1);
			}
			if (tongue == 2 && armor2 != null) {
				Destroy(armor2);
			}
			if (tongue == 3 && armor3 != null) {
				Destroy(armor3);
			}
			
			
			if(tongue == 1) armor1 = (GameObject) Object.Instantiate(heavyArmor, panelStage.transform.position, panelStage.transform.rotation);		
			if(tongue == 1) armor1.transform.parent = panelStage.transform;
			if(tongue == 1) moveObj(armor1, new Vector3(antList[id].theObject.transform.position.x, antList[id].theObject.transform.position.y, antList[id].theObject.transform.position.z), new Vector3(0, 0, 0), new Vector3(1, 1, 1));
			
			if(tongue == 2) armor2 = (GameObject) Object.Instantiate(heavyArmor, panelStage.transform.position, panelStage.transform.rotation);		
			if(tongue == 2) armor2.transform.parent = panelStage.transform;
			if(tongue == 2) moveObj(armor2, new Vector3(antList[id].theObject.transform.position.x, antList[id].theObject.transform.position.y, antList[id].theObject.transform.position.z), new Vector3(0, 0, 0), new Vector3(1, 1, 1));
			
			if(tongue == 3) armor3 = (GameObject) Object.Instantiate(heavyArmor, panelStage.transform.position, panelStage.transform.rotation);		
			if(tongue == 3) armor3.transform.parent = panelStage.transform;
			if(tongue == 3) moveObj(armor3, new Vector3(antList[id].theObject.transform.position.x, antList[id].theObject.transform.position.y, antList[id].theObject.transform.position.z), new Vector3(0, 0, 0), new Vector3(1, 1, 1));
		} else if (antList[id].type == 6) {
			antList[id].state = 1;
			antList[id].eater = tongue;
			// The explosion sound plays only for an unsoaked bomb; a soaked bomb later scores
			// instead of exploding.
			if(antList[id].theWater == null) {
				if(gameData.music) {
					AudioSource.PlayClipAtPoint(seExplosion, gameManager.Get().UICamera.transform.position, 1);
				}
			}
			// The bomber count drops as soon as the bomb is eaten, before it finishes falling.
			bomberCount--;
		}
		
		if(tongue == 1) {
			cha1State = chrState.Pull;
		}
		else if(tongue == 2) {
			cha2State = chrState.Pull;
		}
		else if(tongue == 3) {
			cha3State = chrState.Pull;
		}		
	}
	
	/// <summary>
	/// Marks the ant as soaked (state 2), which halves its walking step in Update. It attaches a
	/// bubble that moves with the ant and resets the leaf that dropped the water.
	/// </summary>
	public virtual void dropAnt(int water, int id) {
		antList[id].state = 2;
				
		GameObject newO = null;	
		GameObject parent = panelStage;
		newO = (GameObject) Object.Instantiate(waterBack, parent.transform.position, parent.transform.rotation);	//Instantiate object	
		newO.transform.parent = parent.transform;
		antList[id].theWater = newO;
		// The bubble is stored on the ant, so destroyStuff and the cleanup loops remove it
		// together with the ant.
		moveObj(newO, new Vector3(antList[id].theObject.transform.position.x, antList[id].theObject.transform.position.y+60, antList[id].theObject.transform.position.z), new Vector3(0, 0, 0), new Vector3(1, 1, 1));
		// Small ants get the bubble 25 units lower, 35 above the ant instead of 60.
		if (antList[id].type == 1) {
			float newPosY = antList[id].theWater.transform.position.y-25;
			Vector3 moveWaterPos = antList[id].theWater.transform.position;
			moveWaterPos.y = newPosY;
			antList[id].theWater.transform.position = moveWaterPos;
		}
		
		// The falling droplet is replaced by a fresh resting one at y 390, which must slide down
		// to 270 during Wait before this leaf can drop again.
		if(water == 1) {
			Destroy(water1);
			leaf1State = leafState.Wait;
			parent = panelStage;
			water1 = (GameObject) Object.Instantiate(waterLeaf, parent.transform.position, parent.transform.rotation);		
			water1.transform.parent = parent.transform;
			moveObj(water1, new Vector3(-253.2125f, 390, water1.transform.position.z), new Vector3(0, 0, 0), new Vector3(1, 1, 1)); //moveObj(obj, move to, orient to, scale to)
		} else if(water == 2) {
			Destroy(water2);
			leaf2State = leafState.Wait;
			parent = panelStage;
			water2 = (GameObject) Object.Instantiate(waterLeaf, parent.transform.position, parent.transform.rotation);		
			water2.transform.parent = parent.transform;
			moveObj(water2, new Vector3(242.2125f, 390, water2.transform.position.z), new Vector3(0, 0, 0), new Vector3(1, 1, 1)); //moveObj(obj, move to, orient to, scale to)
		}
	}
	
	/// <summary>
	/// Runs when an ant's x reaches borderRight. One life is lost, the bomber count is corrected,
	/// and destroyStuff removes the ant.
	/// </summary>
	public virtual void antEnter(int id) {
		life--;
		if (antList[id].type == 6) bomberCount--;
		if (gameData.music) {
			AudioSource.PlayClipAtPoint(seLeaf, gameManager.Get().UICamera.transform.position, 1);
		}
			
		destroyStuff(id);
			
		// On the last life, gameState becomes GameEnd without calling setState. The pause button
		// and tongues are hidden, the pieces are put back in place, and the chameleons start
		// shaking in Shock; Update later shows the end panel.
		if(life == 0) { //Game Over
			gameState = gState.GameEnd;
			pauseButton.SetActiveRecursively(false);
			tongue1.SetActiveRecursively(false);
			tongue2.SetActiveRecursively(false);
			tongue3.SetActiveRecursively(false);
			moveObj(mainCha1, new Vector3(-370.5725f, -207.3267f, mainCha1.transform.position.z), new Vector3(0, 0, 0), new Vector3(0.8f, 0.8f, 1));
			moveObj(mainCha2, new Vector3(52.72108f, -202.8357f, mainCha2.transform.position.z), new Vector3(0, 0, 0), new Vector3(0.8f, 0.8f, 1));
			moveObj(mainCha3, new Vector3(382.2382f, -193.8519f, mainCha3.transform.position.z), new Vector3(0, 0, 0), new Vector3(0.8f, 0.8f, 1));				
			moveObj(tongue1, new Vector3(-300.659f, -420, tongue1.transform.position.z), new Vector3(0, 0, 0), new Vector3(1, 1, 1));	
			moveObj(tongue2, new Vector3(-1.458008f, -420, tongue2.transform.position.z), new Vector3(0, 0, 0), new Vector3(1, 1, 1));	
			moveObj(tongue3, new Vector3(346.3121f, -420, tongue3.transform.position.z), new Vector3(0, 0, 0), new Vector3(1, 1, 1));
			cha1State = chrState.Shock;
			cha2State = chrState.Shock;
			cha3State = chrState.Shock;
			gameEndStart = Time.time;
			charAniStart = Time.time;
			if (gameData.music) {
				bgm.volume = 0.1f;
			}
		}
	}	
	
	/// <summary>
	/// Adds the ant's points and recomputes difficulty from the total using strict thresholds. For
	/// example, 120 stays at 1, 121 gives 2, 351 gives 3 and 1001 gives 4.
	/// </summary>
	public virtual void eatScore(int id) {
		score = score + antList[id].point;
		
		//Difficulty based on points
		if(score > 1000) difficulty = 4;
		else if(score > 350) difficulty = 3;
		else if(score > 120) difficulty = 2;
		else difficulty = 1;
	}	
	
	/// <summary>
	/// Stuns the chameleon that ate a bomb and places an explosion clone under panelBomb at that
	/// chameleon's fixed x, replacing one still showing. Ids other than 1 to 3 do nothing.
	/// </summary>
	public virtual void bombChameleon(int chaId) {
		if(chaId == 1) { 
			cha1State = chrState.Stun;
			cha1StunStart = Time.time;
			if (explo1 != null) {
				Destroy(explo1);
			}
			explo1 = (GameObject) Object.Instantiate(explosion, panelBomb.transform.position, panelBomb.transform.rotation);	//Instantiate object	
			explo1.transform.parent = panelBomb.transform;
			moveObj(explo1, new Vector3(-274.1062f, -169.1074f, 145.0635f), new Vector3(0, 0, 0), new Vector3(1, 1, 1));
			explo1Counter = Time.time;
		}
		else if(chaId == 2) { 
			cha2State = chrState.Stun;
			cha2StunStart = Time.time;
			if (explo2 != null) {
				Destroy(explo2);
			}
			explo2 = (GameObject) Object.Instantiate(explosion, panelBomb.transform.position, panelBomb.transform.rotation);	//Instantiate object	
			explo2.transform.parent = panelBomb.transform;
			moveObj(explo2, new Vector3(24.64996f, -169.1074f, 145.0635f), new Vector3(0, 0, 0), new Vector3(1, 1, 1));
			explo2Counter = Time.time;
		}	
		else if(chaId == 3) { 
			cha3State = chrState.Stun;
			cha3StunStart = Time.time;
			if (explo3 != null) {
				Destroy(explo3);
			}
			explo3 = (GameObject) Object.Instantiate(explosion, panelBomb.transform.position, panelBomb.transform.rotation);	//Instantiate object	
			explo3.transform.parent = panelBomb.transform;
			moveObj(explo3, new Vector3(354.64996f, -169.1074f, 145.0635f), new Vector3(0, 0, 0), new Vector3(1, 1, 1));
			explo3Counter = Time.time;
		}	
	}
	
	/// <summary>
	/// Removes the ant at id and keeps antList packed by moving the last live ant, at index
	/// antCounter-1, into the hole. For example, with antCounter 4, removing slot 1 moves slot 3
	/// into it and leaves ants in 0 to 2.
	/// </summary>
	public virtual void destroyStuff(int id) {
		Destroy(antList[id].theObject);
		if(antList[id].theWater != null) {
			Destroy(antList[id].theWater);
		}
				
		antList[id] = null; //remove ant
		if(id != antCounter-1) { //change index
			antList[id] = antList[antCounter-1]; //change
			antList[antCounter-1] = null; //remove last ant
		}
		
		antCounter--;
	}	
	
	/// <summary>
	/// Drives all motion once per frame. Every step below is in units per frame rather than per
	/// second, so speeds follow the frame rate.
	/// </summary>
	public virtual void Update() {
		//Logo Timer
		if(gameManager.currentScene == scenes.Logo) { 
			// Leaves the logo scene on the first frame whose time is past the stamp from
			// initLogoTimer.
			if(Time.time-logoStart > 0) {
				Application.LoadLevel(gameData.sceneNames[(int)scenes.Stage]);
				gameManager.currentScene = scenes.Stage;
			}
		} else if(gameManager.currentScene == scenes.Stage) {
			
			//Eye blink
			switch(gameState) {
				case gState.MainMenu:
					// Runs a 10 s blink loop: from 1 to 3 s eye2 shows, from 6 to 7 s eye1 shows,
					// and otherwise both are hidden. For example, 13.5 s after eyeStart leaves
					// 3.5, so both are hidden.
					if (((Time.time-eyeStart)%10 > 1) && ((Time.time-eyeStart)%10 < 3)) {
						eye1.SetActiveRecursively(false);
						eye2.SetActiveRecursively(true);
					} else if (((Time.time-eyeStart)%10 > 6) && ((Time.time-eyeStart)%10 < 7)) {
						eye1.SetActiveRecursively(true);
						eye2.SetActiveRecursively(false);
					} else {
						eye1.SetActive(false);
						eye2.SetActive(false);	
					}
					break;
				case gState.GamePlay:
					// Returning here freezes the whole game-play frame, score label included.
					if (isPause) return;
					
					//Ant spawn timer (1 difficulty)
					int d;
					// All four difficulties map to the same 1 s interval, so the spawn pace
					// changes only through the spawn tables.
					d = 0;
					if (difficulty == 1) d = 1;
					else if (difficulty == 2) d = 1;
					else if (difficulty == 3) d = 1;
					else if (difficulty == 4) d = 1;
					if(Time.time-spawnerCounter > d) { 
						// Seven is the cap on live ants here; spawnStuff itself would accept up to
						// ten.
						if (antCounter < 7) {
							spawnStuff();
						}
						spawnerCounter = Time.time;
						readySign.SetActiveRecursively(false);
					}
					
					GameObject childT; //childT : child game object, also its determine location
					UISprite spriteT;
					childT = null;
					spriteT = null;
					
					//Ant move and control (speed, state, depth)
					if(antCounter > 0) {
						// Walks from the top index down, because antEnter and destroyStuff move
						// the last ant into slot i. That ant came from a higher index this pass
						// has already handled, so it does not move twice in one frame.
						for (int i=antList.Length-1; i>=0; i--) { //ant = null
							if(antList[i] != null) {
								switch(antList[i].type) {
									//Small Ant
									case 1:
										// States 0 and 2 walk right, state 2 at half step with its
										// bubble moved alongside. State 1 (eaten) falls 80 per
										// frame and is scored and removed once below y -400. The
										// same pattern repeats for every type below.
										if(((antList[i].type == 1 && antList[i].state == 0) || (antList[i].type == 1 && antList[i].state == 2))) {
											//Ant Sprite Move
											if(antList[i].state == 0)	moveObj(antList[i].theObject, new Vector3(antList[i].theObject.transform.position.x+antList[i].speed, antList[i].theObject.transform.position.y, antList[i].theObject.transform.position.z), new Vector3(0, 0, 0), new Vector3(0.75f, 0.75f, 1));
											else if(antList[i].state == 2)	{
												moveObj(antList[i].theObject, new Vector3(antList[i].theObject.transform.position.x+(antList[i].speed/2), antList[i].theObject.transform.position.y, antList[i].theObject.transform.position.z), new Vector3(0, 0, 0), new Vector3(0.75f, 0.75f, 1));
												moveObj(antList[i].theWater, new Vector3(antList[i].theWater.transform.position.x+(antList[i].speed/2), antList[i].theWater.transform.position.y, antList[i].theWater.transform.position.z), new Vector3(0, 0, 0), new Vector3(0.8f, 0.8f, 1));
											}
											
											// Reaching borderRight costs a life, and antEnter
											// removes the ant from slot i.
											if(antList[i].theObject.transform.position.x >= borderRight)
												antEnter(i);
										} else if (antList[i].type == 1 && antList[i].state == 1) {
											//Ant Sprite Move
											moveObj(antList[i].theObject, new Vector3(antList[i].theObject.transform.position.x, antList[i].theObject.transform.position.y-80, antList[i].theObject.transform.position.z), new Vector3(0, 0, 0), new Vector3(0.75f, 0.75f, 1));
											if(antList[i].theWater != null) {
												moveObj(antList[i].theWater, new Vector3(antList[i].theWater.transform.position.x, antList[i].theWater.transform.position.y-80, antList[i].theWater.transform.position.z), new Vector3(0, 0, 0), new Vector3(0.8f, 0.8f, 1));	
											}
											
											if(antList[i].theObject.transform.position.y <= -400) {
												eatScore(i);
												destroyStuff(i);
											}
										}
										break;
									//Big Ant
									case 2:
										if(((antList[i].type == 2 && antList[i].state == 0) || (antList[i].type == 2 && antList[i].state == 2))) {
											//Ant Sprite Move
											if(antList[i].state == 0) moveObj(antList[i].theObject, new Vector3(antList[i].theObject.transform.position.x+antList[i].speed, antList[i].theObject.transform.position.y, antList[i].theObject.transform.position.z), new Vector3(0, 0, 0), new Vector3(0.75f, 0.75f, 1));
											else if(antList[i].state == 2)	{
												moveObj(antList[i].theObject, new Vector3(antList[i].theObject.transform.position.x+(antList[i].speed/2), antList[i].theObject.transform.position.y, antList[i].theObject.transform.position.z), new Vector3(0, 0, 0), new Vector3(0.75f, 0.75f, 1));
												moveObj(antList[i].theWater, new Vector3(antList[i].theWater.transform.position.x+(antList[i].speed/2), antList[i].theWater.transform.position.y, antList[i].theWater.transform.position.z), new Vector3(0, 0, 0), new Vector3(0.8f, 0.8f, 1));	
											}
											
											if(antList[i].theObject.transform.position.x >= borderRight)
												antEnter(i);
										} else if (antList[i].type == 2 && antList[i].state == 1) {
											//Ant Sprite Move
											moveObj(antList[i].theObject, new Vector3(antList[i].theObject.transform.position.x, antList[i].theObject.transform.position.y-80, antList[i].theObject.transform.position.z), new Vector3(0, 0, 0), new Vector3(0.75f, 0.75f, 1));
											if(antList[i].theWater != null) {
												moveObj(antList[i].theWater, new Vector3(antList[i].theWater.transform.position.x, antList[i].theWater.transform.position.y-80, antList[i].theWater.transform.position.z), new Vector3(0, 0, 0), new Vector3(0.8f, 0.8f, 1));	
											}
											
											if(antList[i].theObject.transform.position.y <= -400) {
												eatScore(i);
												destroyStuff(i);
											}
										}
										break;
									//Extra Ant
									case 3:
										if(((antList[i].type == 3 && antList[i].state == 0) || (antList[i].type == 3 && antList[i].state == 2))) {
											//Ant Sprite Move
											if(antList[i].state == 0)	{
												// Extra ants add a random 0.5 times 1 to difficulty
												// on top of speed each frame, since the integer
												// Range(1, 1+difficulty) gives 1 to difficulty. For
												// example, at difficulty 3 the boost is 0.5, 1 or
												// 1.5; at difficulty 1 it is always 0.5.
												moveObj(antList[i].theObject, new Vector3(antList[i].theObject.transform.position.x+antList[i].speed+(0.5f*Mathf.Round(Random.Range(1, 1 + difficulty))), antList[i].theObject.transform.position.y, antList[i].theObject.transform.position.z), new Vector3(0, 0, 0), new Vector3(0.75f, 0.75f, 1));
											}
											else if(antList[i].state == 2) {
												moveObj(antList[i].theObject, new Vector3(antList[i].theObject.transform.position.x+(antList[i].speed/2), antList[i].theObject.transform.position.y, antList[i].theObject.transform.position.z), new Vector3(0, 0, 0), new Vector3(0.75f, 0.75f, 1));
												moveObj(antList[i].theWater, new Vector3(antList[i].theWater.transform.position.x+(antList[i].speed/2), antList[i].theWater.transform.position.y, antList[i].theWater.transform.position.z), new Vector3(0, 0, 0), new Vector3(0.8f, 0.8f, 1));	
											}
											
											if(antList[i].theObject.transform.position.x >= borderRight)
												antEnter(i);
										} else if (antList[i].type == 3 && antList[i].state == 1) {
											//Ant Sprite Move
											moveObj(antList[i].theObject, new Vector3(antList[i].theObject.transform.position.x, antList[i].theObject.transform.position.y-80, antList[i].theObject.transform.position.z), new Vector3(0, 0, 0), new Vector3(0.75f, 0.75f, 1));
											if(antList[i].theWater != null) {
												moveObj(antList[i].theWater, new Vector3(antList[i].theWater.transform.position.x, antList[i].theWater.transform.position.y-80, antList[i].theWater.transform.position.z), new Vector3(0, 0, 0), new Vector3(0.8f, 0.8f, 1));	
											}
											
											if(antList[i].theObject.transform.position.y <= -400) {
												eatScore(i);
												destroyStuff(i);
											}
										}
										break;
									//Black Ant
									case 4:
										if(((antList[i].type == 4 && antList[i].state == 0) || (antList[i].type == 4 && antList[i].state == 2))) {
											//Ant Sprite Move
											if(antList[i].state == 0) moveObj(antList[i].theObject, new Vector3(antList[i].theObject.transform.position.x+antList[i].speed, antList[i].theObject.transform.position.y, antList[i].theObject.transform.position.z), new Vector3(0, 0, 0), new Vector3(0.75f, 0.75f, 1));
											else if(antList[i].state == 2)	{
												moveObj(antList[i].theObject, new Vector3(antList[i].theObject.transform.position.x+(antList[i].speed/2), antList[i].theObject.transform.position.y, antList[i].theObject.transform.position.z), new Vector3(0, 0, 0), new Vector3(0.75f, 0.75f, 1));
												moveObj(antList[i].theWater, new Vector3(antList[i].theWater.transform.position.x+(antList[i].speed/2), antList[i].theWater.transform.position.y, antList[i].theWater.transform.position.z), new Vector3(0, 0, 0), new Vector3(0.8f, 0.8f, 1));	
											}
											
											if(antList[i].theObject.transform.position.x >= borderRight)
												antEnter(i);
										} else if (antList[i].type == 4 && antList[i].state == 1) {
											//Ant Sprite Move
											moveObj(antList[i].theObject, new Vector3(antList[i].theObject.transform.position.x, antList[i].theObject.transform.position.y-80, antList[i].theObject.transform.position.z), new Vector3(0, 0, 0), new Vector3(0.75f, 0.75f, 1));
											if(antList[i].theWater != null) {
												moveObj(antList[i].theWater, new Vector3(antList[i].theWater.transform.position.x, antList[i].theWater.transform.position.y-80, antList[i].theWater.transform.position.z), new Vector3(0, 0, 0), new Vector3(0.8f, 0.8f, 1));	
											}
											
											if(antList[i].theObject.transform.position.y <= -400) {
												eatScore(i);
												destroyStuff(i);
											}
										}
										break;
									//White Ant
									case 5:
										if(((antList[i].type == 5 && antList[i].state == 0) || (antList[i].type == 5 && antList[i].state == 2))) {
											//Ant Sprite Move
											if(antList[i].state == 0) moveObj(antList[i].theObject, new Vector3(antList[i].theObject.transform.position.x+antList[i].speed, antList[i].theObject.transform.position.y, antList[i].theObject.transform.position.z), new Vector3(0, 0, 0), new Vector3(0.75f, 0.75f, 1));
											else if(antList[i].state == 2)	{
												// A soaked white ant moves 0.75 more than half its
												// speed each frame.
												moveObj(antList[i].theObject, new Vector3(antList[i].theObject.transform.position.x+(antList[i].speed/2) + 0.75f, antList[i].theObject.transform.position.y, antList[i].theObject.transform.position.z), new Vector3(0, 0, 0), new Vector3(0.75f, 0.75f, 1));
												moveObj(antList[i].theWater, new Vector3(antList[i].theWater.transform.position.x+(antList[i].speed/2) + 0.75f, antList[i].theWater.transform.position.y, antList[i].theWater.transform.position.z), new Vector3(0, 0, 0), new Vector3(0.8f, 0.8f, 1));	
											}
											
											if(antList[i].theObject.transform.position.x >= borderRight)
												antEnter(i);
										} else if (antList[i].type == 5 && antList[i].state == 1) {
											//Ant Sprite Move
											moveObj(antList[i].theObject, new Vector3(antList[i].theObject.transform.position.x, antList[i].theObject.transform.position.y-80, antList[i].theObject.transform.position.z), new Vector3(0, 0, 0), new Vector3(0.75f, 0.75f, 1));
											if(antList[i].theWater != null) {
												moveObj(antList[i].theWater, new Vector3(antList[i].theWater.transform.position.x, antList[i].theWater.transform.position.y-80, antList[i].theWater.transform.position.z), new Vector3(0, 0, 0), new Vector3(0.8f, 0.8f, 1));	
											}
											
											if(antList[i].theObject.transform.position.y <= -400) {
												eatScore(i);
												destroyStuff(i);
											}
										}
										break;
									//Bomb Ant
									case 6:
										if(((antList[i].type == 6 && antList[i].state == 0) || (antList[i].type == 6 && antList[i].state == 2))) {
											//Ant Sprite Move
											if(antList[i].state == 0)	{
												moveObj(antList[i].theObject, new Vector3(antList[i].theObject.transform.position.x+antList[i].speed+(0.5f*Mathf.Round(Random.Range(1, 1 + difficulty))), antList[i].theObject.transform.position.y, antList[i].theObject.transform.position.z), new Vector3(0, 0, 0), new Vector3(0.75f, 0.75f, 1));
											}
											else if(antList[i].state == 2) {
												moveObj(antList[i].theObject, new Vector3(antList[i].theObject.transform.position.x+(antList[i].speed/2), antList[i].theObject.transform.position.y, antList[i].theObject.transform.position.z), new Vector3(0, 0, 0), new Vector3(0.75f, 0.75f, 1));
												moveObj(antList[i].theWater, new Vector3(antList[i].theWater.transform.position.x+(antList[i].speed/2), antList[i].theWater.transform.position.y, antList[i].theWater.transform.position.z), new Vector3(0, 0, 0), new Vector3(0.8f, 0.8f, 1));	
											}
											
											if(antList[i].theObject.transform.position.x >= borderRight)
												antEnter(i);
										} else if (antList[i].type == 6 && antList[i].state == 1) {
											//Ant Sprite Move
											moveObj(antList[i].theObject, new Vector3(antList[i].theObject.transform.position.x, antList[i].theObject.transform.position.y-80, antList[i].theObject.transform.position.z), new Vector3(0, 0, 0), new Vector3(0.75f, 0.75f, 1));
											if(antList[i].theWater != null) {
												moveObj(antList[i].theWater, new Vector3(antList[i].theWater.transform.position.x, antList[i].theWater.transform.position.y-80, antList[i].theWater.transform.position.z), new Vector3(0, 0, 0), new Vector3(0.8f, 0.8f, 1));	
											}
											
											// A bomb that was soaked before it was eaten scores
											// like any other ant; an unsoaked one stuns the
											// chameleon stored in eater.
											if(antList[i].theObject.transform.position.y <= -400) {
												if (antList[i].theWater != null) {
													eatScore(i);
												} else if (antList[i].theWater == null) {
													bombChameleon(antList[i].eater);
												}
												destroyStuff(i);
											}
										}
										break;	
								}
							}
						}				
					}
					
					
					//Borders for Armor
					//Move Armor
					if (armor1 != null){ 
						// Shed armor falls 80 per frame and is destroyed once below y -400, the
						// same limit used for eaten ants.
						moveObj(armor1, new Vector3(armor1.transform.position.x, armor1.transform.position.y-80, armor1.transform.position.z), new Vector3(0, 0, 0), new Vector3(1, 1, 1)); //moveObj(obj, move to, orient to, scale to)
					}
					if (armor2 != null){ 
						moveObj(armor2, new Vector3(armor2.transform.position.x, armor2.transform.position.y-80, armor2.transform.position.z), new Vector3(0, 0, 0), new Vector3(1, 1, 1)); //moveObj(obj, move to, orient to, scale to)
					}
					if (armor3 != null){ 
						moveObj(armor3, new Vector3(armor3.transform.position.x, armor3.transform.position.y-80, armor3.transform.position.z), new Vector3(0, 0, 0), new Vector3(1, 1, 1)); //moveObj(obj, move to, orient to, scale to)
					}
					
					//Destroy Armor
					if(armor1 != null) { 
						if(armor1.transform.position.y <= -400) { 
							Destroy(armor1);
							armor1 = null;
						}
					}
					if(armor2 != null) { 
						if(armor2.transform.position.y <= -400) { 
							Destroy(armor2);
							armor2 = null;
						}
					}
					if(armor3 != null) { 
						if(armor3.transform.position.y <= -400) { 
							Destroy(armor3);
							armor3 = null;
						}
					}
							
					
					
					//Ant spriting - change sprite
					
				
					if(antCounter > 0) {
						// Sprite frames advance per type. When a type's timer is older than its
						// period, every walking ant of that type steps one frame at once, while
						// eaten ants are held on their first frame. Types 4 and 6 share
						// sp4AniStart.
						for (int i=0; i<antList.Length; i++) { //ant = null
							
							if(antList[i] != null) {
								switch(antList[i].type) {
									//Small Ant
									case 1:							
										if(Time.time-sp5AniStart > 0.5f) {							
											if(antList[i].state == 0 || antList[i].state == 2) {
												if(antList[i].theSprite.spriteName == "Ant1_01") antList[i].theSprite.spriteName = "Ant1_02";
												else if(antList[i].theSprite.spriteName == "Ant1_02") antList[i].theSprite.spriteName = "Ant1_01";																
											} else if(antList[i].state == 1) {
												antList[i].theSprite.spriteName = "Ant1_01";
											}	
										}
										break;
									//Big Ant
									case 2:
										if(Time.time-sp7AniStart > 0.4f) {						
											if(antList[i].state == 0 || antList[i].state == 2) {
												if(antList[i].theSprite.spriteName == "Ant2_01") antList[i].theSprite.spriteName = "Ant2_02";
												else if(antList[i].theSprite.spriteName == "Ant2_02") antList[i].theSprite.spriteName = "Ant2_03";
												else if(antList[i].theSprite.spriteName == "Ant2_03") antList[i].theSprite.spriteName = "Ant2_04";
												else if(antList[i].theSprite.spriteName == "Ant2_04") antList[i].theSprite.spriteName = "Ant2_01";															
											} else if(antList[i].state == 1) {
												antList[i].theSprite.spriteName = "Ant2_01";
											}	
										}
										break;
									//Extra Ant
									case 3:
										if(Time.time-sp9AniStart > 0.3f) {						
											if(antList[i].state == 0 || antList[i].state == 2) {
												if(antList[i].theSprite.spriteName == "Ant3_01") antList[i].theSprite.spriteName = "Ant3_02";
												else if(antList[i].theSprite.spriteName == "Ant3_02") antList[i].theSprite.spriteName = "Ant3_01";																
											} else if(antList[i].state == 1) {
												antList[i].theSprite.spriteName = "Ant3_01";
											}	
										}
										break;
									//Black Ant
									case 4:
										if(Time.time-sp4AniStart > 0.7f) {						
											if(antList[i].state == 0 || antList[i].state == 2) {
												if(antList[i].theSprite.spriteName == "Ant4_01") antList[i].theSprite.spriteName = "Ant4_02";
												else if(antList[i].theSprite.spriteName == "Ant4_02") antList[i].theSprite.spriteName = "Ant4_03";
												else if(antList[i].theSprite.spriteName == "Ant4_03") antList[i].theSprite.spriteName = "Ant4_04";
												else if(antList[i].theSprite.spriteName == "Ant4_04") antList[i].theSprite.spriteName = "Ant4_01";																
											} else if(antList[i].state == 1) {
												antList[i].theSprite.spriteName = "Ant4_01";
											}	
										}
										break;
									//White Ant
									case 5:
										if(Time.time-sp2AniStart > 0.9f) {						
											if(antList[i].state == 0 || antList[i].state == 2) {
												if(antList[i].theSprite.spriteName == "Ant5_01") antList[i].theSprite.spriteName = "Ant5_02";
												else if(antList[i].theSprite.spriteName == "Ant5_02") antList[i].theSprite.spriteName = "Ant5_03";
												else if(antList[i].theSprite.spriteName == "Ant5_03") antList[i].theSprite.spriteName = "Ant5_04";
												else if(antList[i].theSprite.spriteName == "Ant5_04") antList[i].theSprite.spriteName = "Ant5_01";																
											} else if(antList[i].state == 1) {
												antList[i].theSprite.spriteName = "Ant5_01";
											}	
										}
										break;
									// Bomb Ant
									case 6:
										if(Time.time-sp4AniStart > 0.7f) {								
											if(antList[i].state == 0 || antList[i].state == 2) {
												if(antList[i].theSprite.spriteName == "Ant6_01") antList[i].theSprite.spriteName = "Ant6_02";
												else if(antList[i].theSprite.spriteName == "Ant6_02") antList[i].theSprite.spriteName = "Ant6_03";
												else if(antList[i].theSprite.spriteName == "Ant6_03") antList[i].theSprite.spriteName = "Ant6_04";
												else if(antList[i].theSprite.spriteName == "Ant6_04") antList[i].theSprite.spriteName = "Ant6_01";															
											} else if(antList[i].state == 1) {
												antList[i].theSprite.spriteName = "Ant6_01";
											}	
										}
										break;	
								}
							}
						}										
						
						// Timers reset only after the loop, so every ant of a type sees the same
						// decision; with no ants present they are not reset.
						if(Time.time-sp2AniStart > 0.9f) sp2AniStart = Time.time;
						if(Time.time-sp4AniStart > 0.7f) sp4AniStart = Time.time;
						if(Time.time-sp5AniStart > 0.5f) sp5AniStart = Time.time;
						if(Time.time-sp7AniStart > 0.4f) sp7AniStart = Time.time;
						if(Time.time-sp9AniStart > 0.3f) sp9AniStart = Time.time;		
					}					
					
					
					//Character State
					switch(cha1State) { 
						// Tongue cycle: Shoot raises the tongue 90 per frame until its y reaches
						// 20, then Pull lowers it 85 per frame until y is at or below -420, then
						// Idle. eatAnt can switch to Pull early.
						case chrState.Idle:
							cha1Sprite.spriteName = "Chameleon1_01";
							break;
						case chrState.Shoot:
							cha1Sprite.spriteName = "Chameleon1_02";
							moveObj(tongue1, new Vector3(tongue1.transform.position.x, tongue1.transform.position.y+90, tongue1.transform.position.z), new Vector3(0, 0, 0), new Vector3(0.8f, 0.8f, 1));
							if(tongue1.transform.position.y >= 20) cha1State = chrState.Pull;
							break;
						case chrState.Pull:
							cha1Sprite.spriteName = "Chameleon1_02";
							moveObj(tongue1, new Vector3(tongue1.transform.position.x, tongue1.transform.position.y-85, tongue1.transform.position.z), new Vector3(0, 0, 0), new Vector3(0.8f, 0.8f, 1));
							if(tongue1.transform.position.y <= -420) cha1State = chrState.Idle;
							break;
						// Chameleon 1's stun shows the stunned sprite up to 2 s, sinks 8 per frame
						// from 2 to 3 s, then rises 8 per frame from 3 to 4 s. It then snaps to
						// its home position and goes Idle, and the snap removes any drift left by
						// unequal frame counts.
						case chrState.Stun:
							if(Time.time-cha1StunStart <= 2) {
								cha1Sprite.spriteName = "Chameleon1_03";
							} else if((Time.time-cha1StunStart >= 2)&&(Time.time-cha1StunStart < 3)) {
								moveObj(mainCha1, new Vector3(mainCha1.transform.position.x, mainCha1.transform.position.y-8, mainCha1.transform.position.z), new Vector3(0, 0, 0), new Vector3(0.8f, 0.8f, 1));
								moveObj(tongue1, new Vector3(tongue1.transform.position.x, tongue1.transform.position.y-8, tongue1.transform.position.z), new Vector3(0, 0, 0), new Vector3(0.8f, 0.8f, 1));
							} else if((Time.time-cha1StunStart >= 3)&&(Time.time-cha1StunStart < 4)) {
								cha1Sprite.spriteName = "Chameleon1_01";
								moveObj(mainCha1, new Vector3(mainCha1.transform.position.x, mainCha1.transform.position.y+8, mainCha1.transform.position.z), new Vector3(0, 0, 0), new Vector3(0.8f, 0.8f, 1));
								moveObj(tongue1, new Vector3(tongue1.transform.position.x, tongue1.transform.position.y+8, tongue1.transform.position.z), new Vector3(0, 0, 0), new Vector3(0.8f, 0.8f, 1));
							} else {
								moveObj(mainCha1, new Vector3(-370.5725f, -207.3267f, 469), new Vector3(0, 0, 0), new Vector3(0.8f, 0.8f, 1));
								moveObj(tongue1, new Vector3(-300.659f, -420, 469), new Vector3(0, 0, 0), new Vector3(1, 1, 1));
								cha1State = chrState.Idle;
							}
							
							// The explosion shows three frames of 0.2 s each from explo1Counter
							// and is destroyed after 0.6 s; this runs only while the chameleon is
							// stunned.
							if (explo1 != null) childT = explo1.transform.GetChild(0).gameObject;
							if (explo1 != null) spriteT = childT.GetComponent("UISprite") as UISprite;
							
							if((Time.time-explo1Counter >= 0)&&(Time.time-explo1Counter <= 0.2f)) {
								spriteT.spriteName = "Explosion01";
							} else if((Time.time-explo1Counter >= 0.2f)&&(Time.time-explo1Counter <= 0.4f)) {	
								spriteT.spriteName = "Explosion02";
							} else if((Time.time-explo1Counter >= 0.4f)&&(Time.time-explo1Counter <= 0.6f)) {	
								spriteT.spriteName = "Explosion03";
							} else {
								if (explo1 != null) {
									Destroy(explo1);
								}
								explo1 = null;
							}
							break;
					}	
					
					switch(cha2State) { 
						case chrState.Idle:
							cha2Sprite.spriteName = "Chameleon2_01";
							break;
						case chrState.Shoot:
							cha2Sprite.spriteName = "Chameleon2_02";
							moveObj(tongue2, new Vector3(tongue2.transform.position.x, tongue2.transform.position.y+90, tongue2.transform.position.z), new Vector3(0, 0, 0), new Vector3(0.8f, 0.8f, 1));
							if(tongue2.transform.position.y >= 20) cha2State = chrState.Pull;
							break;
						case chrState.Pull:
							cha2Sprite.spriteName = "Chameleon2_02";
							moveObj(tongue2, new Vector3(tongue2.transform.position.x, tongue2.transform.position.y-85, tongue2.transform.position.z), new Vector3(0, 0, 0), new Vector3(0.8f, 0.8f, 1));
							if(tongue2.transform.position.y <= -420) cha2State = chrState.Idle;
							break;
						case chrState.Stun:
							// Same phases as chameleon 1, but sinking from 2 to 4 s and rising
							// from 4 to 6 s, so this stun lasts 6 s.
							if(Time.time-cha2StunStart <= 2) {
								cha2Sprite.spriteName = "Chameleon2_03";
							} else if((Time.time-cha2StunStart >= 2)&&(Time.time-cha2StunStart < 4)) {
								moveObj(mainCha2, new Vector3(mainCha2.transform.position.x, mainCha2.transform.position.y-8, mainCha2.transform.position.z), new Vector3(0, 0, 0), new Vector3(0.8f, 0.8f, 1));
								moveObj(tongue2, new Vector3(tongue2.transform.position.x, tongue2.transform.position.y-8, tongue2.transform.position.z), new Vector3(0, 0, 0), new Vector3(0.8f, 0.8f, 1));
							} else if((Time.time-cha2StunStart >= 4)&&(Time.time-cha2StunStart < 6)) {
								cha2Sprite.spriteName = "Chameleon2_01";
								moveObj(mainCha2, new Vector3(mainCha2.transform.position.x, mainCha2.transform.position.y+8, mainCha2.transform.position.z), new Vector3(0, 0, 0), new Vector3(0.8f, 0.8f, 1));
								moveObj(tongue2, new Vector3(tongue2.transform.position.x, tongue2.transform.position.y+8, tongue2.transform.position.z), new Vector3(0, 0, 0), new Vector3(0.8f, 0.8f, 1));
							} else {
								moveObj(mainCha2, new Vector3(52.72108f, -202.8357f, 469), new Vector3(0, 0, 0), new Vector3(0.8f, 0.8f, 1));
								moveObj(tongue2, new Vector3(-1.458008f, -420, 469), new Vector3(0, 0, 0), new Vector3(1, 1, 1));	
								cha2State = chrState.Idle;
							}
							
							if (explo2 != null) childT = explo2.transform.GetChild(0).gameObject;
							if (explo2 != null) spriteT = childT.GetComponent("UISprite") as UISprite;
							if((Time.time-explo2Counter >= 0)&&(Time.time-explo2Counter <= 0.2f)) {
								spriteT.spriteName = "Explosion01";
							} else if((Time.time-explo2Counter >= 0.2f)&&(Time.time-explo2Counter <= 0.4f)) {	
								spriteT.spriteName = "Explosion02";
							} else if((Time.time-explo2Counter >= 0.4f)&&(Time.time-explo2Counter <= 0.6f)) {	
								spriteT.spriteName = "Explosion03";
							} else {
								if (explo2 != null) {
									Destroy(explo2);
								}
								explo2 = null;
							}				
							break;
					}	
					
					switch(cha3State) { 
						case chrState.Idle:
							cha3Sprite.spriteName = "Chameleon3_01";
							break;
						case chrState.Shoot:
							cha3Sprite.spriteName = "Chameleon3_02";
							moveObj(tongue3, new Vector3(tongue3.transform.position.x, tongue3.transform.position.y+90, tongue3.transform.position.z), new Vector3(0, 0, 0), new Vector3(0.8f, 0.8f, 1));
							if(tongue3.transform.position.y >= 20) cha3State = chrState.Pull;
							break;
						case chrState.Pull:
							cha3Sprite.spriteName = "Chameleon3_02";
							moveObj(tongue3, new Vector3(tongue3.transform.position.x, tongue3.transform.position.y-85, tongue3.transform.position.z), new Vector3(0, 0, 0), new Vector3(0.8f, 0.8f, 1));
							if(tongue3.transform.position.y <= -420) cha3State = chrState.Idle;
							break;
						case chrState.Stun:
							if(Time.time-cha3StunStart <= 2) {
								cha3Sprite.spriteName = "Chameleon3_03";
							} else if((Time.time-cha3StunStart >= 2)&&(Time.time-cha3StunStart < 4)) {
								moveObj(mainCha3, new Vector3(mainCha3.transform.position.x, mainCha3.transform.position.y-8, mainCha3.transform.position.z), new Vector3(0, 0, 0), new Vector3(0.8f, 0.8f, 1));
								moveObj(tongue3, new Vector3(tongue3.transform.position.x, tongue3.transform.position.y-8, tongue3.transform.position.z), new Vector3(0, 0, 0), new Vector3(0.8f, 0.8f, 1));
							} else if((Time.time-cha3StunStart >= 4)&&(Time.time-cha3StunStart < 6)) {
								cha3Sprite.spriteName = "Chameleon3_01";
								moveObj(mainCha3, new Vector3(mainCha3.transform.position.x, mainCha3.transform.position.y+8, mainCha3.transform.position.z), new Vector3(0, 0, 0), new Vector3(0.8f, 0.8f, 1));
								moveObj(tongue3, new Vector3(tongue3.transform.position.x, tongue3.transform.position.y+8, tongue3.transform.position.z), new Vector3(0, 0, 0), new Vector3(0.8f, 0.8f, 1));
							} else {
								moveObj(mainCha3, new Vector3(382.2382f, -193.8519f, 469), new Vector3(0, 0, 0), new Vector3(0.8f, 0.8f, 1));
								moveObj(tongue3, new Vector3(346.3121f, -420, 469), new Vector3(0, 0, 0), new Vector3(1, 1, 1));	
								cha3State = chrState.Idle;
							}
							
							if (explo3 != null) childT = explo3.transform.GetChild(0).gameObject;
							if (explo3 != null) spriteT = childT.GetComponent("UISprite") as UISprite;
							
							if((Time.time-explo3Counter >= 0)&&(Time.time-explo3Counter <= 0.2f)) {
								spriteT.spriteName = "Explosion01";
							} else if((Time.time-explo3Counter >= 0.2f)&&(Time.time-explo3Counter <= 0.4f)) {	
								spriteT.spriteName = "Explosion02";
							} else if((Time.time-explo3Counter >= 0.4f)&&(Time.time-explo3Counter <= 0.6f)) {	
								spriteT.spriteName = "Explosion03";
							} else {
								if (explo3 != null) {
									Destroy(explo3);
								}
								explo3 = null;
							}					
							break;
					}	
					
					
					//Leaf1
					if(leaf1State == leafState.Wait) { //Wait
						//Water not reaches position
						moveObj(water1, new Vector3(water1.transform.position.x, water1.transform.position.y-2, water1.transform.position.z), new Vector3(0, 0, 0), new Vector3(0.8f, 0.8f, 1)); //moveObj(obj, move to, orient to, scale to)
						// The resting droplet slides down 2 per frame, so from a start of 390 it
						// needs about 60 frames to reach 270 and become droppable.
						if(water1.transform.position.y <= 270) leaf1State = leafState.Standby;
					} else if(leaf1State == leafState.Standby) { //Standby
						//Water Moving
						if(((Time.time-charAniStart) % 2 > 0)	&&	((Time.time-charAniStart) % 2 < 1)) {
							// Standby bobbing follows a 2 s cycle from charAniStart. In the first
							// second the droplet stretches 0.01 in y scale and sinks 0.75 per
							// frame, and in the second it shrinks and rises by the same amounts.
							float scaleSizeY = water1.transform.localScale.y+0.01f;
							Vector3 newSize = water1.transform.localScale;
							newSize.y = scaleSizeY;
							water1.transform.localScale = newSize;
							moveObj(water1, new Vector3(water1.transform.position.x, water1.transform.position.y-0.75f, water1.transform.position.z), new Vector3(0, 0, 0), new Vector3(0.8f, water1.transform.localScale.y, 1));
						} else if(((Time.time-charAniStart) % 2 > 1)	&&	((Time.time-charAniStart) % 2 < 2)) {
							float scaleSizeY = water1.transform.localScale.y-0.01f;
							Vector3 newSize = water1.transform.localScale;
							newSize.y = scaleSizeY;
							water1.transform.localScale = newSize;
							moveObj(water1, new Vector3(water1.transform.position.x, water1.transform.position.y+0.75f, water1.transform.position.z), new Vector3(0, 0, 0), new Vector3(0.8f, water1.transform.localScale.y, 1));
						}
					} else if(leaf1State == leafState.Drop) {
						//Water Going Down
						moveObj(water1, new Vector3(water1.transform.position.x, water1.transform.position.y-20, water1.transform.position.z), new Vector3(0, 0, 0), new Vector3(0.8f, 0.8f, 1)); //moveObj(obj, move to, orient to, scale to)
						// A droplet that falls past y -350 without soaking an ant is replaced by a
						// fresh resting one at y 390.
						if(water1.transform.position.y <= -350) {
							Destroy(water1);
							leaf1State = leafState.Wait;
							water1 = (GameObject) Object.Instantiate(waterLeaf, panelStage.transform.position, panelStage.transform.rotation);		
							water1.transform.parent = panelStage.transform;
							moveObj(water1, new Vector3(-253.2125f, 390, 234.4023f), new Vector3(0, 0, 0), new Vector3(1, 1, 1)); //moveObj(obj, move to, orient to, scale to)
						}
					}
					
					//Leaf2
					if(leaf2State == leafState.Wait) { //Wait
						//Water not reaches position
						moveObj(water2, new Vector3(water2.transform.position.x, water2.transform.position.y-2, water2.transform.position.z), new Vector3(0, 0, 0), new Vector3(0.8f, 0.8f, 1)); //moveObj(obj, move to, orient to, scale to)
						if(water2.transform.position.y <= 270) leaf2State = leafState.Standby;
					} else if(leaf2State == leafState.Standby) { //Standby
						//Water Moving
						if(((Time.time-charAniStart) % 2 > 0)	&&	((Time.time-charAniStart) % 2 < 1)) {
							float scaleSizeY = water2.transform.localScale.y+0.01f;
							Vector3 newSize = water2.transform.localScale;
							newSize.y = scaleSizeY;
							water2.transform.localScale = newSize;
							moveObj(water2, new Vector3(water2.transform.position.x, water2.transform.position.y-0.75f, water2.transform.position.z), new Vector3(0, 0, 0), new Vector3(0.8f, water2.transform.localScale.y, 1));
						} else if(((Time.time-charAniStart) % 2 > 1)	&&	((Time.time-charAniStart) % 2 < 2)) {
							float scaleSizeY = water2.transform.localScale.y-0.01f;
							Vector3 newSize = water2.transform.localScale;
							newSize.y = scaleSizeY;
							water2.transform.localScale = newSize;
							moveObj(water2, new Vector3(water2.transform.position.x, water2.transform.position.y+0.75f, water2.transform.position.z), new Vector3(0, 0, 0), new Vector3(0.8f, water2.transform.localScale.y, 1));
						}
					} else if(leaf2State == leafState.Drop) {
						//Water Going Down
						moveObj(water2, new Vector3(water2.transform.position.x, water2.transform.position.y-20, water2.transform.position.z), new Vector3(0, 0, 0), new Vector3(0.8f, 0.8f, 1)); //moveObj(obj, move to, orient to, scale to)
						if(water2.transform.position.y <= -350) {
							Destroy(water2);
							leaf2State = leafState.Wait;
							water2 = (GameObject) Object.Instantiate(waterLeaf, panelStage.transform.position, panelStage.transform.rotation);		
							water2.transform.parent = panelStage.transform;
							moveObj(water2, new Vector3(242.2125f, 390, 234.4023f), new Vector3(0, 0, 0), new Vector3(1, 1, 1)); //moveObj(obj, move to, orient to, scale to)
						}
					}
					
					//Leafbed
					if(life < 3) {
						// Lives are shown by the leaves. Below 3 lives leaf3 slides down 10 per
						// frame to local y 200 and is hidden there, below 2 leaf2 does the same,
						// and below 1 leaf1.
						if(leaf3.transform.localPosition.y <= 200) {} else {
							moveObj2D(leaf3, new Vector3(leaf3.transform.localPosition.x, leaf3.transform.localPosition.y-10, leaf3.transform.localPosition.z));
						}
					}
					if(life < 2) {
						if(leaf2.transform.localPosition.y <= 200) {} else {
							moveObj2D(leaf2, new Vector3(leaf2.transform.localPosition.x, leaf2.transform.localPosition.y-10, leaf2.transform.localPosition.z));
						}
					}
					if(life < 1) {
						if(leaf1.transform.localPosition.y <= 200) {} else {
							moveObj2D(leaf1, new Vector3(leaf1.transform.localPosition.x, leaf1.transform.localPosition.y-10, leaf1.transform.localPosition.z));
						}
					}
					
					if(life < 3) {
						if(leaf3.transform.localPosition.y <= 200) {
							leaf3.SetActiveRecursively(false);
						}
					}
					if(life < 2) {
						if(leaf2.transform.localPosition.y <= 200) {
							leaf2.SetActiveRecursively(false);
						}
					}
					if(life < 1) {
						if(leaf1.transform.localPosition.y <= 200) {
							leaf1.SetActiveRecursively(false);
						}
					}
					
					//Text Variable
					scoreLabel.GetComponent<UILabel>().text = string.Empty + score;
					break;
				case gState.GameEnd:
					// Game-over animation timed from gameEndStart. Chameleons 1, 2 and 3 start
					// sinking 35 per frame at 1, 1.5 and 2 s, and all stop at 3 s.
					if((Time.time-gameEndStart >= 1)&&(Time.time-gameEndStart < 3)) {
						moveObj(mainCha1, new Vector3(mainCha1.transform.position.x, mainCha1.transform.position.y-35, mainCha1.transform.position.z), new Vector3(0, 0, 0), new Vector3(0.8f, 0.8f, 1));
					}
					if((Time.time-gameEndStart >= 1.5f)&&(Time.time-gameEndStart < 3)) {
						moveObj(mainCha2, new Vector3(mainCha2.transform.position.x, mainCha2.transform.position.y-35, mainCha2.transform.position.z), new Vector3(0, 0, 0), new Vector3(0.8f, 0.8f, 1));
					}
					if((Time.time-gameEndStart >= 2)&&(Time.time-gameEndStart < 3)) {
						moveObj(mainCha3, new Vector3(mainCha3.transform.position.x, mainCha3.transform.position.y-35, mainCha3.transform.position.z), new Vector3(0, 0, 0), new Vector3(0.8f, 0.8f, 1));
					}
					if((Time.time-gameEndStart >= 2.5f)&&(Time.time-gameEndStart < 3)) {
						// Between 2.5 and 3 s the end panel is shown once through setState; the
						// inactive-panel check keeps later frames in the window from repeating it.
						if (panelGameEnd.active == false) {
							gameState = gState.GameEnd;
							setState(gameState);					
						}
					}
					switch(cha1State) {
						case chrState.Shock:
							cha1Sprite.spriteName = "Chameleon1_03";
							// Shock moves each chameleon 1 unit right in the first half of every
							// second from charAniStart and 1 unit left in the second half. It
							// stops when setState(GameEnd) sets them Idle.
							if(((Time.time-charAniStart) % 1 > 0)	&&	((Time.time-charAniStart) % 1 < 0.5f)) {
								moveObj(mainCha1, new Vector3(mainCha1.transform.position.x+1, mainCha1.transform.position.y, mainCha1.transform.position.z), new Vector3(0, 0, 0), new Vector3(0.8f, 0.8f, 1));
							} else if(((Time.time-charAniStart) % 1 > 0.5f)	&&	((Time.time-charAniStart) % 1 < 1)) {
								moveObj(mainCha1, new Vector3(mainCha1.transform.position.x-1, mainCha1.transform.position.y, mainCha1.transform.position.z), new Vector3(0, 0, 0), new Vector3(0.8f, 0.8f, 1));
							}
							break;
					}
					switch(cha2State) {
						case chrState.Shock:
							cha2Sprite.spriteName = "Chameleon2_03";
							if(((Time.time-charAniStart) % 1 > 0)	&&	((Time.time-charAniStart) % 1 < 0.5f)) {
								moveObj(mainCha2, new Vector3(mainCha2.transform.position.x+1, mainCha2.transform.position.y, mainCha2.transform.position.z), new Vector3(0, 0, 0), new Vector3(0.8f, 0.8f, 1));
							} else if(((Time.time-charAniStart) % 1 > 0.5f)	&&	((Time.time-charAniStart) % 1 < 1)) {
								moveObj(mainCha2, new Vector3(mainCha2.transform.position.x-1, mainCha2.transform.position.y, mainCha2.transform.position.z), new Vector3(0, 0, 0), new Vector3(0.8f, 0.8f, 1));
							}
							break;
					}
					switch(cha3State) {
						case chrState.Shock:
							cha3Sprite.spriteName = "Chameleon3_03";
							if(((Time.time-charAniStart) % 1 > 0)	&&	((Time.time-charAniStart) % 1 < 0.5f)) {
								moveObj(mainCha3, new Vector3(mainCha3.transform.position.x+1, mainCha3.transform.position.y, mainCha3.transform.position.z), new Vector3(0, 0, 0), new Vector3(0.8f, 0.8f, 1));
							} else if(((Time.time-charAniStart) % 1 > 0.5f)	&&	((Time.time-charAniStart) % 1 < 1)) {
								moveObj(mainCha3, new Vector3(mainCha3.transform.position.x-1, mainCha3.transform.position.y, mainCha3.transform.position.z), new Vector3(0, 0, 0), new Vector3(0.8f, 0.8f, 1));
							}
							break;
					}
					
					// Same leaf slide as in GamePlay, but 5 per frame down to 240. This moves the
					// leaf for the final life, because the GamePlay branch no longer runs once the
					// game has ended.
					if(life < 3) {
						if(leaf3.transform.localPosition.y <= 240) {} else {
							moveObj2D(leaf3, new Vector3(leaf3.transform.localPosition.x, leaf3.transform.localPosition.y-5, leaf3.transform.localPosition.z));
						}
					}
					if(life < 2) {
						if(leaf2.transform.localPosition.y <= 240) {} else {
							moveObj2D(leaf2, new Vector3(leaf2.transform.localPosition.x, leaf2.transform.localPosition.y-5, leaf2.transform.localPosition.z));
						}
					}
					if(life < 1) {
						if(leaf1.transform.localPosition.y <= 240) {} else {
							moveObj2D(leaf1, new Vector3(leaf1.transform.localPosition.x, leaf1.transform.localPosition.y-5, leaf1.transform.localPosition.z));
						}
					}
					
					if(life < 3) {
						if(leaf3.transform.localPosition.y <= 240) {
							leaf3.SetActiveRecursively(false);
						}
					}
					if(life < 2) {
						if(leaf2.transform.localPosition.y <= 240) {
							leaf2.SetActiveRecursively(false);
						}
					}
					if(life < 1) {
						if(leaf1.transform.localPosition.y <= 240) {
							leaf1.SetActiveRecursively(false);
						}
					}
					break;
			}
		}
	}
	
	/// <summary>
	/// Sets local position, rotation from Euler angles and local scale in one call. Every call
	/// overwrites the scale, which is why callers pass it each time.
	/// </summary>
	public virtual void moveObj(GameObject obj, Vector3 To, Vector3 ToOrient, Vector3 ToScale) {		
		obj.transform.localPosition = To;
		Vector3 orient = ToOrient;
		Quaternion rotY = obj.transform.localRotation;
		rotY.eulerAngles = orient;
		obj.transform.localRotation = rotY;
		obj.transform.localScale = ToScale;
	}
	
	/// <summary>
	/// Changes only the local position and keeps rotation and scale; it is used for the life
	/// leaves.
	/// </summary>
	public virtual void moveObj2D(GameObject obj, Vector3 To) {
		obj.transform.localPosition = To;
	}
	
	/// <summary>
	/// Appends one character of dialogue 1, 2 or 3 per call, using dialogueCounter as the index,
	/// and clears dialogueOn when the text runs out. Only dialogue 1 is written to a label.
	/// dialogueNo must be 1 to 3, because otherwise dialogue stays null when its Length is read.
	/// </summary>
	public virtual void typeDialogue(int dialogueNo) {
		char[] dialogue = null;
		if (dialogueNo == 1) dialogue = gameData.dialogue[0].ToCharArray();
		else if (dialogueNo == 2) dialogue = gameData.dialogue[1].ToCharArray();
		else if (dialogueNo == 3) dialogue = gameData.dialogue[2].ToCharArray();
		if(dialogue.Length > dialogueCounter) {
			if (dialogueNo == 1) dialogueMessage1.GetComponent<UILabel>().text = dialogueMessage1.GetComponent<UILabel>().text+dialogue[dialogueCounter];
			dialogueCounter++;
		} else {
			dialogueOn = false;
		}
	}
	
	/// <summary>
	/// Opens a fixed web page through Application.OpenURL.
	/// </summary>
	public virtual void openURL() {
		Application.OpenURL("http://www.game-studio.example/");
	}
	
	public virtual void freeGame() {

	}
	
	public virtual void Main() {}
}
