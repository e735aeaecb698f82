/*
 * Shows a versus screen that Update rebuilds every frame from the string gameType and the data
 * object that type reads: game, history, player or challengeGamePlayer. Awake caches PLManager and
 * the tagged scene objects, and OnEnable resets bid to plManager.gemMinimum. Update then toggles
 * buttons and panels, picks the opponent id and friend flag, fills the left and right label
 * strings, and for some types overwrites bid from the match data. OnGUI draws those strings with
 * IMGUI over the sprites, and for the two group-challenge types it reads history directly. bid is
 * public and is also lowered by VSMinusGem, but that change lasts only in types whose branch never
 * assigns bid.
 */
using UnityEngine;

public class VSScreen : MonoBehaviour
{
    // Objects
    private GameObject vsStartButtonGO;
    /// <summary>
    /// Scene objects cached once in Awake by tag. Update only shows, hides, moves or re-sprites
    /// them, so each must exist with its tag when Awake runs.
    /// </summary>
    private GameObject vsDeclineButtonGO;
    private GameObject vsAddGemButtonGO;
    private GameObject vsMinusGemButtonGO;
    private GameObject vsBackButtonGO;
    private GameObject vsCloseButtonGO;
    private GameObject vsHostStatusGO;
    private GameObject vsGuestStatusGO;
    private GameObject vsAddDeleteFriendGO;
    private GameObject vsGuestAvatarGO;
    private GameObject vsGuestAvatarPlaceholderGO;
    private GameObject vsGuestGemGO;
    private GameObject vsScoreGO;
    private GameObject vsVersusGO;
    private GameObject vsPositionGO;
    private GameObject vsChallengeStatusGO;
    private GameObject vsBannerGO;
    
    /// <summary>
    /// Sprites swapped onto the status, friend and banner renderers. Nothing in this class assigns
    /// them, so they must be set from outside, such as in the Unity inspector.
    /// </summary>
    public Sprite winSprite;
    public Sprite loseSprite;
    public Sprite drawSprite;
    public Sprite pendingSprite;
    public Sprite completedSprite;
    public Sprite addFriendSprite;
    public Sprite deleteFriendSprite;
    public Sprite versusBannerSprite;
    public Sprite resultsBannerSprite;
    public Sprite groupChallengeResultsBannerSprite;
    
    /// <summary>
    /// Chosen on each Update by membership, and drawn by OnGUI only on the group-challenge screens.
    /// </summary>
    private Texture2D gemTexture;
    
    private PLManager plManager;

    /// <summary>
    /// Update reads one of these according to gameType: game for Tournament, Incoming and WinLose;
    /// history for HistoryPVP, HistoryGroupChallenge and WinLoseChallenge; player for Leaderboard,
    /// Friends and SearchFriends; challengeGamePlayer for GroupChallengePlayer. The matching field
    /// must be set before the screen updates, because its branch dereferences it every frame.
    /// </summary>
    public PLGameDataObject.PLGameData game;
    public PLHistoryDataObject.PLHistoryData history;
    public PLPlayerDataObject.PLPlayerData player;
    public PLChallengeGameDataObject.PLChallengeGameData challengeGame;
    public PLChallengeGameDataObject.PLChallengeGameData.Player challengeGamePlayer;
    
    /// <summary>
    /// Compared by exact, case-sensitive string equality. A value that matches no branch leaves
    /// every label, button and bid as the previous frame set them.
    /// </summary>
    public string gameType;
    
    /// <summary>
    /// Text built by Update and drawn by OnGUI. Update puts the current user on the left, swapping
    /// host and guest wherever the match data lists the user as guest.
    /// </summary>
    private string leftScore = string.Empty;
    private string leftName = string.Empty;
    private string leftLevel = string.Empty;
    private string leftGemCount = string.Empty;
    
    private string rightScore = string.Empty;
    private string rightName = string.Empty;
    private string rightLevel = string.Empty;
    private string rightGemCount = string.Empty;
    
    /// <summary>
    /// Refreshed from PLPlayerDataHelper.CurrentUser at the start of every Update, so each frame
    /// uses the latest user that call returns.
    /// </summary>
    private PLPlayerDataObject.PLPlayerData currentUser;
    
    /// <summary>
    /// Opponent chosen by the active Update branch. The id feeds plManager.IsFriendInFriendList,
    /// and the flag picks the add or delete friend sprite in OnGUI; WinLoseChallenge sets the id to
    /// 0.
    /// </summary>
    public long currentOpponentID;
    public bool currentOpponentIsFriend;

    // VS Screen Data
    public int bid;

    // Skin
    public GUISkin defaultGUISkin;

    
    
    /// <summary>
    /// Runs before OnEnable and Update, so plManager and the cached objects exist before OnEnable
    /// reads gemMinimum. FindGameObjectWithTag returns only active objects, so each tagged object
    /// must be active at this point even though Update may hide it later.
    /// </summary>
    void Awake ()
    {
        plManager = GameObject.FindGameObjectWithTag("PLManager").GetComponent<PLManager>();
        
        vsStartButtonGO = GameObject.FindGameObjectWithTag("VSStartButton");
        vsDeclineButtonGO = GameObject.FindGameObjectWithTag("VSDeclineButton");
        vsAddGemButtonGO = GameObject.FindGameObjectWithTag("VSAddGemButton");
        vsMinusGemButtonGO = GameObject.FindGameObjectWithTag("VSMinusGemButton");
        
        vsHostStatusGO = GameObject.FindGameObjectWithTag("VSHostStatus");
        vsGuestStatusGO = GameObject.FindGameObjectWithTag("VSGuestStatus");
        vsAddDeleteFriendGO = GameObject.FindGameObjectWithTag("VSAddDeleteFriend");
        
        vsBackButtonGO = GameObject.FindGameObjectWithTag("VSBackButton");
        vsCloseButtonGO = GameObject.FindGameObjectWithTag("VSCloseButton");
        
        vsGuestAvatarGO = GameObject.FindGameObjectWithTag("VSGuestAvatar");
        vsGuestAvatarPlaceholderGO = GameObject.FindGameObjectWithTag("VSGuestAvatarPlaceholder");
        vsGuestGemGO = GameObject.FindGameObjectWithTag("VSGuestGem");
        vsScoreGO = GameObject.FindGameObjectWithTag("VSScore");
        vsVersusGO = GameObject.FindGameObjectWithTag("VSVersus");
        vsPositionGO = GameObject.FindGameObjectWithTag("VSPosition");
        vsChallengeStatusGO = GameObject.FindGameObjectWithTag("VSChallengeStatus");
        vsBannerGO = GameObject.FindGameObjectWithTag("VSBanner");
    }
    
    void OnEnable()
    {
        // Each time the screen is enabled the bid starts at the minimum, which the minus button
        // also never goes below. Branches that load a bid from match data replace it on the next
        // Update.
        bid = plManager.gemMinimum;
    }
    
    /// <summary>
    /// Replaces the sprite on every object with this tag with a new one cut from the non-member or
    /// member gem texture, keeping the current sprite's rect and so its size, unless the sprite is
    /// already cut from that texture. Each object needs a SpriteRenderer that already holds a
    /// sprite, because the rect is read from it.
    /// </summary>
    public void setGemSpritesForTag(string tag)
    {
        GameObject[] gemArray = GameObject.FindGameObjectsWithTag(tag);
        for(int i = 0; i < gemArray.Length; i++)
        {
            SpriteRenderer spriteRenderer = gemArray[i].GetComponent<SpriteRenderer>();
            Rect rect = spriteRenderer.sprite.rect;

            // Only the exact stored string "true" counts as a member; any other value, including
            // an unset key, selects the non-member texture.
            bool isMember = (PlayerPrefs.GetString("_isMember") == "true");
            if(spriteRenderer.sprite.texture == (isMember ? plManager.gemGrade1Texture : plManager.gemNonMemberTexture)) continue;
            if(!isMember)
            {
                // Sprite.Create takes the pivot as a fraction of the rect, so (0.5, 0.5) is the
                // centre whatever the rect's size.
                spriteRenderer.sprite = Sprite.Create(plManager.gemNonMemberTexture, rect, new Vector2(0.5f, 0.5f));
            }
            else
            {
                // Member
                spriteRenderer.sprite = Sprite.Create(plManager.gemGrade1Texture, rect, new Vector2(0.5f, 0.5f));
            }
        }
    }
    
    /// <summary>
    /// Called from OnGUI on every GUI event with currentOpponentIsFriend, so the button shows
    /// delete for a friend and add otherwise.
    /// </summary>
    public void setAddDeleteFriendSprite(bool isFriend)
    {
        SpriteRenderer spriteRenderer = vsAddDeleteFriendGO.GetComponent<SpriteRenderer>();
        
        if(isFriend)
        {
            spriteRenderer.sprite = deleteFriendSprite;
        }
        else
        {
            spriteRenderer.sprite = addFriendSprite;
        }
    }

	// Update is called once per frame
	void Update ()
    {
        // Get current logged in user
        currentUser = PLPlayerDataObject.PLPlayerDataHelper.CurrentUser();

        // Each branch sets the whole state for one gameType: active buttons and panels, the banner
        // sprite, the opponent id and friend flag, the label strings and, for result or incoming
        // views, bid. Branches that show results from game or history swap host and guest so the
        // current user ends up on the left.
        if(gameType == "Tournament")
        {
            // Buttons
            vsStartButtonGO.transform.position = new Vector3(6f, -2.9f, 0);
            // The start button sits at x 6 alongside the gem buttons. Incoming moves it to x 0 and
            // shows decline instead of the gem buttons.
            vsStartButtonGO.SetActive(true);
            vsDeclineButtonGO.SetActive(false);
            vsAddGemButtonGO.SetActive(true);
            vsMinusGemButtonGO.SetActive(true);
            vsBackButtonGO.SetActive(true);
            vsCloseButtonGO.SetActive(false);
            // VS Screen
            vsScoreGO.SetActive(false);
            vsPositionGO.SetActive(false);
            vsChallengeStatusGO.SetActive(false);
            vsVersusGO.SetActive(true);
            vsGuestAvatarGO.SetActive(true);
            vsGuestAvatarPlaceholderGO.SetActive(true);
            vsGuestGemGO.SetActive(true);
            vsAddDeleteFriendGO.SetActive(true);
            vsBannerGO.GetComponent<SpriteRenderer>().sprite = this.versusBannerSprite;
            
            // The opponent here is game.guest and the user comes from currentUser; Incoming takes
            // the opponent from game.host instead.
            currentOpponentID = game.guest.id;
            currentOpponentIsFriend = game.guest.isFriend;
            
            // Left Player (me)
            vsHostStatusGO.GetComponent<SpriteRenderer>().sprite = null;
            // Both scores show PENDING! and both status sprites are cleared to null, so no win or
            // lose mark remains from an earlier view.
            leftScore = "PENDING!";
            leftName = currentUser.name;
            leftLevel = "LVL " + currentUser.level.ToString() + ", " + currentUser.ranking;
            leftGemCount = currentUser.gemCount.ToString();
            
            // Right Player (them)
            vsGuestStatusGO.GetComponent<SpriteRenderer>().sprite = null;
            rightScore = "PENDING!";
            rightName = game.guest.name;
            rightLevel = "LVL " + game.guest.level.ToString() + ", " + game.guest.ranking;
            rightGemCount = game.guest.gemCount.ToString();

        }
        else if(gameType == "Incoming")
        {
            // Buttons
            vsStartButtonGO.transform.position = new Vector3(0f, -2.9f, 0);
            // Gem buttons are hidden because bid is reloaded from game.game.gems every frame, so
            // the player can start or decline at that stake but not change it.
            vsStartButtonGO.SetActive(true);
            vsDeclineButtonGO.SetActive(true);
            vsAddGemButtonGO.SetActive(false);
            vsMinusGemButtonGO.SetActive(false);
            vsBackButtonGO.SetActive(true);
            vsCloseButtonGO.SetActive(false);
            // VS Screen
            vsScoreGO.SetActive(false);
            vsPositionGO.SetActive(false);
            vsChallengeStatusGO.SetActive(false);
            vsVersusGO.SetActive(true);
            vsGuestAvatarGO.SetActive(true);
            vsGuestAvatarPlaceholderGO.SetActive(true);
            vsGuestGemGO.SetActive(true);
            vsAddDeleteFriendGO.SetActive(true);
            vsBannerGO.GetComponent<SpriteRenderer>().sprite = this.versusBannerSprite;
            
            currentOpponentID = game.host.id;
            currentOpponentIsFriend = game.host.isFriend;
            
            // Left Player (me)
            vsHostStatusGO.GetComponent<SpriteRenderer>().sprite = null;
            leftScore = "PENDING!";
            leftName = currentUser.name;
            leftLevel = "LVL " + currentUser.level.ToString() + ", " + currentUser.ranking;
            leftGemCount = currentUser.gemCount.ToString();
            
            // Right Player (them)
            vsGuestStatusGO.GetComponent<SpriteRenderer>().sprite = null;
            // Mathf.RoundToInt rounds halves to even, so a score of 1234.6 shows as "1235 PTS" and
            // 12.5 shows as "12 PTS".
            rightScore = Mathf.RoundToInt((float)game.host.score).ToString() + " PTS";
            rightName = game.host.name;
            rightLevel = "LVL " + game.host.level.ToString() + ", " + game.host.ranking;
            rightGemCount = game.host.gemCount.ToString();
            
            bid = game.game.gems;
        }
        else if(this.gameType == "HistoryPVP" || this.gameType == "HistoryGroupChallenge")
        {
            // Buttons
            vsStartButtonGO.SetActive(false);
            // Both history views are read-only: start, decline and gem buttons are hidden, and
            // only back remains.
            vsDeclineButtonGO.SetActive(false);
            vsAddGemButtonGO.SetActive(false);
            vsMinusGemButtonGO.SetActive(false);
            vsBackButtonGO.SetActive(true);
            vsCloseButtonGO.SetActive(false);
            // VS Screen
            vsScoreGO.SetActive(false);
            vsPositionGO.SetActive(false);
            vsChallengeStatusGO.SetActive(false);

            if(this.gameType == "HistoryPVP")
            {
                vsVersusGO.SetActive(true);
                vsHostStatusGO.SetActive(true);
                vsGuestStatusGO.SetActive(true);
                vsGuestAvatarGO.SetActive(true);
                vsGuestAvatarPlaceholderGO.SetActive(true);
                vsGuestGemGO.SetActive(true);
                vsAddDeleteFriendGO.SetActive(true);
                
                // A fresh object is filled only when the user is the guest; host and guest are
                // then swapped so the user's entry is drawn on the left. If the user is the host,
                // history is used as it is.
                PLHistoryDataObject.PLHistoryData localHistory = new PLHistoryDataObject.PLHistoryData();
                
                vsBannerGO.GetComponent<SpriteRenderer>().sprite = this.resultsBannerSprite;
                
                if(history.host.id == currentUser.id)
                {
                    localHistory = this.history;
                }
                else if(history.guest.id == currentUser.id)
                {
                    localHistory.game = history.game;
                    localHistory.host = history.guest;
                    localHistory.guest = history.host;
                }
                
                currentOpponentID = localHistory.guest.id;
                currentOpponentIsFriend = localHistory.guest.isFriend;
                
                // Only WIN, LOSE and DRAW pick a sprite; any other status, such as PENDING, leaves
                // whatever sprite the renderer already had.
                if(localHistory.host.status == "WIN")
                {
                    vsHostStatusGO.GetComponent<SpriteRenderer>().sprite = winSprite;
                }
                else if(localHistory.host.status == "LOSE")
                {
                    vsHostStatusGO.GetComponent<SpriteRenderer>().sprite = loseSprite;
                }
                else if(localHistory.host.status == "DRAW")
                {
                    vsHostStatusGO.GetComponent<SpriteRenderer>().sprite = drawSprite;
                }
                
                // A PENDING status shows PENDING! instead of the rounded score.
                if(localHistory.host.status == "PENDING")
                {
                    leftScore = "PENDING!";
                }
                else
                {
                    leftScore = Mathf.RoundToInt((float)localHistory.host.score).ToString() + " PTS";
                }

                leftName = localHistory.host.name;
                leftLevel = "LVL " + localHistory.host.level.ToString() + ", " + localHistory.host.ranking;
                // The gem slot here shows the win field, not gemCount as in the pre-match views.
                leftGemCount = localHistory.host.win.ToString();
                
                if(localHistory.guest.status == "WIN")
                {
                    vsGuestStatusGO.GetComponent<SpriteRenderer>().sprite = winSprite;
                }
                else if(localHistory.guest.status == "LOSE")
                {
                    vsGuestStatusGO.GetComponent<SpriteRenderer>().sprite = loseSprite;
                }
                else if(localHistory.guest.status == "DRAW")
                {
                    vsGuestStatusGO.GetComponent<SpriteRenderer>().sprite = drawSprite;
                }
                
                if(localHistory.guest.status == "PENDING")
                {
                    rightScore = "PENDING!";
                }
                else
                {
                    rightScore = Mathf.RoundToInt((float)localHistory.guest.score).ToString() + " PTS";
                }
                
                rightName = localHistory.guest.name;
                rightLevel = "LVL " + localHistory.guest.level.ToString() + ", " + localHistory.guest.ranking;
                rightGemCount = localHistory.guest.win.ToString();
                
                // Loading bid from the stored game each frame overrides anything the minus button
                // or OnEnable set.
                bid = localHistory.game.gems;
            }
            else if(this.gameType == "HistoryGroupChallenge")
            {
                // Group-challenge history draws the user's own entry on both sides: currentUser
                // for name and level, and history.me for score, name, level and win count. The
                // opponent's avatar, gem and friend controls are hidden, and the position and
                // challenge-status panels are shown.
                vsBannerGO.GetComponent<SpriteRenderer>().sprite = this.groupChallengeResultsBannerSprite;

                // Left Player (me)
                leftName = currentUser.name;
                leftLevel = "LVL " + currentUser.level.ToString() + ", " + currentUser.ranking;
                leftGemCount = history.me.win.ToString();
                
                // Right Player (them)
                rightScore = Mathf.RoundToInt((float)history.me.score).ToString() + " PTS";
                rightName = history.me.name;
                rightLevel = "LVL " + history.me.level.ToString() + ", " + history.me.ranking;
                rightGemCount = history.me.win.ToString();
                
                vsGuestAvatarGO.SetActive(false);
                vsGuestAvatarPlaceholderGO.SetActive(false);
                vsGuestGemGO.SetActive(false);
                
                vsPositionGO.SetActive(true);
                vsVersusGO.SetActive(false);
                vsScoreGO.SetActive(true);
                vsAddDeleteFriendGO.SetActive(false);
                vsChallengeStatusGO.SetActive(true);
                
                // PENDING shows the pending sprite. COMPLETED shows win only for position 1 and
                // lose for any other position, such as 2 or 3; other statuses leave the sprite
                // unchanged.
                if(history.game.status == "PENDING")
                {
                    vsChallengeStatusGO.GetComponent<SpriteRenderer>().sprite = pendingSprite;
                }
                else if(history.game.status == "COMPLETED")
                {
                    if(history.me.pos == 1)
                    {
                        vsChallengeStatusGO.GetComponent<SpriteRenderer>().sprite = winSprite;
                    }
                    else
                    {
                        vsChallengeStatusGO.GetComponent<SpriteRenderer>().sprite = loseSprite;
                    }
                }
                
                bid = this.history.game.gems;
            }
        }
        else if(gameType == "Leaderboard" || gameType == "Friends" || gameType == "SearchFriends")
        {
            // Buttons
            vsStartButtonGO.transform.position = new Vector3(6f, -2.9f, 0);
            // Same layout as Tournament, but the opponent comes from the player field.
            vsStartButtonGO.SetActive(true);
            vsDeclineButtonGO.SetActive(false);
            vsAddGemButtonGO.SetActive(true);
            vsMinusGemButtonGO.SetActive(true);
            vsBackButtonGO.SetActive(true);
            vsCloseButtonGO.SetActive(false);
            // VS Screen
            vsScoreGO.SetActive(false);
            vsPositionGO.SetActive(false);
            vsChallengeStatusGO.SetActive(false);
            vsVersusGO.SetActive(true);
            vsGuestAvatarGO.SetActive(true);
            vsGuestAvatarPlaceholderGO.SetActive(true);
            vsGuestGemGO.SetActive(true);
            vsAddDeleteFriendGO.SetActive(true);
            vsBannerGO.GetComponent<SpriteRenderer>().sprite = this.versusBannerSprite;
            
            currentOpponentID = player.id;
            currentOpponentIsFriend = player.isFriend;

            // Left Player (me)
            vsHostStatusGO.GetComponent<SpriteRenderer>().sprite = null;
            leftScore = "PENDING!";
            leftName = currentUser.name;
            leftLevel = "LVL " + currentUser.level.ToString() + ", " + currentUser.ranking;
            leftGemCount = currentUser.gemCount.ToString();
            
            // Right Player (them)
            vsGuestStatusGO.GetComponent<SpriteRenderer>().sprite = null;
            rightScore = "PENDING!";
            rightName = player.name;
            rightLevel = "LVL " + player.level.ToString() + ", " + player.ranking;
            rightGemCount = player.gemCount.ToString();
        }
        else if(gameType == "GroupChallengePlayer")
        {
            // Buttons
            vsStartButtonGO.transform.position = new Vector3(6f, -2.9f, 0);
            // Same layout again, with the opponent taken from challengeGamePlayer.
            vsStartButtonGO.SetActive(true);
            vsDeclineButtonGO.SetActive(false);
            vsAddGemButtonGO.SetActive(true);
            vsMinusGemButtonGO.SetActive(true);
            vsBackButtonGO.SetActive(true);
            vsCloseButtonGO.SetActive(false);
            // VS Screen
            vsScoreGO.SetActive(false);
            vsPositionGO.SetActive(false);
            vsChallengeStatusGO.SetActive(false);
            vsVersusGO.SetActive(true);
            vsGuestAvatarGO.SetActive(true);
            vsGuestAvatarPlaceholderGO.SetActive(true);
            vsGuestGemGO.SetActive(true);
            vsAddDeleteFriendGO.SetActive(true);
            vsBannerGO.GetComponent<SpriteRenderer>().sprite = this.versusBannerSprite;
            
            currentOpponentID = challengeGamePlayer.id;
            currentOpponentIsFriend = challengeGamePlayer.isFriend;
            
            // Left Player (me)
            vsHostStatusGO.GetComponent<SpriteRenderer>().sprite = null;
            leftScore = "PENDING!";
            leftName = currentUser.name;
            leftLevel = "LVL " + currentUser.level.ToString() + ", " + currentUser.ranking;
            leftGemCount = currentUser.gemCount.ToString();
            
            // Right Player (them)
            vsGuestStatusGO.GetComponent<SpriteRenderer>().sprite = null;
            rightScore = "PENDING!";
            rightName = challengeGamePlayer.name;
            rightLevel = "LVL " + challengeGamePlayer.level.ToString() + ", " + challengeGamePlayer.ranking;
            rightGemCount = challengeGamePlayer.gemCount.ToString();
        }
        else if(gameType == "WinLose")
        {
            // Buttons
            vsStartButtonGO.SetActive(false);
            vsDeclineButtonGO.SetActive(false);
            vsAddGemButtonGO.SetActive(false);
            vsMinusGemButtonGO.SetActive(false);
            vsBackButtonGO.SetActive(false);
            vsCloseButtonGO.SetActive(true);
            // A result screen offers only close, and it also hides plManager.menuGO and
            // openMenuButtonGO on every frame this type is active.
            plManager.menuGO.SetActive(false);
            plManager.openMenuButtonGO.SetActive(false);
            // VS Screen
            vsScoreGO.SetActive(false);
            vsPositionGO.SetActive(false);
            vsChallengeStatusGO.SetActive(false);
            vsVersusGO.SetActive(true);
            vsHostStatusGO.SetActive(true);
            vsGuestStatusGO.SetActive(true);
            vsGuestAvatarGO.SetActive(true);
            vsGuestAvatarPlaceholderGO.SetActive(true);
            vsGuestGemGO.SetActive(true);
            vsAddDeleteFriendGO.SetActive(true);
            vsBannerGO.GetComponent<SpriteRenderer>().sprite = this.resultsBannerSprite;
            
            // Same swap as HistoryPVP but on game: if the user is game.guest, host and guest are
            // exchanged into a new object so the user's result appears on the left.
            PLGameDataObject.PLGameData localGame = new PLGameDataObject.PLGameData();

            if(game.host.id == currentUser.id)
            {
                localGame = this.game;
            }
            else if(game.guest.id == currentUser.id)
            {
                localGame.game = this.game.game;
                localGame.host = this.game.guest;
                localGame.guest = this.game.host;
            }

            currentOpponentID = localGame.guest.id;
            currentOpponentIsFriend = localGame.guest.isFriend;

            if(localGame.host.status == "WIN")
            {
                vsHostStatusGO.GetComponent<SpriteRenderer>().sprite = winSprite;
            }
            else if(localGame.host.status == "LOSE")
            {
                vsHostStatusGO.GetComponent<SpriteRenderer>().sprite = loseSprite;
            }
            else if(localGame.host.status == "DRAW")
            {
                vsHostStatusGO.GetComponent<SpriteRenderer>().sprite = drawSprite;
            }

            if(localGame.host.status == "PENDING")
            {
                leftScore = "PENDING!";
            }
            else
            {
                leftScore = Mathf.RoundToInt((float)localGame.host.score).ToString() + " PTS";
            }
            
            leftName = localGame.host.name;
            leftLevel = "LVL " + localGame.host.level.ToString() + ", " + localGame.host.ranking;
            // As in history, the gem slot shows the win field.
            leftGemCount = localGame.host.win.ToString();

            if(localGame.guest.status == "WIN")
            {
                vsGuestStatusGO.GetComponent<SpriteRenderer>().sprite = winSprite;
            }
            else if(localGame.guest.status == "LOSE")
            {
                vsGuestStatusGO.GetComponent<SpriteRenderer>().sprite = loseSprite;
            }
            else if(localGame.guest.status == "DRAW")
            {
                vsGuestStatusGO.GetComponent<SpriteRenderer>().sprite = drawSprite;
            }

            if(localGame.guest.status == "PENDING")
            {
                rightScore = "PENDING!";
            }
            else
            {
                rightScore = Mathf.RoundToInt((float)localGame.guest.score).ToString() + " PTS";
            }
            
            rightName = localGame.guest.name;
            rightLevel = "LVL " + localGame.guest.level.ToString() + ", " + localGame.guest.ranking;
            rightGemCount = localGame.guest.win.ToString();
            
            // The stake shown comes from the finished game, replacing any local bid.
            bid = localGame.game.gems;
        }
        else if(this.gameType == "WinLoseChallenge")
        {
            // Buttons
            bid = this.history.game.gems;
            // Like WinLose, only the close button is offered.
            this.vsStartButtonGO.SetActive(false);
            this.vsDeclineButtonGO.SetActive(false);
            this.vsAddGemButtonGO.SetActive(false);
            this.vsMinusGemButtonGO.SetActive(false);
            this.vsBackButtonGO.SetActive(false);
            this.vsCloseButtonGO.SetActive(true);

            // VS Screen
            vsGuestAvatarGO.SetActive(false);
            vsGuestAvatarPlaceholderGO.SetActive(false);
            vsGuestGemGO.SetActive(false);
            // Both per-player status renderers are deactivated rather than cleared, because the
            // challenge-status panel shows the result instead; HistoryPVP and WinLose show them again.
            vsHostStatusGO.SetActive(false);
            vsGuestStatusGO.SetActive(false);
            vsPositionGO.SetActive(true);
            vsVersusGO.SetActive(false);
            vsScoreGO.SetActive(true);
            vsAddDeleteFriendGO.SetActive(false);
            vsChallengeStatusGO.SetActive(true);
            vsBannerGO.GetComponent<SpriteRenderer>().sprite = this.groupChallengeResultsBannerSprite;
            
            // There is no single opponent here, so the id is 0; when plManager.isFriendsPlayers is
            // set, that 0 is what IsFriendInFriendList receives.
            currentOpponentID = 0;
            
            PLPlayerDataObject.PLPlayerData user = PLPlayerDataObject.PLPlayerDataHelper.CurrentUser();

            // Left Player (me)
            leftName = user.name;
            leftLevel = "LVL " + user.level.ToString() + ", " + user.ranking;
            leftGemCount = this.history.me.win.ToString();
            
            // Right Player (them)
            rightScore = Mathf.RoundToInt((float)this.history.me.score).ToString() + " PTS";
            rightName = this.history.me.name;
            rightLevel = "LVL " + this.history.me.level.ToString() + ", " + this.history.me.ranking;
            rightGemCount = this.history.me.win.ToString();
            
            // Same rule as HistoryGroupChallenge: the pending sprite while PENDING, and once
            // COMPLETED, win only for position 1.
            if(this.history.game.status == "PENDING")
            {
                vsChallengeStatusGO.GetComponent<SpriteRenderer>().sprite = pendingSprite;
            }
            else if(this.history.game.status == "COMPLETED")
            {
                if(this.history.me.pos == 1)
                {
                    vsChallengeStatusGO.GetComponent<SpriteRenderer>().sprite = winSprite;
                }
                else
                {
                    vsChallengeStatusGO.GetComponent<SpriteRenderer>().sprite = loseSprite;
                }
            }
            
            bid = this.history.game.gems;
        }

        // Uses the same membership test as setGemSpritesForTag, so the IMGUI gem on challenge
        // screens matches the sprite gems.
        bool isMember = (PlayerPrefs.GetString("_isMember") == "true");
        if(!isMember)
        {
            gemTexture = plManager.gemNonMemberTexture;
        }
        else
        {
            // Member
            gemTexture = plManager.gemGrade1Texture;
        }
        
        // Runs after the branch so it sees this frame's currentOpponentID. When the flag is set,
        // plManager's friend list replaces the isFriend value copied from the data object.
        if(plManager.isFriendsPlayers)
        {
            currentOpponentIsFriend = plManager.IsFriendInFriendList(this.currentOpponentID);
        }
        
        // Runs every frame, so a change to the _isMember preference shows on the next frame; a
        // new Sprite is created only when that changes the texture.
        setGemSpritesForTag("VSGem");
        setGemSpritesForTag("VSGuestGem");
	}
	
    /// <summary>
    /// Draws IMGUI labels over the sprite layout using the strings and bid that Update prepared,
    /// except that the two group-challenge types read history directly, so history must be set for
    /// them. Every font size and alignment change edits the shared skin's label style, so each
    /// label uses whatever was set last before it.
    /// </summary>
    void OnGUI()
    {
        GUI.skin = defaultGUISkin;	// VERY IMPORTANT! Sets all GUI elements to default skin

        // Kept in sync on every GUI event, after Update may have replaced currentOpponentIsFriend
        // from the friend list.
        setAddDeleteFriendSprite(this.currentOpponentIsFriend);

        // VS Screen
        if(gameType != "WinLoseChallenge" && gameType != "HistoryGroupChallenge")
        {
            // Two-player layout: score, name, level and gem count for each side, positioned
            // through PLScreenHelper.PLRect with sizes from PLScreenHelper.FontSize.
            GUI.skin.label.alignment = TextAnchor.UpperLeft;

            GUI.skin.label.fontSize = PLScreenFunctions.PLScreenHelper.FontSize(12);
            GUI.Label(PLScreenFunctions.PLScreenHelper.PLRect(545f, 220f, 500f, 150f), leftScore);

            GUI.skin.label.fontSize = PLScreenFunctions.PLScreenHelper.FontSize(14);
            GUI.skin.label.alignment = TextAnchor.UpperCenter;
            GUI.Label(PLScreenFunctions.PLScreenHelper.PLRect(65f, 523f, 600f, 86f), leftName);
            GUI.skin.label.fontSize = PLScreenFunctions.PLScreenHelper.FontSize(18);
            GUI.Label(PLScreenFunctions.PLScreenHelper.PLRect(65f, 603f, 600f, 65f), leftLevel);
            GUI.skin.label.alignment = TextAnchor.UpperLeft;
            // Alignment returns to UpperLeft before the gem count, so it is drawn left-aligned
            // from x 296 while the name and level are centred in their 600-wide boxes.
            GUI.Label(PLScreenFunctions.PLScreenHelper.PLRect(296f, 677f, 500f, 150f), leftGemCount);

            // The right score is right-aligned in its box, mirroring the left score's left
            // alignment.
            GUI.skin.label.alignment = TextAnchor.UpperRight;
            GUI.skin.label.fontSize = PLScreenFunctions.PLScreenHelper.FontSize(12);
            GUI.Label(PLScreenFunctions.PLScreenHelper.PLRect(865f, 417f, 500f, 150f), rightScore);

            GUI.skin.label.fontSize = PLScreenFunctions.PLScreenHelper.FontSize(14);
            GUI.skin.label.alignment = TextAnchor.UpperCenter;
            GUI.Label(PLScreenFunctions.PLScreenHelper.PLRect(1255f, 523f, 600f, 86f), rightName);
            GUI.skin.label.fontSize = PLScreenFunctions.PLScreenHelper.FontSize(18);
            GUI.Label(PLScreenFunctions.PLScreenHelper.PLRect(1255f, 603f, 600f, 65f), rightLevel);
            GUI.skin.label.alignment = TextAnchor.UpperLeft;
            GUI.Label(PLScreenFunctions.PLScreenHelper.PLRect(1485f, 677f, 500f, 150f), rightGemCount);
        }
        else
        {
            // Challenge screens
            GUI.skin.label.fontSize = PLScreenFunctions.PLScreenHelper.FontSize(14);
            // Challenge layout: the user's name, level and win count on the left, then score,
            // position, challenge name, player count and gem stake, all read from history.
            GUI.skin.label.alignment = TextAnchor.UpperCenter;
            GUI.Label(PLScreenFunctions.PLScreenHelper.PLRect(65f, 523f, 600f, 86f), leftName);
            GUI.skin.label.fontSize = PLScreenFunctions.PLScreenHelper.FontSize(18);
            GUI.Label(PLScreenFunctions.PLScreenHelper.PLRect(65f, 603f, 600f, 65f), leftLevel);
            
            GUI.skin.label.alignment = TextAnchor.UpperLeft;
            GUI.Label(PLScreenFunctions.PLScreenHelper.PLRect(296f, 677f, 500f, 150f), leftGemCount);
            
            GUI.skin.label.alignment = TextAnchor.UpperCenter;
            GUI.skin.label.fontSize = PLScreenFunctions.PLScreenHelper.FontSize(12);
            // The score is rounded the same way as in Update; leftScore and rightScore are not
            // drawn on this path.
            GUI.Label(PLScreenFunctions.PLScreenHelper.PLRect(710f, 430f, 500f, 150f), Mathf.RoundToInt((float)this.history.me.score).ToString() + " PTS");
            GUI.skin.label.alignment = TextAnchor.UpperCenter;
            GUI.skin.label.fontSize = PLScreenFunctions.PLScreenHelper.FontSize(8);
            // While the challenge is PENDING, the position label shows -- instead of
            // history.me.pos.
            if(this.history.game.status == "PENDING")
            {
                GUI.Label(PLScreenFunctions.PLScreenHelper.PLRect(1215f, 480f, 500f, 150f), "--");
            }
            else
            {
                GUI.Label(PLScreenFunctions.PLScreenHelper.PLRect(1215f, 480f, 500f, 150f), this.history.me.pos.ToString());
            }

            GUI.skin.label.fontSize = PLScreenFunctions.PLScreenHelper.FontSize(14);
            GUI.skin.button.fontSize = PLScreenFunctions.PLScreenHelper.FontSize(14);

            GUI.skin.label.alignment = TextAnchor.UpperLeft;
            GUI.Label(PLScreenFunctions.PLScreenHelper.PLRect(1285f, 721f, 750f, 100f), this.history.game.name);
            // Shows how full the challenge is; for example, current 3 and size 10 give "(3/10)".
            GUI.Label(PLScreenFunctions.PLScreenHelper.PLRect(1285f, 814f, 500f, 100f), "(" + this.history.game.current.ToString() + "/" + this.history.game.size.ToString() + ")");
            // Draws the gemTexture chosen in Update next to the stake amount.
            GUI.DrawTexture(PLScreenFunctions.PLScreenHelper.PLRect(1564f, 794f, 100f, 100f), this.gemTexture);
            GUI.Label(PLScreenFunctions.PLScreenHelper.PLRect(1680f, 814f, 500f, 100f), this.history.game.gems.ToString());

        }
        
        GUI.skin.label.fontSize = PLScreenFunctions.PLScreenHelper.FontSize(14);
        GUI.skin.label.normal.textColor = Color.white;
        GUI.skin.label.alignment = TextAnchor.UpperCenter;
        // The bid is drawn on every screen type, centred and in white; this is the only label
        // whose text colour is changed.
        GUI.Label(PLScreenFunctions.PLScreenHelper.PLRect(696f, 620f, 600f, 150f), bid.ToString());
        // Restores black text and upper-left alignment, so the next OnGUI pass starts every label
        // from that state.
        GUI.skin.label.normal.textColor = Color.black;
        GUI.skin.label.alignment = TextAnchor.UpperLeft;
        
    }
}
