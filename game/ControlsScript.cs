/*
 * Drives one fighter in a two-fighter match. The scene objects Player1 and Player2 each carry a
 * copy, and each copy reaches the other through opponent and its ControlsScript. Start builds the
 * character. Update reads input; on Player1 it also moves the AI and handles time over.
 * FixedUpdate advances currentMove frame by frame, casting props, effects, forces and hits against
 * the opponent's hit boxes. Hits end in GetHit, GetHitBlocking or GetHitParry, which set stun and
 * damage. DamageMe and the timer lead to EndRound, which scores the round, saves progress as JSON
 * in PlayerPrefs, and starts a new round or the game end.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using GoogleMobileAds.Api;
using System;
using System.Globalization;

public class ControlsScript : MonoBehaviour
{
    #region Variables

    /// <summary>
    /// Instance of myInfo.characterPrefab created in Start and parented under this object; the move
    /// set, hit boxes, head look and renderers are all looked up on it rather than on this object.
    /// </summary>
    [HideInInspector]
    public GameObject character;
	/// <summary>
	/// The other player object, found by name in Start (Player1 looks for Player2 and the other way
	/// round); its components are cached on the first FixedUpdate, not here, because the other
	/// script may not have built its character yet.
	/// </summary>
	[HideInInspector]
    public GameObject opponent;
	/// <summary>
	/// Taken from the character in Start and given this script as its controlsScript; FixedUpdate
	/// positions its hurt boxes each step and tests them against opHitBoxesScript.
	/// </summary>
	private HitBoxesScript myHitBoxesScript;
	/// <summary>
	/// Added to the character by Start with AddComponent and then fetched; it turns button presses
	/// into MoveInfo objects and plays, speeds and positions the animations.
	/// </summary>
	public MoveSetScript myMoveSetScript;
	
	private AnimatorStateInfo currentBaseState;					// a reference to the current state of the Animator, used for base layer
	
	/// <summary>
	/// A runtime copy of the configured Character_Info, made with Instantiate and written back into
	/// UFE.config, so life and gauge changes during the match go to the copy and the rest of the
	/// game reads the same object.
	/// </summary>
	[HideInInspector]
	public Character_Info myInfo;
	/// <summary>
	/// The opponent's myInfo, read through opControlsScript on the first FixedUpdate; null before
	/// then, so code that divides its life points must not run earlier.
	/// </summary>
	[HideInInspector]
	public Character_Info opInfo;
	
	/// <summary>
	/// Sibling component on this object; its freeze flag stops this fighter during hit pauses and
	/// camera moves, and many checks below read it.
	/// </summary>
	private PhysicsScript myPhysicsScript;
	
	/// <summary>
	/// The opponent's components, filled together on the first FixedUpdate while opHitBoxesScript
	/// is still null.
	/// </summary>
	private HitBoxesScript opHitBoxesScript;
	private PhysicsScript opPhysicsScript;
    private ControlsScript opControlsScript;

    /// <summary>
    /// Only created when myInfo.headLook.enabled is set; Update checks it for null before aiming it
    /// at the opponent.
    /// </summary>
    private HeadLookScript headLookScript;
    /// <summary>
    /// Found on this object's parent; camera moves of a move go through it, keyed by this object's
    /// name as the camera owner, so only the player who took the camera releases it.
    /// </summary>
    private CameraScript cameraScript;
    /// <summary>
    /// The Player 1 or Player 2 controller from UFE, chosen by object name in Start; Update walks
    /// its inputReferences every frame.
    /// </summary>
    private AbstractInputController inputController;
	
	/// <summary>
	/// Yaw the character faces at rest; testCharacterRotation negates it whenever the fighters swap
	/// sides, and the character is slerped or snapped towards it.
	/// </summary>
	private float standardYRotation;
	private Quaternion targetRotation;
	private bool hitDetected;
	
	private List<ButtonPress> totalButtonPressed;
	/// <summary>
	/// Name of the hit, block or parry clip chosen by the last GetHit call; FixedUpdate slows this
	/// clip during stun and compares it to pick the matching stand-up clip.
	/// </summary>
	private string currentHitAnimation;
	/// <summary>
	/// Per-second drop in the hit clip's speed while stunned: clip length divided by stunTime
	/// squared, or 0 when no slowdown applies.
	/// </summary>
	private float hitStunDeceleration;
	/// <summary>
	/// Hits this fighter has taken in the current combo; GetHit uses it to lower damage and stun,
	/// and ReleaseStun and ResetData clear it.
	/// </summary>
	private int comboHits;
	/// <summary>
	/// Juggle count used to shrink the vertical push of later air hits; cleared together with
	/// comboHits.
	/// </summary>
	private int airJuggleHits;
	
	/// <summary>
	/// Facing sign, -1 or 1: Start gives Player1 -1 and Player2 1, testCharacterRotation flips it
	/// when the fighters cross, and forces, camera offsets and effect scales are multiplied by it.
	/// </summary>
	[HideInInspector]
	public int mirror;
	/// <summary>
	/// Stand, Crouch, Down or a jump state; Down stops rotation, idle return and axis input, and
	/// knockdown hits set it through AdjustKnockdownVariables.
	/// </summary>
	[HideInInspector]
	public PossibleStates currentState;
    /// <summary>
    /// Set by GetHit; while it or blockStunned is true, FixedUpdate counts stunTime down and calls
    /// ReleaseStun when it reaches zero.
    /// </summary>
    [HideInInspector]
    public bool stunned;
	/// <summary>
	/// Set through CheckBlocking, and also written directly by the opponent's Update after a random
	/// roll against blockingPercentage.
	/// </summary>
	[HideInInspector]
	public bool isBlocking;
	/// <summary>
	/// Set by block and parry hits; while it is true, CheckBlocking(false) leaves isBlocking on, so
	/// a block lasts through its stun.
	/// </summary>
	[HideInInspector]
	public bool blockStunned;
    /// <summary>
    /// Seconds of hit, block or parry stun left; 9999 for a dead fighter so the countdown never
    /// frees it.
    /// </summary>
    [HideInInspector]
    public float stunTime;
    [HideInInspector]
    public GUIText debugger;
	/// <summary>
	/// Seconds left in the parry window: a tap or a parry button sets it to parryTiming,
	/// FixedUpdate counts it down and any running move clears it; the attacker's FixedUpdate reads
	/// it when a hit connects.
	/// </summary>
	[HideInInspector]
	public float potentialParry;
	/// <summary>
	/// Must be true before CheckBlocking(true) enters a blocking pose; set by holding back, by
	/// block buttons or by AutoBlock idle, and cleared on release, on a side swap and at a new
	/// round.
	/// </summary>
	private bool potentialBlock;
	[HideInInspector]
	public bool firstHit;
	[HideInInspector]
	public bool introPlayed;
	[HideInInspector]
	public int roundsWon;
	[HideInInspector]
	public bool isDead;
	[HideInInspector]
	public MoveInfo currentMove;
	[HideInInspector]
	public MoveInfo storedMove;
	
	/// <summary>
	/// Target of a pull towards a body part after a hit; FixedUpdate moves there while pullInSpeed
	/// is above 0 and skips ApplyForces meanwhile.
	/// </summary>
	private Vector3 pullInLocation;
	private int pullInSpeed;
	
	/// <summary>
	/// Seconds of shake left, also used as the amplitude in shake and shakeCam; GetHitData sets it
	/// from the hit strength's options.
	/// </summary>
	[HideInInspector]
	public float shakeDensity;
	private bool shakeCharacter;
	private bool shakeCamera;
	/// <summary>
	/// While true on either side, FixedUpdate skips pushing overlapping bodies apart; invincible
	/// frames set it and KillCurrentMove clears it.
	/// </summary>
	private bool ignoreCollisionMass;
	/// <summary>
	/// When true, the model's local position is zeroed each FixedUpdate unless the running move
	/// applies root motion, so the model stays on this object's origin.
	/// </summary>
	private bool ignoreAnimationTransform = true;
	
	/// <summary>
	/// Shaders and colours saved on the first FixedUpdate, in renderer order, and restored by index
	/// when HighlightOn turns the parry highlight off.
	/// </summary>
	private Shader[] normalShaders;
	private Color[] normalColors;
	/// <summary>
	/// Whether HighlightOn has swapped in the highlight shader.
	/// </summary>
	private bool lit;

	/// <summary>
	/// Keeps Update from announcing the round more than once; StartNewRound clears it on Player1's
	/// script.
	/// </summary>
	private bool roundMsgCasted;
	/// <summary>
	/// Set by SetMoveToOutro; with freezeCamAfterOutro it stops ReleaseCam from giving the camera
	/// back.
	/// </summary>
	private bool outroPlayed;
	/// <summary>
	/// Player1's AI ranges: it walks in while farther than distanceBtwPlayers, backs off when
	/// closer than minDistanceBtwPlayers, and stops retreating at maxDistanceBtwPlayers. A knockout
	/// in DamageMe raises distanceBtwPlayers to the maximum.
	/// </summary>
	private float distanceBtwPlayers = 3.5f;
	private float minDistanceBtwPlayers = 3f;
	private float maxDistanceBtwPlayers = 11f;
	/// <summary>
	/// Once true, AI movement, AI scheduling, prop lighting and prop taps stop; EndRound sets it on
	/// both scripts.
	/// </summary>
	public bool isRoundEnd;
	
	/// <summary>
	/// Shared singleton; both player scripts read and write the prop lists, round and level
	/// numbers, hit streak counters and ad state on it.
	/// </summary>
	private SingletonClass gameManager = SingletonClass.GetInstance();
	
	/// <summary>
	/// Seconds a storedMove stays queued; it counts down only while not frozen, and the queue is
	/// dropped once it goes below zero.
	/// </summary>
	private float storedMoveTime;

	/// <summary>
	/// Prop spawned for the current throw, held at a hit box until the projectile's castingFrame;
	/// null when no throw is pending.
	/// </summary>
	private GameObject projectileObj;
	/// <summary>
	/// True from spawning a prop until it is thrown; while true, checkForNewState always picks an
	/// attack.
	/// </summary>
	public bool isProjectileCreated;
	/// <summary>
	/// Set when the prop really leaves the hand, so it is removed from propObjsList; GetHit treats
	/// a held prop without this flag as unthrown and puts it back.
	/// </summary>
	private bool isProjectilePropRemove;
	
	/// <summary>
	/// States of Player1's AI; checkForNewState picks one and Update turns it into walking every
	/// frame.
	/// </summary>
	private enum AIStates
	{
		kIdle,
		kMoveAwayFromPlayer,
		kMoveTowardsPlayer,
		kAttack,
	}
	
	private AIStates AIState;
	/// <summary>
	/// The state picked by the previous check; checkForNewState rolls again when idle would follow
	/// idle or retreat would follow approach.
	/// </summary>
	private AIStates prevState;
	
	/// <summary>
	/// Per-round AI tuning filled by getAIValues: the near and far pairs are bands inside a roll of
	/// 1 to 99, and each Next pair bounds the random delay in seconds before the next decision.
	/// </summary>
	private struct AIMoveValues
	{
		public int nearMinAttackRange;
		public int nearMaxAttackRange;
		public int farMinAttackRange;
		public int farMaxAttackRange;
		
		public int nearMinIdleRange;
		public int nearMaxIdleRange;
		public int farMinIdleRange;
		public int farMaxIdleRange;
		
		public int nearMinMoveRange;
		public int nearMaxMoveRange;
		public int farMinMoveRange;
		public int farMaxMoveRange;
		
		public float minNextAttackRange;
		public float maxNextAttackRange;
		
		public float minNextIdleRange;
		public float maxNextIdleRange;
		
		public float minNextMoveAwayRange;
		public float maxNextMoveAwayRange;
		
		public float minNextMoveNearRange;
		public float maxNextMoveNearRange;
	}
	
	private AIMoveValues aiMove;
	
	/// <summary>
	/// Upper bound for the 1-99 roll in Update that makes the opponent block a button press: with
	/// 30, rolls 1 to 29 set opControlsScript.isBlocking.
	/// </summary>
	private int blockingPercentage;
	/// <summary>
	/// Percent applied to push forces in returnForceToAdd; it keeps its previous value when the
	/// round data has no PushPercentage.
	/// </summary>
	private float pushPercentage;
	
	/// <summary>
	/// Index into gameManager.propObjsList of the prop chosen for the current throw, removed from
	/// the list when the prop is thrown.
	/// </summary>
	private int thrownPropIndex;
    public string adFullId = "YOUR_AD_UNIT_ID";
    private InterstitialAd fullScreenAdd;
    /// <summary>
    /// Prop index strings for this round, read by getAIValues; Start uses its count to space the
    /// prop lighting.
    /// </summary>
    IList propertiesList;
	
	private enum PropsValues
	{
		book = 1,
		bowl,
		branch,
		Brifefcase,
		bullpen_chair,
		burger,
		chair,
		coffeeCup,
		coffeeMachine,
		cordlessPhone,
		cordPhone,
		dustbin,
		flowerPot,
		fork,
		globe,
		golfClub,
		ipad,
		jar,
		keyboard,
		laptop,
		LcdMonitor,
		mobilePhone,
		mug,
		noodles,
		pen,
		pizza,
		plate,
		pottedPlant,
		signboard,
		softDrink,
		spoon,
		standLight,
		statue,
		table,
		tableclock,
		trafficCone,
		tree,
		vase,
		waterGlass
	}
	/// <summary>
	/// Effect that ResetEffect returns to ObjectPool or destroys.
	/// </summary>
	private GameObject Particle_pool_obj;
	private bool poolAfterComplete = true;
	
	
	/// <summary>
	/// Static, so both player scripts share it: the parsed root of the JSON save data. EgoCrushDic
	/// is its EgoCrushData child and levelnodic the level entry being edited; SaveDataBase reparses
	/// all three.
	/// </summary>
	static System.Collections.IDictionary EgoCrushIDictionaryRoot = new System.Collections.Hashtable();
    /// <summary>
    /// JSON text of the save data, kept in PlayerPrefs under the ECDatabase key.
    /// </summary>
    static string EgoCrushname;
    static System.Collections.IDictionary EgoCrushDic = new System.Collections.Hashtable();
    static System.Collections.IDictionary levelnodic = new System.Collections.Hashtable();
    /// <summary>
    /// Values copied from EgoCrushDic by GetDictionaryDetails: stored level, coin and gem totals
    /// and lifetime collected coins; OnHitcoins adds to them and writes them back as strings.
    /// </summary>
    int levelnumber;
    int Totalcoins;
    int Totalgems;
    int TotalCollectedCoins;
    int coins;
    int gems;
	 /// <summary>
	 /// Tags of the scene parents holding the props and their blinking outlines; children are
	 /// matched to props by their own tags.
	 /// </summary>
	 private string Props = "Props";
	 private string PropsOutLine = "Props_Outline";
    private GameObject pausebutton;
    private float propEnabletime = 0f;
    /// <summary>
    /// Layer mask for the prop tap raycast in Update; Start overwrites whatever the Inspector set.
    /// </summary>
    public LayerMask propsLayer;
    /// <summary>
    /// Tag of the prop Player2 tapped, later of the prop being held; the tap raycast only accepts a
    /// new tap while it is empty.
    /// </summary>
    private string tappedPropTag = string.Empty;
    /// <summary>
    /// Seconds of round timer between prop lightings, set in Start from the prop count.
    /// </summary>
    public float timefornextPropEnable = 0f;
    /// <summary>
    /// Timer value at which the current prop was lit; checkForNewState lets the AI throw once the
    /// timer is half a spacing below it.
    /// </summary>
    private float timetoAIEnableProp = 80f;
    /// <summary>
    /// Found by tag in Start; both scene parents must exist.
    /// </summary>
    private Transform Props_Outline_Obj;
    private Transform Props_Obj;

    /// <summary>
    /// Countdown text, made only on Player1's script; CountStrats writes to it and startFight
    /// destroys it.
    /// </summary>
    private GameObject StartGo;
    private EasyFontTextMesh startGoText;
    /// <summary>
    /// Found by name on Player2 in Start and on Player1 after a win; receives AchievementUpdate
    /// messages.
    /// </summary>
    private GameObject AchievemetGameOBJ;

    /// <summary>
    /// Set by a successful prop tap; the next input pass consumes it and starts the throw move.
    /// </summary>
    private bool isTapedThrowProp;
    /// <summary>
    /// The tapped object, hidden when the throw spawns its prop.
    /// </summary>
    private GameObject prop_2d_image;
    private bool updatePropOutline;
    private bool isPropEnabled;
    /// <summary>
    /// Lets the outer loop in Update stop once the inner loop has lit one outline.
    /// </summary>
    private bool giveabreak;

    /// <summary>
    /// The flag keeps BlockEffect(true) to a single effect object until BlockEffect(false) destroys
    /// it.
    /// </summary>
    private bool isBlockEffect;
    private GameObject blockPrefab;
	
	#endregion
	
	#region Public Methods
    /// <summary>
    /// Loads the save data before Start, since GetDictionaryDetails may set gameManager.IsAdfree,
    /// which decides whether the full-screen ad is prepared here.
    /// </summary>
    void Awake()
    {
        GetDictionaryDetails();


        if (!gameManager.IsAdfree)
        {
            gameManager.googleAdfullScript.FullScreenAddSettings();
        }
    }


    /// <summary>
    /// Reads the JSON save from PlayerPrefs, or the first time from the bundled asset, parses it,
    /// and copies level, coins, gems, collected coins and the ad-free flag out. Missing keys leave
    /// the fields as they were; present values are parsed from strings, so a value that is not a
    /// number or boolean makes Parse throw. OnHitcoins calls this again before adding coins so it
    /// works from the latest saved totals.
    /// </summary>
    public void GetDictionaryDetails()
    {
        if (PlayerPrefs.HasKey("ECDatabase"))
        {
            EgoCrushname = PlayerPrefs.GetString("ECDatabase");
        }
        else
        {
            // First run: seed PlayerPrefs from the asset so later sessions read the saved copy,
            // including earned coins and unlocked rounds.
            TextAsset Jsonext = Resources.Load("GameDetails/EgoCrushDatabase") as TextAsset;

            EgoCrushname = Jsonext.text;
            PlayerPrefs.SetString("ECDatabase", EgoCrushname);
            Debug.Log(EgoCrushname);
        }

        EgoCrushIDictionaryRoot = MiniJSONEgoCrush.Json.Deserialize(EgoCrushname) as System.Collections.IDictionary;//converts the JSON text to IDictonary
        EgoCrushDic = EgoCrushIDictionaryRoot["EgoCrushData"] as System.Collections.IDictionary; // gets the EgoCrushDic dictionary from the parent dictonary

        // Each key is optional; values are stored as strings and parsed here.
        if (EgoCrushDic["levelnumber"] != null)
        {
            levelnumber = int.Parse((string)EgoCrushDic["levelnumber"]);
        }
        if (EgoCrushDic["Coins"] != null)
        {
            Totalcoins = int.Parse((string)EgoCrushDic["Coins"]);
        }
        if (EgoCrushDic["Gems"] != null)
        {
            Totalgems = int.Parse((string)EgoCrushDic["Gems"]);
        }

        if (EgoCrushDic["CollectedCoins"] != null)
        {
            TotalCollectedCoins = int.Parse((string)EgoCrushDic["CollectedCoins"]);
        }

        if (EgoCrushDic["removeads"] != null)
        {
            gameManager.IsAdfree = bool.Parse((string)EgoCrushDic["removeads"]);
        }

    }

   
    /// <summary>
    /// Sets up this player by object name: spawn position, opponent, a copy of the character info,
    /// the input controller and the mirror sign. It then builds the character, its head look, the
    /// AI tuning and the prop timing. Player2 also places the achievement object, forces a facing
    /// check and fires the game-begins event; Player1 creates the countdown text.
    /// </summary>
    void Start () {
        Debug.Log("Totaal Level Unlocked" + gameManager.unLockLevels);
        if(gameObject.name == "Player1"){
			transform.position = new Vector3(UFE.config.roundOptions.p1XPosition, 0.009f, 0);
			opponent = GameObject.Find("Player2");
			
			if(UFE.config.player1Character == null){
				Debug.LogError("Player 1 character not found! Make sure you have set the characters correctly in the Global Editor");
			}
			
			// Instantiate copies the asset so life and gauge changes stay with this match, and the
			// copy replaces the config entry so UFE reads the same object.
			myInfo = (Character_Info) Instantiate(UFE.config.player1Character);
			UFE.config.player1Character = myInfo;
			inputController = UFE.GetPlayer1Controller();
			debugger = UFE.debugger1;
			mirror = -1;
		}else{
			transform.position = new Vector3(UFE.config.roundOptions.p2XPosition, 0.009f, 0);
			opponent = GameObject.Find("Player1");
			
			if(UFE.config.player2Character == null){
				Debug.LogError("Player 2 character not found! Make sure you have set the characters correctly in the Global Editor");
			}
			
			myInfo = (Character_Info) Instantiate(UFE.config.player2Character);
			UFE.config.player2Character = myInfo;
			inputController = UFE.GetPlayer2Controller();
			debugger = UFE.debugger2;
			mirror = 1;
		}
		
		if(myInfo.characterPrefab == null){
			Debug.LogError("Character prefab for " + this.gameObject.name + " not found. Make sure you have selected a prefab character in the Character Editor");
		}
		
		// Parenting the character lets it move with this object, which physics and input move.
		character = (GameObject) Instantiate(myInfo.characterPrefab);
		character.transform.parent = transform;
		// MoveSetScript is added here, so the GetComponent calls below find it.
		character.AddComponent("MoveSetScript");

        // Player1's hit boxes and mecanim mirroring start inverted; the same pair of calls runs
        // again near the end of Start after the other setup.
        if (transform.gameObject.name == "Player1")
        {
            myHitBoxesScript = character.GetComponent<HitBoxesScript>();
            myMoveSetScript = character.GetComponent<MoveSetScript>();

            myHitBoxesScript.invertHitBoxes(true);
            myMoveSetScript.SetMecanimMirror(true);
        }

        // Runs before standardYRotation is read; it only changes Player2's textures.
        changeCharTexture();
		// The prefab's starting yaw becomes the rest facing that rotation code aims for.
		standardYRotation = character.transform.rotation.eulerAngles.y;
		myPhysicsScript = GetComponent<PhysicsScript>();
		myMoveSetScript = character.GetComponent<MoveSetScript>();
		myHitBoxesScript = character.GetComponent<HitBoxesScript>();
		cameraScript = transform.parent.GetComponent<CameraScript>();
		myHitBoxesScript.controlsScript = this;
		
		if(myInfo.headLook.enabled){
			character.AddComponent("HeadLookScript");
			headLookScript = character.GetComponent<HeadLookScript>();
			headLookScript.segments = myInfo.headLook.segments;
			headLookScript.nonAffectedJoints = myInfo.headLook.nonAffectedJoints;
			headLookScript.effect = myInfo.headLook.effect;
			headLookScript.overrideAnimation = !myInfo.headLook.overrideAnimation;
			
			// Each bending segment runs from the parent of its body part's transform to the body
			// part itself.
			foreach(BendingSegment bs in headLookScript.segments){
				bs.firstTransform = myHitBoxesScript.getTransform(bs.bodyPart).parent.transform;
				bs.lastTransform = myHitBoxesScript.getTransform(bs.bodyPart);
			}
			
			foreach(NonAffectedJoints naj in headLookScript.nonAffectedJoints){
				naj.joint = myHitBoxesScript.getTransform(naj.bodyPart);
			}
		}
		
		// The facing check runs with forceMirror so Player2's facing matches the spawn positions
		// before play, and the game-begins event is fired once, from Player2.
		if(gameObject.name == "Player2"){
			Vector3 AchieveOBJPos = new Vector3(0, 750, -250);
		    AchievemetGameOBJ = GameObject.Find("AchievementObj");
			gameManager.Achievement_Min_Y = 300;
			gameManager.Achievement_Max_Y = 500;
			AchievemetGameOBJ.transform.localPosition = AchieveOBJPos;

			testCharacterRotation(100, true);
			UFE.FireGameBegins();
		}
		
		if(gameObject.name == "Player1"){
            SingletonClass.GetInstance().player1Mirrored = false;

			myHitBoxesScript.invertHitBoxes(true);
			myMoveSetScript.SetMecanimMirror(true);
		}
		
		// Starts the shared streak logic: Random.Range on ints leaves out the top value, so
		// Player1 may take 1 or 2 hits in a row before FixedUpdate turns a hit into a block.
		gameManager.numberOfHitsCanTakeContinuously = UnityEngine.Random.Range(1, 3);
		gameManager.lastHitTime = DateTime.Now;
		gameManager.hitTimeDifference = 0;
		// Must run before the prop spacing below, which divides by propertiesList.Count + 1.
		getAIValues();

		if(UFE.config.roundOptions.allowMovement){
			UFE.config.lockMovements = false;
		}else{
			UFE.config.lockMovements = true;
		}
		propsLayer.value = 8192;
        // Integer division starting from a timetoEnableProp of 80 (as EndRound and ResetData set
        // it): 3 props give 80 / 4 = 20, lighting at 80, 60, 40 and 20; 2 props give 26.
        timefornextPropEnable = 80 / (propertiesList.Count + 1);
        print(" timefornextPropEnable : " + timefornextPropEnable);

        // FindGameObjectWithTag returns null when no object has the tag, so reading transform
        // throws if either parent is missing.
        Props_Outline_Obj = GameObject.FindGameObjectWithTag(PropsOutLine).transform;
        Props_Obj = GameObject.FindGameObjectWithTag(Props).transform;

        if (gameObject.name == "Player1")
        {
            // Only Player1 owns the countdown text that CountStrats writes to.
            MessageTxt startMessage = Camera.main.GetComponent("MessageTxt") as MessageTxt;
            StartGo = (GameObject)Instantiate(startMessage.Go, startMessage.Go.transform.position, Quaternion.identity);
            startGoText = StartGo.GetComponent("EasyFontTextMesh") as EasyFontTextMesh;
        }
    }
    #endregion
	#region ChangeChar

    /// <summary>
    /// For Player2 only, picks body, suit and mask textures from the singleton's typeofcharacter,
    /// suitid and maskid. The suit is blended into the body texture, the mask is blended on top for
    /// the matching hair mesh, and every other hair mesh is hidden. An id with no case leaves that
    /// texture null and the layer is skipped; with no main texture nothing changes.
    /// </summary>
    void changeCharTexture()
    {
        if (gameObject.name == "Player2")
        {
            Texture2D maintexture = null;
            Texture2D suitTexture = null;
            Texture2D maskTexture = null;

            // Types up to 4 use the heroine textures, with suit ids 1-4 and mask ids 1-5.
            if (SingletonClass.GetInstance().typeofcharacter <= 4)
            {
                switch (SingletonClass.GetInstance().typeofcharacter)
                {
                    case 1: maintexture = Resources.Load<Texture2D>("Textures/heroine_african_diff"); break;
                    case 2: maintexture = Resources.Load<Texture2D>("Textures/heroine_american_diff"); break;
                    case 3: maintexture = Resources.Load<Texture2D>("Textures/heroine_indian_diff"); break;
                    case 4: maintexture = Resources.Load<Texture2D>("Textures/heroine_japanese_diff"); break;

                }

                switch (SingletonClass.GetInstance().suitid)
                {
                    case 1: suitTexture = Resources.Load<Texture2D>("Textures/heroine_suit_1"); break;
                    case 2: suitTexture = Resources.Load<Texture2D>("Textures/heroine_suit_2"); break;
                    case 3: suitTexture = Resources.Load<Texture2D>("Textures/heroine_suit_3"); break;
                    case 4: suitTexture = Resources.Load<Texture2D>("Textures/heroine_suit_4"); break;
                }

                switch (SingletonClass.GetInstance().maskid)
                {
                    case 1: maskTexture = Resources.Load<Texture2D>("Textures/super_heroine_mask_1"); break;
                    case 2: maskTexture = Resources.Load<Texture2D>("Textures/super_heroine_mask_2"); break;
                    case 3: maskTexture = Resources.Load<Texture2D>("Textures/super_heroine_mask_3"); break;
                    case 4: maskTexture = Resources.Load<Texture2D>("Textures/super_heroine_mask_4"); break;
                    case 5: maskTexture = Resources.Load<Texture2D>("Textures/super_heroine_mask_5"); break;
                }

                if (maintexture)
                {

                    // Children are sorted by tag: Char_Body takes the body texture, and each
                    // Char_Hair child is hidden before the one matching the type is shown again.
                    Transform[] allTransforms = GetComponentsInChildren<Transform>();
                    foreach (Transform child in allTransforms)
                    {
                        if (child.gameObject.tag == "Char_Body")
                        {

                            print("Char_Body");
                            if (suitTexture != null)
                            {
                                // maintexture is replaced by the blend, so a hair child visited
                                // after the body starts from body plus suit and gets the mask on
                                // top of both.
                                maintexture = CombineTextures(maintexture, suitTexture);
                            }
                            child.renderer.material.mainTexture = maintexture;
                        }

                        if (child.gameObject.tag == "Char_Hair")
                        {
                            child.gameObject.renderer.enabled = false;
                            // This hair mesh is also hidden through its SkinnedMeshRenderer; type
                            // 3 turns that renderer back on.
                            if (child.gameObject.name == "Heroine_INDIAN_HAIR")
                            {
                                child.gameObject.GetComponent<SkinnedMeshRenderer>().enabled = false;
                            }

                            // Types 2 and 4 share one hair mesh.
                            if (SingletonClass.GetInstance().typeofcharacter == 4 || SingletonClass.GetInstance().typeofcharacter == 2)
                            {
                                if (child.gameObject.name == "Heroine_American_Japnese")
                                {
                                    child.gameObject.renderer.enabled = true;

                                    print("Char_Hair " + SingletonClass.GetInstance().typeofcharacter + " Name: " + child.gameObject.name);
                                    if (maskTexture != null)
                                    {
                                        maintexture = CombineTextures(maintexture, maskTexture);
                                    }
                                    child.renderer.material.mainTexture = maintexture;
                                }
                            }
                            else if (SingletonClass.GetInstance().typeofcharacter == 1)
                            {
                                if (child.gameObject.name == "Heroine_african")
                                {
                                    child.gameObject.renderer.enabled = true;

                                    print("Char_Hair " + SingletonClass.GetInstance().typeofcharacter + " Name: " + child.gameObject.name);
                                    if (maskTexture != null)
                                    {
                                        maintexture = CombineTextures(maintexture, maskTexture);
                                    }
                                    child.renderer.material.mainTexture = maintexture;
                                }
                            }
                            else if (SingletonClass.GetInstance().typeofcharacter == 3)
                            {
                                if (child.gameObject.name == "Heroine_INDIAN_HAIR")
                                {
                                    child.gameObject.GetComponent<SkinnedMeshRenderer>().enabled = true;

                                    print("Char_Hair " + SingletonClass.GetInstance().typeofcharacter + " Name: " + child.gameObject.name);
                                    if (maskTexture != null)
                                    {
                                        maintexture = CombineTextures(maintexture, maskTexture);
                                    }
                                    child.renderer.material.mainTexture = maintexture;
                                }

                            }
                        }

                    }
                }
            }
            else if (SingletonClass.GetInstance().typeofcharacter > 4)
            {
                switch (SingletonClass.GetInstance().typeofcharacter)
                {
                    case 5: maintexture = Resources.Load<Texture2D>("Textures/Hero_african_dif"); print("5"); break;
                    case 6: maintexture = Resources.Load<Texture2D>("Textures/Hero_american_dif"); print("6"); break;
                    case 7: maintexture = Resources.Load<Texture2D>("Textures/Hero_indian_dif"); print("7"); break;
                    case 8: maintexture = Resources.Load<Texture2D>("Textures/Hero_japanese_dif"); print("8"); break;

                }

                switch (SingletonClass.GetInstance().suitid)
                {
                    case 5: suitTexture = Resources.Load<Texture2D>("Textures/hero_suit_1"); break;
                    case 6: suitTexture = Resources.Load<Texture2D>("Textures/hero_suit_2"); break;
                    case 7: suitTexture = Resources.Load<Texture2D>("Textures/hero_suit_3"); break;
                    case 8: suitTexture = Resources.Load<Texture2D>("Textures/hero_suit_4"); break;
                }

                switch (SingletonClass.GetInstance().maskid)
                {
                    case 6: maskTexture = Resources.Load<Texture2D>("Textures/hero-mask_01"); break;
                    case 7: maskTexture = Resources.Load<Texture2D>("Textures/hero-mask_02"); break;
                    case 8: maskTexture = Resources.Load<Texture2D>("Textures/hero-mask_03"); break;
                    case 9: maskTexture = Resources.Load<Texture2D>("Textures/hero-mask_04"); break;
                    case 10: maskTexture = Resources.Load<Texture2D>("Textures/hero-mask_05"); break;
                }

                if (maintexture)
                {

                    Transform[] allTransforms = GetComponentsInChildren<Transform>();
                    foreach (Transform child in allTransforms)
                    {
                        if (child.gameObject.tag == "Char_Body")
                        {

                            print("Char_Body");
                            if (suitTexture != null)
                            {
                                maintexture = CombineTextures(maintexture, suitTexture);
                            }
                            child.renderer.material.mainTexture = maintexture;
                        }

                        if (child.gameObject.tag == "Char_Hair")
                        {
                            child.gameObject.renderer.enabled = false;


                            if (SingletonClass.GetInstance().typeofcharacter == 8)
                            {
                                if (child.gameObject.name == "Hero_Japnese_hair")
                                {
                                    child.gameObject.renderer.enabled = true;
                                    print("Char_Hair " + SingletonClass.GetInstance().typeofcharacter + " Name: " + child.gameObject.name);
                                    if (maskTexture != null)
                                    {
                                        maintexture = CombineTextures(maintexture, maskTexture);
                                    }
                                    child.renderer.material.mainTexture = maintexture;
                                }
                            }
                            else if (SingletonClass.GetInstance().typeofcharacter == 5)
                            {
                                if (child.gameObject.name == "Hero_african_hair")
                                {
                                    child.gameObject.renderer.enabled = true;

                                    print("Char_Hair " + SingletonClass.GetInstance().typeofcharacter + " Name: " + child.gameObject.name);
                                    if (maskTexture != null)
                                    {
                                        maintexture = CombineTextures(maintexture, maskTexture);
                                    }
                                    child.renderer.material.mainTexture = maintexture;
                                }
                            }
                            else if (SingletonClass.GetInstance().typeofcharacter == 6 || SingletonClass.GetInstance().typeofcharacter == 7)
                            {
                                if (child.gameObject.name == "Hero_Model_American_hair")
                                {
                                    child.gameObject.renderer.enabled = true;

                                    print("Char_Hair " + SingletonClass.GetInstance().typeofcharacter + " Name: " + child.gameObject.name);
                                    if (maskTexture != null)
                                    {
                                        maintexture = CombineTextures(maintexture, maskTexture);
                                    }
                                    child.renderer.material.mainTexture = maintexture;
                                }
                            }
                        }
                    }

                    print("Updating Hero character texture" + SingletonClass.GetInstance().typeofcharacter);
                }
            }
            // Frees loaded textures that nothing references any more, such as the sources of the
            // blends.
            Resources.UnloadUnusedAssets();
        }
    }
	#endregion
	#region Movements
	
	/// <summary>
	/// True when no axis is held, and also whenever input does not count: while Down or with
	/// movements locked. Buttons are skipped, so holding a button still counts as rested.
	/// FixedUpdate needs this before it switches to idle.
	/// </summary>
	private bool isAxisRested(){
		if(currentState == PossibleStates.Down){
			return true;
		}
		
		if(UFE.config.lockMovements){
			return true;
		}
		
		foreach(InputReferences inputRef in inputController.inputReferences){
 			if(inputRef.inputType == InputType.Button){
				continue;
			}
			
			if(inputController.GetAxisRaw(inputRef) != 0){
				return false;
			}
		}
		return true;
	}
	
	/// <summary>
	/// Side check without forcing; validateRotation calls this each frame.
	/// </summary>
	private void testCharacterRotation(float rotationSpeed){
		testCharacterRotation(rotationSpeed, false);
	}
	
	/// <summary>
	/// Flips facing when the fighters cross. mirror -1 becomes 1 once this object's x passes the
	/// opponent's, and 1 becomes -1 the other way. A flip negates the rest yaw, drops hold-back
	/// blocking, turns the model 3 degrees, and resets hit box and mecanim mirroring for the player
	/// and side; with autoMirror, Legacy rigs flip by negative X scale instead. With forceMirror
	/// both checks run, so Start can settle facing from positions.
	/// </summary>
	private void testCharacterRotation(float rotationSpeed, bool forceMirror){
		if(mirror==-1 || forceMirror){
			if(transform.position.x > opponent.transform.position.x)
            {
				mirror=1;
				standardYRotation = -standardYRotation;
				potentialBlock = false;
				
				var tempRotation = character.transform.rotation.eulerAngles;
				tempRotation.y += 3f;
				character.transform.rotation = Quaternion.Euler(tempRotation);
				
				if(transform.name == "Player1")
                {
                    SingletonClass.GetInstance().player1Mirrored = true;

                    // These plain settings stay unless autoMirror is on for a non-Legacy rig,
                    // where the block below sets both back to inverted.
                    myHitBoxesScript.invertHitBoxes(false);
					myMoveSetScript.SetMecanimMirror(false);
				}
				
				if(transform.name == "Player2")
                {
                    SingletonClass.GetInstance().player2Mirrored = true;

                    myHitBoxesScript.invertHitBoxes(false);
					myMoveSetScript.SetMecanimMirror(false);
				}
				
				if(UFE.config.characterRotationOptions.autoMirror)
                {
					if(myInfo.animationType == AnimationType.Legacy)
                    {
						character.transform.localScale = new Vector3(-character.transform.localScale.x,character.transform.localScale.y,character.transform.localScale.z);
					}
					else
                    {
						myHitBoxesScript.invertHitBoxes(true);
						myMoveSetScript.SetMecanimMirror(true);
					}
				}
			}
		}
		
		if(mirror==1 || forceMirror){
			if(transform.position.x < opponent.transform.position.x){
				mirror=-1;
				standardYRotation = -standardYRotation;
				potentialBlock = false;

				var tempRotation = character.transform.rotation.eulerAngles;
				tempRotation.y -= 3f;
				character.transform.rotation = Quaternion.Euler(tempRotation);
				
				if(UFE.config.characterRotationOptions.autoMirror){
					if(myInfo.animationType == AnimationType.Legacy){
						character.transform.localScale = new Vector3(-character.transform.localScale.x,character.transform.localScale.y,character.transform.localScale.z);
					}else{
						// Here the autoMirror step runs first, and the per-player block below
						// inverts both again, so the per-player setting is what remains.
						myHitBoxesScript.invertHitBoxes(false);
						myMoveSetScript.SetMecanimMirror(false);
					}
				}
				
				if(transform.name == "Player1"){
                    SingletonClass.GetInstance().player1Mirrored = false;


					myHitBoxesScript.invertHitBoxes(true);
					myMoveSetScript.SetMecanimMirror(true);
				}
				
				if(transform.name == "Player2"){
                    SingletonClass.GetInstance().player2Mirrored = false;
					
					myHitBoxesScript.invertHitBoxes(true);
					myMoveSetScript.SetMecanimMirror(true);
				}
			}
		}
		// Turns the model a fraction Time.deltaTime * rotationSpeed of the way to the rest yaw
		// each call, so the turn slows as it closes.
		character.transform.rotation = Quaternion.Slerp(character.transform.rotation, Quaternion.AngleAxis(standardYRotation, Vector3.up), Time.deltaTime*rotationSpeed);
	}
	
	/// <summary>
	/// Snaps straight to the rest yaw, without the Slerp, unless knocked down; used while airborne,
	/// frozen or mid-move so the model cannot drift during them.
	/// </summary>
	private void fixCharacterRotation(){
		if(currentState == PossibleStates.Down){
			return;
		}
			
		if(character.transform.rotation != Quaternion.AngleAxis(standardYRotation, Vector3.up)){
			character.transform.rotation = Quaternion.AngleAxis(standardYRotation, Vector3.up);
		}
	}
	
	/// <summary>
	/// Decides each frame whether the fighter may turn. It first snaps to the rest yaw when
	/// airborne, frozen or mid-move, then returns early when frozen, Down, in a move without
	/// autoCorrect, or in the jump, stun, block and idle cases the rotation options rule out. Only
	/// if none apply does the side check run.
	/// </summary>
	private void validateRotation(){
		if(!myPhysicsScript.IsGrounded() || myPhysicsScript.freeze || currentMove != null){
			fixCharacterRotation();
		}
		
		if(myPhysicsScript.freeze){
			return;
		}
		
		if(currentState == PossibleStates.Down){
			return;
		}
					
		if(currentMove!=null && !currentMove.autoCorrect){
			return;
		}
		
		if(myPhysicsScript.IsJumping() && !UFE.config.characterRotationOptions.rotateWhileJumping){
			return;
		}
		
		if(stunned && !UFE.config.characterRotationOptions.fixRotationWhenStunned){
			return;
		}
		
		if(isBlocking && !UFE.config.characterRotationOptions.fixRotationWhenBlocking){
			return;
		}
		
		if(myMoveSetScript.IsAnimationPlaying("idle") && UFE.config.characterRotationOptions.rotateOnMoveOnly){
			return;
		}
		
		testCharacterRotation(UFE.config.characterRotationOptions.rotationSpeed);
	}


    #endregion
    #region IntroFightGo

    /// <summary>
    /// Countdown step, advanced by each run of CountStrats and never reset.
    /// </summary>
    int startcount = 0;
    /// <summary>
    /// One countdown step: waits a second, then shows 3, 2, 1 or Go for steps 1 to 4 and asks
    /// callBackCountStrarts for another run. Step 5 shows nothing and ends the chain, so the chain
    /// lasts about five seconds; Update schedules startFight 6 seconds after starting it.
    /// </summary>
    IEnumerator CountStrats()
    {
        startcount++;
        yield return new WaitForSeconds(1);
        if (startcount == 1)
        {
            startGoText.Text = "3";
        }
        else if (startcount == 2)
        {
            startGoText.Text = "2";
        }
        else if (startcount == 3)
        {
            startGoText.Text = "1";
        }
        else if (startcount == 4)
        {
            startGoText.Text = "Go";
        }

        print(" CountStrats " + startcount);
        callBackCountStrarts();
    }


    /// <summary>
    /// Stops the named coroutine, whose calling run is already at its end, and starts another run
    /// until startcount reaches 5.
    /// </summary>
    void callBackCountStrarts()
    {
        StopCoroutine("CountStrats");
        if (startcount < 5)
        {
            StartCoroutine("CountStrats");
        }
    }

    /// <summary>
    /// Invoked 6 seconds after the round message: ends the countdown, shows the round alert,
    /// unlocks inputs and movement, starts the timer, and on Player1 makes the first AI decision,
    /// which keeps rescheduling itself through getNextAIMove.
    /// </summary>
    void startFight()
    {
        StopCoroutine("CountStrats");
        DestroyObject(StartGo);
        print("Start Game Now ");
        UFE.FireAlert(SetStringValues(UFE.config.selectedLanguage.round, myInfo), null);

        UFE.config.lockInputs = false;
        UFE.config.lockMovements = false;
        UFE.PlayTimer();
        if (this.gameObject.name == "Player1")
        {
            checkForNewState();
        }
    }

    #endregion
	#region Inputs
	
	private bool testMoveExecution(ButtonPress buttonPress, bool inputUp){
		return testMoveExecution(new ButtonPress[]{buttonPress}, inputUp);
	}
	
	/// <summary>
	/// Asks the move set for a move matching these presses given currentMove. If nothing runs or
	/// the current move is cancelable the match starts at once; otherwise it stays in storedMove
	/// for storedExecutionDelay seconds so Update can run it when a cancel window opens. True means
	/// a move was started or queued, and callers stop reading input for the frame.
	/// </summary>
	private bool testMoveExecution(ButtonPress[] buttonPresses, bool inputUp){
		storedMove = myMoveSetScript.GetMove(buttonPresses, 0, currentMove);
		
		if(currentMove==null || currentMove.cancelable){
			if(storedMove != null){
				currentMove = storedMove;
				storedMove = null;
				return true;
			}
		}
		
		if(storedMove!=null){
			storedMoveTime = UFE.config.storedExecutionDelay;
			return true;
		}
		
		return false;
	}
	
	/// <summary>
	/// Keeps Update from starting a second ReleasePlayer while one is waiting.
	/// </summary>
	private bool isCalledReleasePlayer = false;
	
	/// <summary>
	/// Ends a Player1 block 0.3 seconds after it starts, through CheckBlocking(false), which leaves
	/// it on while Player1 is block-stunned.
	/// </summary>
	IEnumerator ReleasePlayer()
	{
		yield return new WaitForSeconds(0.3f);
		isCalledReleasePlayer = false;
		CheckBlocking(false);
	}

    /// <summary>
    /// Start offset given to the last move's animation.
    /// </summary>
    float temp_normalizedTimeConv;
    /// <summary>
    /// Set by jumpAndAttack.
    /// </summary>
    public bool isJumpAttack = false;
    /// <summary>
    /// Runs every frame for both players in this order: Player1 block release, pause, prop
    /// lighting, Player2 prop taps, Player1 AI walking, head look, time over on Player1, rotation
    /// and the move queue, the round announcement, then input. The input part returns at the first
    /// move it starts or queues, so one move decision is made per frame at most.
    /// </summary>
    void Update ()
	{
		if(this.gameObject.name == "Player1" && isBlocking && !isCalledReleasePlayer)
		{
			isCalledReleasePlayer = true;
			StartCoroutine("ReleasePlayer");
		}


        // Everything below stops while paused, including prop timing and time over.
        if (SingletonClass.Instance.gamePause)
        {
            return;
        }

        // Lights the next prop outline once the round timer reaches timetoEnableProp, unless a tap
        // is pending or the round has ended; both player scripts run this against the same
        // singleton state.
        if (!isTapedThrowProp && !isRoundEnd && UFE.GetTimer() <= gameManager.timetoEnableProp && UFE.GetTimer() > 0)
        {
            foreach (Transform child in Props_Outline_Obj)
            {
                // For each outline child, look for a listed prop with the same tag that is not
                // already lit; the table is passed over unless it is the only prop left in the
                // list.
                for (int i = 0; i < gameManager.propObjsList.Count; i++)
                {
                    if (child.tag != gameManager.enabledPropTag)
                    {
                        if (child.tag == gameManager.propObjsList[i].gameObject.tag)
                        {
                            if (child.tag == "table" && gameManager.propObjsList.Count != 1)
                            {
                                continue;
                            }
                            child.gameObject.SetActive(true);
                            Blink blink = child.gameObject.GetComponent("Blink") as Blink;
                            blink.enabled = true;

                            // Records the lit prop and moves the next lighting time down one
                            // spacing, e.g. from 80 to 60 with a spacing of 20.
                            gameManager.enabledPropTag = child.tag;
                            isPropEnabled = true;
                            giveabreak = true;

                            // The AI's throw delay is measured from this timer value.
                            timetoAIEnableProp = gameManager.timetoEnableProp;

                            gameManager.timetoEnableProp = gameManager.timetoEnableProp - timefornextPropEnable;
                            break;
                        }
                    }
                }
                if (giveabreak)
                {
                    giveabreak = false;
                    break;
                }
            }

            // The matching scene prop gets a BoxCollider so the tap raycast can hit it.
            foreach (Transform child in Props_Obj)
            {
                if (child.tag == gameManager.enabledPropTag && gameManager.propObjsList.Count > 0)
                {
                    child.gameObject.AddComponent("BoxCollider");
                    break;
                }
            }
        }
               
        // Player2 may tap a prop while the opponent's life ratio is above 0.001; the raycast also
        // needs Player2 standing and no tap pending.
        if (gameObject.name == "Player2" && !isRoundEnd && Input.GetMouseButtonDown(0) && (opInfo.currentLifePoints / opInfo.lifePoints) > 0.001f)
        {
            RaycastHit hit;
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			if (Physics.Raycast(ray, out hit, Mathf.Infinity, propsLayer.value) && currentState == PossibleStates.Stand && tappedPropTag == string.Empty)
	  		{
                isTapedThrowProp = true;
                tappedPropTag = hit.transform.gameObject.tag;
                prop_2d_image = hit.transform.gameObject;
                Debug.DrawLine (ray.origin, hit.point,Color.red);
                Debug.Log (" --RayCast-->> " + tappedPropTag);
                isPropEnabled = false;
	        }
        }

        // Player1's AI walking, each frame while the timer runs and Player1 is alive; the distance
        // is shared through gameManager for checkForNewState and jumpAndWalk.
        if (gameObject.name == "Player1" && UFE.GetTimer() >= 0 && !isDead)
        {
            float distance = Vector3.Distance(opponent.transform.position, this.gameObject.transform.position);
            gameManager.distanceBtwPlayers = distance;

            // InverseTransformPoint puts the opponent in this object's local space; a local x of
            // zero or more counts as on the right.
            Vector3 delta3D = this.gameObject.transform.InverseTransformPoint(opponent.transform.position);
            bool isOpponentOnRight = false;
            if (delta3D.x < 0)
            {
                isOpponentOnRight = false;
            }
            else
            {
                isOpponentOnRight = true;
            }

            // A knocked-down AI drops any walking it was doing.
            if (currentState == PossibleStates.Down)
            {
                AIState = AIStates.kIdle;
            }

            if (!isRoundEnd)
            {
                // Walks in while farther than distanceBtwPlayers, or away when told to but no
                // farther than maxDistanceBtwPlayers, within the stage boundaries; going by the
                // boundary checks, Move(-1, 1) heads to the right boundary and Move(-1, -1) to the
                // left.
                if (distance > distanceBtwPlayers && isOpponentOnRight && AIState == AIStates.kMoveTowardsPlayer)
                {
                    if (transform.localPosition.x < UFE.config.selectedStage.rightBoundary)
                    {
                        myPhysicsScript.Move(-1, 1);
                    }
                }
                else if (isOpponentOnRight && AIState == AIStates.kMoveAwayFromPlayer)
                {
                    if (transform.localPosition.x > UFE.config.selectedStage.leftBoundary && distance < maxDistanceBtwPlayers)
                    {
                        myPhysicsScript.Move(-1, -1);
                    }
                }

                if (distance > distanceBtwPlayers && isOpponentOnRight == false && AIState == AIStates.kMoveTowardsPlayer)
                {
                    if (transform.localPosition.x > UFE.config.selectedStage.leftBoundary)
                    {
                        myPhysicsScript.Move(-1, -1);
                    }
                }
                else if (isOpponentOnRight == false && AIState == AIStates.kMoveAwayFromPlayer)
                {
                    if (transform.localPosition.x < UFE.config.selectedStage.rightBoundary && distance < maxDistanceBtwPlayers)
                    {
                        myPhysicsScript.Move(-1, 1);
                    }
                }
            }

            // Getting inside the close range ends an approach.
            if (AIState == AIStates.kMoveTowardsPlayer && distance < distanceBtwPlayers)
            {
                AIState = AIStates.kIdle;
            }
            // Whatever the AI state, closer than minDistanceBtwPlayers pushes Player1 away: at 2.5
            // units with the opponent on the right it walks left.
            if (!isRoundEnd)
            {
                if (isOpponentOnRight && distance < minDistanceBtwPlayers)
                {
                    if (transform.localPosition.x > UFE.config.selectedStage.leftBoundary)
                    {
                        myPhysicsScript.Move(-1, -1);
                    }
                }
                else if (isOpponentOnRight == false && distance < minDistanceBtwPlayers)
                {
                    if (transform.localPosition.x < UFE.config.selectedStage.rightBoundary)
                    {
                        myPhysicsScript.Move(-1, 1);
                    }
                }
            }
        }


        // Uses opHitBoxesScript, which FixedUpdate fills on its first run.
        if (headLookScript != null){
			headLookScript.target = opHitBoxesScript.getPosition(myInfo.headLook.target);
		}
		
		// Time over is handled by Player1, once, since lockMovements is set right away. The larger
		// life fraction wins and equal fractions give a new round. E.g. Player1 at 400/1000 = 0.4
		// and Player2 at 600/1000 = 0.6: opPercentLife is higher, so EndRound runs here, on the
		// losing side.
		if(UFE.GetTimer() <= 0 && !UFE.config.lockMovements && gameObject.name == "Player1"){
			float opPercentLife = opInfo.currentLifePoints / opInfo.lifePoints;
			float myPercentLife = myInfo.currentLifePoints  / myInfo.lifePoints;
			
			UFE.PauseTimer();
			UFE.config.lockMovements = true;
			UFE.config.lockInputs = true;
            UFE.FireAlert(SetStringValues(UFE.config.selectedLanguage.timeOver, opInfo), null);

            UFE.PlaySound(UFE.config.announcerOptions.timeOver);

            // The pause button is hidden once the round is decided.
            pausebutton = GameObject.FindGameObjectWithTag("Pause");
            if (pausebutton)
            {
                pausebutton.SetActive(false);
            }

            if (opPercentLife > myPercentLife) {
				StopCoroutine("getNextAIMove");
                isRoundEnd = true;
                print("111<<<------ End Round ------>>> ");
                Invoke("EndRound", 3);

			} else if (opPercentLife == myPercentLife) {
                print("111<<<------ New Round ------>>> ");
				Invoke("NewRound", 3);
			}else{
				StopCoroutine("getNextAIMove");	
                isRoundEnd = true;
                print("333<<<------ End Round ------>>> ");
				opControlsScript.Invoke("EndRound", 3);
            }
		}
		
		// From here on both players handle rotation and moves.
		validateRotation();
		// The queue timer stops while frozen by a hit pause or camera move.
		if(!myPhysicsScript.freeze && storedMoveTime>0){
			storedMoveTime-= Time.deltaTime;
		}
		
		// NoQueue drops stored moves at once; other types drop them once their time has run out.
		if(UFE.config.moveStorageType == MoveQueueType.NoQueue || storedMoveTime<0){
			storedMoveTime = 0;
			storedMove = null;
		}
		
		// While a move runs with nothing queued, its follow-up from the move set, if any, is
		// queued so it can chain.
		if(currentMove!=null && storedMove==null){
			storedMove = myMoveSetScript.GetNextMove(currentMove);
		}
		
		// Runs a queued move once the current one is cancelable. With CancelMoves it qualifies
		// only if a cancelable frame link lists it by name, and then starts at that link's
		// nextMoveStartupFrame - 1; with QueueAnyMove it always qualifies. The current move is
		// ended either way, and the queued one starts only if its possibleStates include the
		// current state. The frame ends here.
		if(currentMove==null || currentMove.cancelable){
			if(storedMove != null && !myPhysicsScript.freeze){
                bool execStored = false;
				if(currentMove!=null && UFE.config.moveStorageType == MoveQueueType.CancelMoves){
					foreach(FrameLink frLink in currentMove.frameLinks){
						if(frLink.cancelable){
							foreach(MoveInfo nextMove in frLink.linkableMoves){
								if(storedMove.name == nextMove.name){
									storedMove.overrideStartupFrame = frLink.nextMoveStartupFrame - 1;
									execStored = true;
								}
							}
						}
					}
				}else if(UFE.config.moveStorageType == MoveQueueType.QueueAnyMove){
					execStored = true;
				}
				
				KillCurrentMove();
                if (execStored && Array.IndexOf (storedMove.possibleStates, currentState) != -1) {
					currentMove = storedMove;
				}
				
				storedMove = null;
				return;
			}
		}
        
        // Announces the round once, on Player1, after both intros: the round alert with a sound
        // for rounds 1, 2, 3 or later, or the final-round alert once currentRound reaches
        // totalRounds. It then starts the countdown and schedules startFight.
        if (!roundMsgCasted && introPlayed && opControlsScript.introPlayed && this.gameObject.name == "Player1") {
			UFE.FireRoundBegins(UFE.config.currentRound);
			
			if(UFE.config.currentRound<UFE.config.roundOptions.totalRounds){
                UFE.FireAlert(SetStringValues(UFE.config.selectedLanguage.round, myInfo), null);
					
				if(UFE.config.currentRound==1){
					UFE.PlaySound(UFE.config.announcerOptions.round1);
				}
				
				if(UFE.config.currentRound==2){
					UFE.PlaySound(UFE.config.announcerOptions.round2);
				}
				
				if(UFE.config.currentRound==3){
					UFE.PlaySound(UFE.config.announcerOptions.round3);
				}
				
				if(UFE.config.currentRound>3){
					UFE.PlaySound(UFE.config.announcerOptions.otherRounds);
				}
			}else{
                UFE.FireAlert(SetStringValues(UFE.config.selectedLanguage.finalRound, myInfo), null);
                UFE.PlaySound(UFE.config.announcerOptions.finalRound);
			}
            
            print(" Waiting to start game ");
            Debug.Log("Totaal Level Unlocked" + gameManager.unLockLevels);
            roundMsgCasted = true;
            StartCoroutine("CountStrats");
            Invoke("startFight", 6);
		}

        // No input is read until both intros are done.
        if (!introPlayed || !opControlsScript.introPlayed) {
			return;
		}

        // The locks stay set until startFight clears them, so input waits for the countdown unless
        // allowMovement is on.
        if (UFE.config.lockInputs && !UFE.config.roundOptions.allowMovement)
        {
			return;
		}
		
		if(UFE.config.lockMovements){
			return;
		}

 		// Input loop. Each input reference is an axis or a button, and its heldDown time tells a
 		// first press (0) from a hold and drives charge moves.
 		foreach(InputReferences inputRef in inputController.inputReferences){
			
			//Reset positions
			if(inputRef.engineRelatedButton == ButtonPress.Down || inputRef.engineRelatedButton == ButtonPress.Up){
				// A released vertical axis puts a grounded, unhit, unstunned fighter back in
				// Stand.
				if(inputController.GetAxisRaw(inputRef) == 0.0f){
					if(myPhysicsScript.IsGrounded() && !myHitBoxesScript.isHit && !stunned){
						currentState = PossibleStates.Stand;
					}
				}
			}
			
			// An axis just released after a hold drops hold-back blocking, tries a charge move
			// when held at least chargeTiming seconds, and clears the hold time.
			if(inputRef.inputType != InputType.Button && inputRef.heldDown > 0.0f && inputController.GetAxisRaw(inputRef) == 0.0f){
				if(inputRef.engineRelatedButton == ButtonPress.Back && UFE.config.blockOptions.blockType == BlockType.HoldBack){
					print (" potentialBlock = false; ");
					potentialBlock = false;
				}
				
				if(inputRef.heldDown >= myInfo.chargeTiming){
					storedMove = myMoveSetScript.GetMove(new ButtonPress[]{inputRef.engineRelatedButton}, inputRef.heldDown, currentMove, true);
				}
				
				inputRef.heldDown = 0;
				
				if(currentMove==null || currentMove.cancelable){
					if(storedMove != null){
						currentMove = storedMove;
						storedMove = null;
						return;
					}
				}
				
				if(storedMove!=null){
					storedMoveTime = UFE.config.storedExecutionDelay;
					return;
				}
			}


            // A tapped prop starts the throw: GetMove gets Button10 in the first slot of the press
            // array, and isThrowMoveforPlayer2 is set on the singleton only around that call. The
            // result replaces currentMove without the cancel check.
            if (isTapedThrowProp)
            {
                isTapedThrowProp = false;
                gameManager.isThrowMoveforPlayer2 = true;
                ButtonPress[] throwButtons = new ButtonPress[10];
                throwButtons[0] = ButtonPress.Button10;
                storedMove = myMoveSetScript.GetMove(throwButtons, 0, currentMove);
                currentMove = storedMove;
                storedMove = null;
                gameManager.isThrowMoveforPlayer2 = false;
                return;
            }

			// On release of this input, a charge move fires when held at least chargeTiming
			// seconds; the hold time resets.
			if(inputController.GetButtonUp(inputRef)){
				if(inputRef.heldDown >= myInfo.chargeTiming){
					storedMove = myMoveSetScript.GetMove(new ButtonPress[]{inputRef.engineRelatedButton}, inputRef.heldDown, currentMove, true);
				}
				
				inputRef.heldDown = 0;
				
				if(currentMove==null || currentMove.cancelable){
					if(storedMove != null){
						currentMove = storedMove;
						storedMove = null;
						return;
					}
				}
				
				if(storedMove!=null){
					storedMoveTime = UFE.config.storedExecutionDelay;
					return;
				}
			}
			
			// No further input while a jump take-off is pending.
			if(myPhysicsScript.isTakingOff){
				return;
			}
			
			// Held axis. Horizontal input maps to Forward or Back by mirror, so with mirror 1
			// pushing right is Back. The first frame tries a move, then the hold time grows and a
			// free standing fighter walks.
			if(inputRef.inputType != InputType.Button && inputController.GetAxisRaw(inputRef) != 0.0f && !isRoundEnd){
				if(inputRef.inputType == InputType.HorizontalAxis){
					if(inputController.GetAxisRaw(inputRef) > 0){
						if(mirror == 1){
							inputRef.engineRelatedButton = ButtonPress.Back;
						}else{
							inputRef.engineRelatedButton = ButtonPress.Foward;
						}
						
						if(inputRef.heldDown == 0){
							if(testMoveExecution(inputRef.engineRelatedButton, false)){
								return;
							}
						}
						
						inputRef.heldDown += Time.deltaTime;
						
						if(currentState == PossibleStates.Stand && !isBlocking && !stunned && !blockStunned && currentMove == null){
							myPhysicsScript.Move(-mirror, inputController.GetAxisRaw(inputRef));
						}
					}
					
					if(inputController.GetAxisRaw(inputRef) < 0){
						if(mirror == 1){
							inputRef.engineRelatedButton = ButtonPress.Foward;
						}else{
							inputRef.engineRelatedButton = ButtonPress.Back;
						}
						
						if(inputRef.heldDown == 0){
							if(testMoveExecution(inputRef.engineRelatedButton, false)){
								return;
							}
						}
						
						inputRef.heldDown += Time.deltaTime;
						
						if(currentState == PossibleStates.Stand && !isBlocking && !stunned && !blockStunned && currentMove == null){
							myPhysicsScript.Move(mirror, inputController.GetAxisRaw(inputRef));
						}
					}
					
					// With HoldBack blocking, holding back arms potentialBlock; CheckBlocking
					// needs it when an attack's blockable area reaches this fighter.
					if(inputRef.engineRelatedButton == ButtonPress.Button5 || inputRef.engineRelatedButton == ButtonPress.Back){
						if(UFE.config.blockOptions.blockType == BlockType.HoldBack){
							potentialBlock = true;
						}
					}
					
					// A first-frame tap in the configured parry direction opens the parry window
					// when no move, block or stun is in the way.
					if((inputRef.engineRelatedButton == ButtonPress.Back && UFE.config.blockOptions.parryType == ParryType.TapBack)||
						(inputRef.engineRelatedButton == ButtonPress.Foward && UFE.config.blockOptions.parryType == ParryType.TapForward)
					){
						if(potentialParry == 0){
							if(inputRef.heldDown == 0){
								if(currentMove==null){
									if(!isBlocking && !stunned && !blockStunned){
                                        print("Test Execution 2 3");
                                        potentialParry = UFE.config.blockOptions.parryTiming;
									}
								}
							}
						}
					}
				}else{
					// Up: an airborne fighter with multiJumps above 1 jumps again, then a move is
					// tried on the first frame. A free standing fighter starts a take-off whose
					// clip is sped to fit jumpDelay frames, and Jump is invoked after that delay.
					if(inputController.GetAxisRaw(inputRef) > 0){
						inputRef.engineRelatedButton = ButtonPress.Up;
						
						if(inputRef.heldDown == 0){
							if(!myPhysicsScript.IsGrounded()){
								if(myInfo.physics.multiJumps > 1){
									myPhysicsScript.Jump();
								}
							}							
							
							if(inputRef.heldDown == 0){
								if(testMoveExecution(inputRef.engineRelatedButton, false)){
									return;
								}
							}
						}
						
						if(currentMove == null && currentState == PossibleStates.Stand && !isBlocking && !stunned && !blockStunned){
                            print("Jump Up TakingOfff " + currentState);
                            myPhysicsScript.isTakingOff = true;
							myPhysicsScript.updateCurrentAirJumps = 0;
							
							// Delay in seconds, e.g. jumpDelay 6 at fps 60 gives 0.1 s; the
							// take-off clip is sped by its length over this.
							float waitForJump = (float)myInfo.physics.jumpDelay/(float)UFE.config.fps;
							if(myMoveSetScript.AnimationExists(myMoveSetScript.basicMoves.takeOff.name)){
								myMoveSetScript.PlayBasicMove(myMoveSetScript.basicMoves.takeOff);
								myMoveSetScript.SetAnimationSpeed(myMoveSetScript.basicMoves.takeOff.name, myMoveSetScript.GetAnimationLengh(myMoveSetScript.basicMoves.takeOff.name)/waitForJump);
							}
							myPhysicsScript.Invoke("Jump", waitForJump);
							return;
						}
						
						if(myPhysicsScript.isTakingOff){
							return;
						}
						
						inputRef.heldDown += Time.deltaTime;
						
					}else if(inputController.GetAxisRaw(inputRef) < 0){
						inputRef.engineRelatedButton = ButtonPress.Down;
						
						if(inputRef.heldDown == 0){
							if(testMoveExecution(inputRef.engineRelatedButton, false)){
								return;
							}
						}
						
						inputRef.heldDown += Time.deltaTime;
						
						if(myPhysicsScript.IsGrounded() && currentMove == null && !stunned && !blockStunned){
							currentState = PossibleStates.Crouch;
							
							if(!myMoveSetScript.IsAnimationPlaying(myMoveSetScript.basicMoves.crouching.name)){
								if(!isBlocking && !myMoveSetScript.IsAnimationPlaying(myMoveSetScript.basicMoves.crouching.name))
                                {
                                    print("131313 calling BasicMove " + transform.name);
                                    myMoveSetScript.PlayBasicMove(myMoveSetScript.basicMoves.crouching);
								}
								
								if(isBlocking && !myMoveSetScript.IsAnimationPlaying(myMoveSetScript.basicMoves.blockingCrouchingPose.name)){
                                    print("141414 calling BasicMove " + transform.name);
                                    myMoveSetScript.PlayBasicMove(myMoveSetScript.basicMoves.blockingCrouchingPose);
								}
							}
						}
					}
				}
				
				// A direction plus a newly pressed button can form a two-input move, which starts
				// at once if the current move allows it.
				foreach(InputReferences input in inputController.inputReferences){
					if(input.inputType == InputType.Button){
						if(inputController.GetButtonDown(input)){
							storedMove = myMoveSetScript.GetMove(new ButtonPress[]{inputRef.engineRelatedButton, input.engineRelatedButton}, 0, currentMove, false, true);
							if(currentMove==null || currentMove.cancelable){
								if(storedMove != null){
									currentMove = storedMove;
									storedMove = null;
									return;
								}
							}
						}
					}
				}
			}
			
			// Buttons, while inputs are unlocked.
			if(inputRef.inputType == InputType.Button && !UFE.config.lockInputs){
				if(inputController.GetButton(inputRef)){
					// Holding a block button puts a free standing Player2 into a block.
					if(gameObject.name == "Player2"){
						if(myMoveSetScript.CompareBlockButtons(inputRef.engineRelatedButton) && !stunned && !blockStunned && currentState == PossibleStates.Stand){
							potentialBlock = true;
							CheckBlocking(true);
						}
					}
					
					// A parry button on its first frame opens the parry window if nothing else is
					// going on.
					if(inputRef.heldDown == 0 && potentialParry == 0 && currentMove == null && myMoveSetScript.CompareParryButtons(inputRef.engineRelatedButton)){
						if(!isBlocking && !stunned && !blockStunned){
							potentialParry = UFE.config.blockOptions.parryTiming;
						}
					}
					
					inputRef.heldDown += Time.deltaTime;

					// Within plinkingDelay of holding this button, pressing a second button forms
					// a two-button move that ends whatever is running.
					if(inputRef.heldDown <= UFE.config.plinkingDelay){
						foreach(InputReferences input in inputController.inputReferences){
							if(input!=inputRef && inputController.GetButtonDown(input)){
								storedMove = myMoveSetScript.GetMove(new ButtonPress[]{inputRef.engineRelatedButton, input.engineRelatedButton}, 0, currentMove, false, true);
								if(storedMove!=null){
									KillCurrentMove();
									currentMove = storedMove;
									storedMove = null;
									return;
								}
							}
						}
					}
					
					// After that window a two-button move only starts if the current move can be
					// cancelled.
					foreach(InputReferences input in inputController.inputReferences){
						if(input!=inputRef && input.inputType == InputType.Button && inputController.GetButtonDown(input)){
							storedMove = myMoveSetScript.GetMove(new ButtonPress[]{inputRef.engineRelatedButton, input.engineRelatedButton}, 0, currentMove, false, true);

                            if (currentMove==null || currentMove.cancelable){
								if(storedMove != null){
									currentMove = storedMove;
									storedMove = null;
                                    
											return;
								}
							}
						}
					}
				}
				
				// New press: first a 1-99 roll against blockingPercentage sets the opponent's
				// isBlocking (block buttons never set it), then the single-button move is started
				// or queued.
				if(inputController.GetButtonDown(inputRef)){

                    int random = UnityEngine.Random.Range(1, 100);


                    if (random < blockingPercentage && !myMoveSetScript.CompareBlockButtons(inputRef.engineRelatedButton))
                    {
                        opControlsScript.isBlocking = true;

                    }
                    else
                    {
                        opControlsScript.isBlocking = false;


                    }

					storedMove = myMoveSetScript.GetMove(new ButtonPress[]{inputRef.engineRelatedButton}, 0, currentMove);
					
                    if(storedMove != null){
						if(currentMove == null || currentMove.cancelable){
							if(storedMove != null){
								currentMove = storedMove;
								storedMove = null;
								return;
							}
						}

						if(storedMove!=null){
							storedMoveTime = UFE.config.storedExecutionDelay;
							return;
						}
					}
				}
				
				// Release: tries a move bound to letting the button go; for Player2 a released
				// block button ends the block and removes its effect.
				if(inputController.GetButtonUp(inputRef)){
					storedMove = myMoveSetScript.GetMove(new ButtonPress[]{inputRef.engineRelatedButton}, 0, currentMove, true);
					if(currentMove==null || currentMove.cancelable){
						if(storedMove != null){
							currentMove = storedMove;
							storedMove = null;
						}
					}
					
					if(storedMove!=null){
						storedMoveTime = UFE.config.storedExecutionDelay;
						return;
					}
					
					if(storedMove!=null){
						storedMoveTime = UFE.config.storedExecutionDelay;
						return;
					}
					
					if(gameObject.name == "Player2"){
						if(myMoveSetScript.CompareBlockButtons(inputRef.engineRelatedButton)){
							potentialBlock = false;
							CheckBlocking(false);
							BlockEffect(false);
						}
					}
				}
			}
		}
	}
	
	#endregion
	
	/// <summary>
	/// Advances this fighter by one physics step: caches the opponent on the first run, starts
	/// intros, returns to idle when free, pushes overlapping bodies apart, and runs the current
	/// move's frame events and hit checks. It then handles shake, the parry window, pull-in, forces
	/// and stun, and Player2's coin achievements.
	/// </summary>
	private void FixedUpdate () {
		if (gameManager.gamePause)
		{
			return;
		}
		
		// First run only: by now the opponent has built its character, so its components can be
		// cached.
		if(opHitBoxesScript == null){
			if(opControlsScript==null){
				opControlsScript = opponent.GetComponent<ControlsScript>();
			}
			 
			opPhysicsScript = opponent.GetComponent<PhysicsScript>();
			opHitBoxesScript = opponent.GetComponentInChildren<HitBoxesScript>();
			opInfo = opControlsScript.myInfo;


            // When both sides use the same character, Player2 is tinted with the alternative
            // colour.
            if (myInfo.enableAlternativeColor && gameObject.name == "Player2" && character.name == opControlsScript.character.name){
				Renderer[] renders = character.GetComponentsInChildren<Renderer>();
				foreach(Renderer render in renders){
					render.material.color = myInfo.alternativeColor;
				}
			}
			
			// Saves each renderer's shader and colour for HighlightOn to restore.
			Renderer[] allRenders = character.GetComponentsInChildren<Renderer>();
			List<Shader> tempShaders = new List<Shader>();
			List<Color> tempColors = new List<Color>();
			foreach(Renderer render in allRenders){
				if(render.material.HasProperty("color") && render.material.HasProperty("shader")){
					tempShaders.Add(render.material.shader);
					tempColors.Add(render.material.color);
				}
			}
			normalShaders = tempShaders.ToArray();
			normalColors = tempColors.ToArray();
			
			myMoveSetScript.PlayBasicMove(myMoveSetScript.basicMoves.idle);
		}
		
		// Any running move closes the parry window.
		if(currentMove!=null){
			potentialParry = 0;
		}
         
        //play intro
        if (gameObject.name == "Player1" && !introPlayed && currentMove == null)
        {
            // Player1's intro starts first; the branch below holds Player2 until Player1's
            // introPlayed is set. With no intro move the flag is set at once.
            currentMove = myMoveSetScript.GetIntro();
            if (currentMove == null)
            {
                introPlayed = true;
            }
            else
            {
                currentMove.currentFrame = 0;
            }
        }
        else if (gameObject.name == "Player2" && !introPlayed && opControlsScript.introPlayed && currentMove == null)
        {
            currentMove = myMoveSetScript.GetIntro();
            if (currentMove == null)
            {
                introPlayed = true;
            }
            else
            {
                currentMove.currentFrame = 0;
            }
        }


        // Keeps the model on this object's origin unless the move uses root motion.
        if (ignoreAnimationTransform){
			if(currentMove==null || !currentMove.applyRootMotion){
				character.transform.localPosition = new Vector3(0,0,0);
			}
		}
		
		// Returns to idle only when every condition shows the fighter free and not already idling;
		// with AutoBlock this also arms blocking.
		if(!myPhysicsScript.freeze && !isDead && !stunned && introPlayed && myPhysicsScript.IsGrounded() && !myPhysicsScript.IsMoving() && currentMove==null && !myMoveSetScript.IsAnimationPlaying("idle") && !myMoveSetScript.IsAnimationPlaying("fallStraight") && isAxisRested() && !myMoveSetScript.IsAnimationPlaying("landing") && !myPhysicsScript.isTakingOff && !blockStunned && currentState!=PossibleStates.Crouch && !isBlocking){
			if(!isRoundEnd)
			    myMoveSetScript.PlayBasicMove(myMoveSetScript.basicMoves.idle);

			currentState = PossibleStates.Stand;
			
			if(UFE.config.blockOptions.blockType == BlockType.AutoBlock){
				potentialBlock = true;
			}
		}
		
		// Push-apart. testCollision gives an overlap mass, and this fighter moves 0.1 units per
		// unit of it away from the opponent; an opponent exactly at the right boundary is pushed
		// 0.2 per unit the other way. A second push of 0.5 per unit keeps centres
		// groundCollisionMass apart: with groundCollisionMass 2 at distance 1.6, this fighter
		// moves 0.5 × 0.4 = 0.2.
		if(!ignoreCollisionMass && !opControlsScript.ignoreCollisionMass){
			
			float fCollisionMass = myHitBoxesScript.testCollision(opHitBoxesScript.hitBoxes);
			if(fCollisionMass > 0){
				if(this.transform.position.x < opponent.transform.position.x){
					this.transform.Translate(new Vector3(-0.1f * fCollisionMass, 0, 0));
				}else{
					this.transform.Translate(new Vector3(0.1f * fCollisionMass, 0, 0));
				}
				
				if(opponent.transform.position.x == UFE.config.selectedStage.rightBoundary){
					opponent.transform.Translate(new Vector3(-0.2f * fCollisionMass, 0, 0));
				}
			}
			
			fCollisionMass = myInfo.physics.groundCollisionMass - Vector3.Distance(this.transform.position, opponent.transform.position);
			if(fCollisionMass > 0){
				if(this.transform.position.x < opponent.transform.position.x){
					this.transform.Translate(new Vector3(-0.5f * fCollisionMass, 0, 0));
				}else{
					this.transform.Translate(new Vector3(0.5f * fCollisionMass, 0, 0));
				}
				
				if(opponent.transform.position.x == UFE.config.selectedStage.rightBoundary){
					opponent.transform.Translate(new Vector3(-0.2f * fCollisionMass, 0, 0));
				}
			}
		}
		
		if(currentMove!=null){
			// On the first tick the clip starts at overrideStartupFrame (the link frame after a
			// cancel), air moves are counted, and gauge is added for a miss and taken for the
			// move's cost.
			if(currentMove.currentTick == 0){
				//play animation for the first move tick
				
				if(!myMoveSetScript.AnimationExists(currentMove.name)){
					Debug.LogError("Animation for move '" + currentMove.name + "' not found!");
				}
				
				if(currentMove.disableHeadLook){
					ToggleHeadLook(false);
				}
				
				if(currentState == PossibleStates.StraightJump || currentState == PossibleStates.ForwardJump || currentState == PossibleStates.BackJump){
					myMoveSetScript.totalAirMoves++;
				}
				
				float normalizedTimeConv = myMoveSetScript.GetAnimationNormalizedTime(currentMove.overrideStartupFrame, currentMove);
				
				if(currentMove.overrideBlendingIn){
					myMoveSetScript.PlayAnimation(currentMove.name, currentMove.blendingIn, normalizedTimeConv);
				}else{
					myMoveSetScript.PlayAnimation(currentMove.name, myInfo.blendingTime, normalizedTimeConv);
				}

                temp_normalizedTimeConv = normalizedTimeConv;


                currentMove.currentTick = currentMove.overrideStartupFrame;
				currentMove.currentFrame = currentMove.overrideStartupFrame;
				
				myMoveSetScript.SetAnimationSpeed(currentMove.name, currentMove.animationSpeed);
				
				if(currentMove.overrideBlendingOut){
					myMoveSetScript.overrideNextBlendingValue = currentMove.blendingOut;
				}
				
				AddGauge(currentMove.gaugeGainOnMiss);
				RemoveGauge(currentMove.gaugeUsage);
			}
			
			if (!myMoveSetScript.animationPaused){
				// currentTick grows by 1/fixedUpdateRate per step, and currentFrame moves up one
				// whenever the tick passes it, so a frame is never skipped.
				currentMove.currentTick += (1f/UFE.config.fixedUpdateRate);
				if(currentMove.currentTick > currentMove.currentFrame){
					currentMove.currentFrame++;
				}
			}
			
			// In the MorePrecision flow, the animation is scrubbed to the current frame instead of
			// playing on its own, so the visuals match frame data exactly.
			if(myInfo.animationFlow == AnimationFlow.MorePrecision && !myMoveSetScript.animationPaused){
				myMoveSetScript.SetAnimationSpeed(currentMove.name, 0);
				
				if(myInfo.animationType == AnimationType.Legacy){
					character.animation[currentMove.name].normalizedTime = myMoveSetScript.GetAnimationNormalizedTime(currentMove.currentFrame, currentMove);
				}else{
					myMoveSetScript.SetAnimationPosition(currentMove.name, myMoveSetScript.GetAnimationNormalizedTime(currentMove.currentFrame, currentMove));
				}
			}




            // Props are the projectiles, and only while the round's prop list has items. Player2
            // throws the prop it tapped and Player1 the lit one; the chosen list entry becomes the
            // prefab and its scene copy and outline are hidden. The spawned prop waits at the body
            // part's hit box until castingFrame.
            foreach (Projectile projectile in currentMove.projectiles)
            {
                if (!projectile.casted && projectile.projectilePrefab != null && gameManager.propObjsList.Count > 0)
                {
                    if (projectileObj == null)
                    {
                        if (gameObject.name == "Player2")
                        {
							GameObject tempProp = null;
                            for (int i = 0; i < gameManager.propObjsList.Count; i++)
                            {
                                if (gameManager.propObjsList[i].gameObject.tag.Equals(tappedPropTag))
                                {
                                    tempProp = gameManager.propObjsList[i].gameObject;
                                    thrownPropIndex = i;
									prop_2d_image.SetActive(false);
                                    break;
                                }
                            }

							foreach (Transform child in Props_Outline_Obj)
							{
								if(child.tag.Equals(tappedPropTag))
								{
									Blink blink = child.gameObject.GetComponent("Blink") as Blink;
									blink.enabled = false;
									child.gameObject.SetActive(false);
									break;
								}
							}
							
							if(tempProp)
							{
								projectile.projectilePrefab=tempProp.gameObject;
							}
                           
                        }
						else
                        {
                            for (int i = 0; i < gameManager.propObjsList.Count; i++)
                            {
                                if (gameManager.propObjsList[i].gameObject.tag.Equals(gameManager.enabledPropTag))
                                {
                                    projectile.projectilePrefab = gameManager.propObjsList[i].gameObject;
                                    thrownPropIndex = i;
                                    break;
                                }
                            }

                            foreach(Transform child in Props_Obj)
                            {
                                if(child.tag == gameManager.enabledPropTag)
                                {
                                    child.gameObject.SetActive(false);
                                    break;
                                }
                               
                            }

                            foreach (Transform child in Props_Outline_Obj)
                            {
                                if (child.tag.Equals(gameManager.enabledPropTag))
                                {
                                    Blink blink = child.gameObject.GetComponent("Blink") as Blink;
                                    blink.enabled = false;
                                    child.gameObject.SetActive(false);
                                    break;
                                }
                            }
                        }

                        // If several hit boxes share the body part, the last one becomes the
                        // parent.
                        projectileObj = (GameObject)Instantiate(projectile.projectilePrefab, myHitBoxesScript.getPosition(projectile.bodyPart), Quaternion.Euler(0, 0, projectile.directionAngle));
                        for (int i = 0; i < myHitBoxesScript.hitBoxes.Length; i++)
                        {
                            if (myHitBoxesScript.hitBoxes[i].bodyPart.Equals(projectile.bodyPart))
                            {
                                projectileObj.transform.parent = myHitBoxesScript.hitBoxes[i].position;
                            }
                        }
                        projectileObj.transform.localPosition = Vector3.zero;
						// tappedPropTag now holds the spawned prop's tag on either side, and the
						// lit tag is cleared so no prop reads as lit.
						isProjectileCreated = true;
                        tappedPropTag = projectileObj.tag;
                        gameManager.enabledPropTag = string.Empty;
                    }

                    // At castingFrame the prop is let go, given a ProjectileMoveScript aimed at
                    // the opponent, and removed from the prop list; its tag is cleared, and
                    // p2_prop_removed keeps it for the achievement check below.
                    if (isProjectileCreated && projectile != null && currentMove.currentFrame >= projectile.castingFrame)
                    {
                        string p2_prop_removed = projectileObj.tag;
                        isProjectilePropRemove = true;
						isProjectileCreated = false;
                        projectile.casted = true;
                        projectileObj.tag = string.Empty;
                        tappedPropTag = string.Empty;
                        projectileObj.transform.parent = null;
                        if (projectile.projectilePrefab == null)
                        {
                            continue;
                        }
                        if (projectile.projectilePrefab == null){
							Debug.LogError("Projectile prefab for move " + currentMove.moveName + " not found. Make sure you have set the prefab correctly in the Move Editor");
						}
						
						projectileObj.AddComponent("ProjectileMoveScript");
						ProjectileMoveScript projectileMoveScript = projectileObj.GetComponent<ProjectileMoveScript>();
						projectileMoveScript.data = projectile;
						projectileMoveScript.opHitBoxesScript = opHitBoxesScript;
						projectileMoveScript.opControlsScript = opControlsScript;
						projectileMoveScript.mirror = mirror;
						
						if(isProjectilePropRemove){
                            if (gameManager.propObjsList.Count > thrownPropIndex)
                            {
                                gameManager.propObjsList.RemoveAt(thrownPropIndex);
                            }
                        }
						
                        projectileObj = null;
						
                        // Achievements for Player2's throws are sent when the prop leaves the
                        // hand: one per listed prop, and HitAnyProp every time.
                        if (transform.name == "Player2")
                        {

                            if (p2_prop_removed == "pen")
                            {
                                AchievemetGameOBJ.SendMessage("AchievementUpdate", "HitwithPen");
                            }
                            else if (p2_prop_removed == "laptop")
                            {
                                AchievemetGameOBJ.SendMessage("AchievementUpdate", "HitWithLaptop");
                            }
                            else if (p2_prop_removed == "burger")
                            {
                                AchievemetGameOBJ.SendMessage("AchievementUpdate", "HitWithBurger");
                            }
                            else if (p2_prop_removed == "pizza")
                            {
                                AchievemetGameOBJ.SendMessage("AchievementUpdate", "HitWithPizza");
                            }
                            else if (p2_prop_removed == "mug")
                            {
                                AchievemetGameOBJ.SendMessage("AchievementUpdate", "HitWithMug");
                            }
                            else if (p2_prop_removed == "book")
                            {
                                AchievemetGameOBJ.SendMessage("AchievementUpdate", "HitWithBooks");
                            }
                            else if (p2_prop_removed == "vase")
                            {
                                AchievemetGameOBJ.SendMessage("AchievementUpdate", "HitWithPot");
                            }
                           
                            AchievemetGameOBJ.SendMessage("AchievementUpdate", "HitAnyProp");

                        }
                    }

                }

            }

			// Particle effects spawn once at castingFrame on the body part's hit box; stick
			// effects move to this object, and all are destroyed after their duration.
			foreach(MoveParticleEffect particleEffect in currentMove.particleEffects){
				if(!particleEffect.casted && currentMove.currentFrame >= particleEffect.castingFrame){
					if(particleEffect.particleEffect.prefab == null){
						Debug.LogError("Particle effect for move " + currentMove.moveName + " not found. Make sure you have set the prefab for this particle correctly in the Move Editor");
					}
					particleEffect.casted = true;
					
					GameObject effect = (GameObject) Instantiate(particleEffect.particleEffect.prefab, Vector3.zero, Quaternion.identity);
					Vector3 effectLocation = myHitBoxesScript.getPosition(particleEffect.particleEffect.bodyPart);
					for(int i=0;i < myHitBoxesScript.hitBoxes.Length;i++){
						if(myHitBoxesScript.hitBoxes[i].bodyPart.Equals(particleEffect.particleEffect.bodyPart)){
							effect.transform.parent = myHitBoxesScript.hitBoxes[i].position;
						}
					}
					
					effect.transform.localPosition = Vector3.zero;
					
					if(particleEffect.particleEffect.stick){
						effect.transform.parent = this.transform;
					}
					
					Destroy(effect, particleEffect.particleEffect.duration);
				}
			}
			
			// Forces are applied once at castingFrame, in the -mirror direction.
			foreach(AppliedForce appliedForce in currentMove.appliedForces){
				if(!appliedForce.casted && currentMove.currentFrame >= appliedForce.castingFrame){
					myPhysicsScript.ResetForces(appliedForce.resetPreviousHorizontal, appliedForce.resetPreviousVertical);
					myPhysicsScript.AddForce(appliedForce.force, -mirror);
					appliedForce.casted = true;
				}
			}
			
			foreach(SoundEffect soundEffect in currentMove.soundEffects){
				if(!soundEffect.casted && currentMove.currentFrame >= soundEffect.castingFrame){
					UFE.PlaySound(soundEffect.sound);
					soundEffect.casted = true;
				}
			}
			
			// From castingFrame the camera move's time counts up. On its first step the game may
			// freeze, the camera is locked to this player, and the offset and rotation are
			// mirrored by -mirror before moving it. It is released after duration if the camera is
			// free.
			foreach(CameraMovement camMove in currentMove.cameraMovements){
				if(currentMove.currentFrame >= camMove.castingFrame){
					camMove.time += Time.deltaTime;
					if(!camMove.casted){
						myPhysicsScript.freeze = camMove.freezeGame;
						opPhysicsScript.freeze = camMove.freezeGame;
						
						LockCam(camMove.animationSpeed);
						camMove.casted = true;
						camMove.position.x *= -mirror;
						
						Vector3 position = transform.TransformPoint(camMove.position);
						Vector3 rot = camMove.rotation;
						rot.y*=-mirror;
						rot.z*=-mirror;
						
						cameraScript.MoveCameraToLocation(position, rot, camMove.fieldOfView, camMove.camSpeed, this.gameObject.name);

                        print(" move camera to locations");
					}
				}
				
				if(camMove.casted && UFE.freeCamera && camMove.time >= camMove.duration){
					ReleaseCam();
				}
			}
			
			// Invincible windows hide all or the listed hit boxes from activeFramesBegin up to
			// activeFramesEnds and show them again after.
			if(currentMove.invincibleBodyParts.Length > 0){
				foreach(InvincibleBodyParts invBody in currentMove.invincibleBodyParts){
					if(currentMove.currentFrame >= invBody.activeFramesBegin && currentMove.currentFrame < invBody.activeFramesEnds){
						if(invBody.completelyInvincible){
							myHitBoxesScript.hideHitBoxes();
						}else{
							myHitBoxesScript.hideHitBoxes(invBody.hitBoxes);
						}
						
						ignoreCollisionMass = invBody.ignoreBodyColliders;
					}
					
					if(currentMove.currentFrame >= invBody.activeFramesEnds){
						if(invBody.completelyInvincible){
							myHitBoxesScript.showHitBoxes();
						}else{
							myHitBoxesScript.showHitBoxes(invBody.hitBoxes);
						}
						
						ignoreCollisionMass = false;
					}
				}
			}
			
			// While the blockable area is active and touches a free opponent, the opponent is
			// asked to block, which it does only if potentialBlock is armed; once the area ends,
			// HoldBack and AutoBlock blocks are dropped.
			if(currentMove.blockableArea.bodyPart != BodyPart.none){
				if(currentMove.currentFrame >= currentMove.blockableArea.activeFramesBegin && currentMove.currentFrame < currentMove.blockableArea.activeFramesEnds){
					myHitBoxesScript.blockableArea = currentMove.blockableArea;
                    myHitBoxesScript.blockableArea.position = myHitBoxesScript.getPosition(myHitBoxesScript.blockableArea.bodyPart);
					Vector3 retValue = opHitBoxesScript.testCollision(myHitBoxesScript.blockableArea);
					
					if(retValue != Vector3.zero && !opControlsScript.isBlocking && !opControlsScript.blockStunned && !opControlsScript.stunned){
						opControlsScript.CheckBlocking(true);
					}
				}else if(currentMove.currentFrame >= currentMove.blockableArea.activeFramesEnds){
					if(UFE.config.blockOptions.blockType == BlockType.HoldBack || UFE.config.blockOptions.blockType == BlockType.AutoBlock){
						opControlsScript.CheckBlocking(false);
					}
				}
			}
			
			foreach(FrameLink frameLink in currentMove.frameLinks){
				// A normal-move link opens on any of its confirms: strike, block or parry.
				if(currentMove.currentFrame >= frameLink.activeFramesBegins && currentMove.currentFrame <= frameLink.activeFramesEnds){
					if(frameLink.linkType == LinkType.NormalMove && (currentMove.hitConfirmOnStrike && frameLink.onStrike ||
						currentMove.hitConfirmOnBlock && frameLink.onBlock ||
						currentMove.hitConfirmOnParry && frameLink.onParry)
					){
						frameLink.cancelable = true;
						currentMove.cancelable = true;
					}else if(frameLink.linkType == LinkType.NoConditions){
						frameLink.cancelable = true;
						currentMove.cancelable = true;
					}
				}else{
					// Outside its window a link closes and so does the move's cancelability, so
					// with several links the last one checked decides.
					frameLink.cancelable = false;
					currentMove.cancelable = false;
				}
			}
			
			// Each active hit places its hurt boxes on the body parts and tests them against the
			// opponent. Hits are skipped when disabled, when the opponent's combo reached
			// maxCombo, or when ground, air or down hits are not allowed. A contact is a block
			// (blocking, fitting stance, no move), a parry (open window, fitting stance, no move)
			// or a hit.
			foreach(Hit hit in currentMove.hits){
				HurtBox[] localBoxes = null;
				
				if(currentMove.currentFrame >= hit.activeFramesBegin && currentMove.currentFrame < hit.activeFramesEnds && hit.hurtBoxes.Length > 0){
					localBoxes = hit.hurtBoxes;
					
					if(hit.disabled){
						continue;
					}
					
					if(opControlsScript.comboHits >= UFE.config.comboOptions.maxCombo){
						continue;
					}
					
					if(!hit.groundHit && opPhysicsScript.IsGrounded()){
						continue;
					}
					
					if(!hit.airHit && !opPhysicsScript.IsGrounded()){
						continue;
					}
					
					if(!hit.downHit && opControlsScript.currentState == PossibleStates.Down){
						continue;
					}
		
					foreach(HurtBox box in localBoxes){
						box.position =  myHitBoxesScript.getPosition(box.bodyPart);
					}

                    Vector3 retValue = opHitBoxesScript.testCollision(localBoxes);
					if(retValue!=Vector3.zero){
						if(!opControlsScript.stunned && opControlsScript.currentMove==null && opControlsScript.isBlocking && opControlsScript.TestBlockStances(hit.hitType)){
							// remainingFrames is totalFrames - currentFrame: 40 total at frame 25
							// leaves 15 for frame advantage stun.
							opControlsScript.GetHitBlocking(hit, currentMove.totalFrames - currentMove.currentFrame, retValue);
							AddGauge(currentMove.gaugeGainOnBlock);
							opControlsScript.AddGauge(currentMove.opGaugeGainOnBlock);
							currentMove.hitConfirmOnBlock = true;
						
                        } else if (opControlsScript.potentialParry > 0 && opControlsScript.currentMove == null && opControlsScript.TestParryStances(hit.hitType)){
							opControlsScript.GetHitParry(hit, currentMove.totalFrames - currentMove.currentFrame, retValue);
							opControlsScript.AddGauge(currentMove.opGaugeGainOnParry);
							currentMove.hitConfirmOnParry = true;
						}else{
                            // Player1's hits always land, with gauge and, when both body parts are
                            // set, a pull-in.
                            if (transform.name == "Player1")
                            {
                                opControlsScript.GetHit(hit, currentMove.totalFrames - currentMove.currentFrame, retValue);
                                AddGauge(currentMove.gaugeGainOnHit);
                                opControlsScript.AddGauge(currentMove.opGaugeGainOnHit);

                                if (hit.pullSelfIn.enemyBodyPart != BodyPart.none && hit.pullSelfIn.characterBodyPart != BodyPart.none)
                                {
                                    Vector3 returnValue = opHitBoxesScript.getPosition(hit.pullSelfIn.enemyBodyPart);
                                    if (returnValue != Vector3.zero)
                                    {
                                        // Pull target: this fighter moves by the gap between the
                                        // two body parts so they meet.
                                        pullInLocation = this.transform.position + (returnValue - myHitBoxesScript.getPosition(hit.pullSelfIn.characterBodyPart));
                                        pullInSpeed = hit.pullSelfIn.speed;
                                    }
                                }

                                currentMove.hitConfirmOnStrike = true;
                            }


                            // Player2's hits always land up to AILevelDifficulty. Above it,
                            // Player1 takes numberOfHitsCanTakeContinuously hits in a row; the
                            // next one becomes a block, the streak and limit are reset, and a 0-1
                            // roll can set this script's shouldPullOnBlock.
                            if (transform.name == "Player2")
                            {
                                if (gameManager.levelNumber <= gameManager.AILevelDifficulty)
                                {
                                    opControlsScript.GetHit(hit, currentMove.totalFrames - currentMove.currentFrame, retValue);
                                    AddGauge(currentMove.gaugeGainOnHit);
                                    opControlsScript.AddGauge(currentMove.opGaugeGainOnHit);

                                    if (hit.pullSelfIn.enemyBodyPart != BodyPart.none && hit.pullSelfIn.characterBodyPart != BodyPart.none)
                                    {
                                        Vector3 returnValue = opHitBoxesScript.getPosition(hit.pullSelfIn.enemyBodyPart);
                                        if (returnValue != Vector3.zero)
                                        {
                                            pullInLocation = this.transform.position + (returnValue - myHitBoxesScript.getPosition(hit.pullSelfIn.characterBodyPart));
                                            pullInSpeed = hit.pullSelfIn.speed;
                                        }
                                    }

                                    currentMove.hitConfirmOnStrike = true;
                                }
                                else if (gameManager.levelNumber > gameManager.AILevelDifficulty && gameManager.player1ContinuousHit < gameManager.numberOfHitsCanTakeContinuously)
                                {
                                    opControlsScript.GetHit(hit, currentMove.totalFrames - currentMove.currentFrame, retValue);
                                    AddGauge(currentMove.gaugeGainOnHit);
                                    opControlsScript.AddGauge(currentMove.opGaugeGainOnHit);

                                    if (hit.pullSelfIn.enemyBodyPart != BodyPart.none && hit.pullSelfIn.characterBodyPart != BodyPart.none)
                                    {
                                        Vector3 returnValue = opHitBoxesScript.getPosition(hit.pullSelfIn.enemyBodyPart);
                                        if (returnValue != Vector3.zero)
                                        {
                                            pullInLocation = this.transform.position + (returnValue - myHitBoxesScript.getPosition(hit.pullSelfIn.characterBodyPart));
                                            pullInSpeed = hit.pullSelfIn.speed;
                                        }
                                    }
                                }
                                else if (gameManager.levelNumber > gameManager.AILevelDifficulty && gameManager.player1ContinuousHit >= gameManager.numberOfHitsCanTakeContinuously)
                                {

                                    // Random.Range on ints gives 0 or 1.
                                    int random = UnityEngine.Random.Range(0, 2);

                                    if (random == 1)
                                    {
                                        shouldPullOnBlock = true;
                                    }
                                    
                                    gameManager.numberOfHitsCanTakeContinuously = UnityEngine.Random.Range(1, 3);
                                    print("Going to blocking on hit---------------->");

                                    gameManager.player1ContinuousHit = 0;
                                    opControlsScript.GetHitBlocking(hit, currentMove.totalFrames - currentMove.currentFrame, retValue);
                                    AddGauge(currentMove.gaugeGainOnBlock);
                                    opControlsScript.AddGauge(currentMove.opGaugeGainOnBlock);
                                    currentMove.hitConfirmOnBlock = true;
                                }

                            }
						}
						
						// After any contact the attacker takes the hit's own force. Within 2 units
						// of a stage boundary a grounded attacker is pushed back by pushForce.x
						// plus the opponent's airTime times friction when cornerCounterForce is
						// on.
						myPhysicsScript.ResetForces(hit.resetPreviousHorizontal, hit.resetPreviousVertical);
						myPhysicsScript.AddForce(hit.appliedForce, -mirror);
						
						if(opponent.transform.position.x >= UFE.config.selectedStage.rightBoundary-2 || opponent.transform.position.x <= UFE.config.selectedStage.leftBoundary+2){
							if(myPhysicsScript.IsGrounded()){
								if(UFE.config.comboOptions.cornerCounterForce){
									myPhysicsScript.ResetForces(hit.resetPreviousHorizontalPush, false);
									myPhysicsScript.AddForce(new Vector2(hit.pushForce.x + (opPhysicsScript.airTime * opInfo.physics.friction), 0), mirror);
								}
							}
						}
						
						// If the hit froze the opponent, the attacker pauses as well.
						if(opPhysicsScript.freeze){
							HitPause();
							Invoke("HitUnpause", GetFreezingTime(hit.hitStrength));
						}
						
						// A hit that is not continuous connects once per move.
						if(!hit.continuousHit){
							hit.disabled = true;
						}
						
						hit.hasHit = true;
					}
				}
				
				// Runs for every hit, so after the loop the active hurt boxes are those of the
				// last hit in the list, or null when it is outside its frames.
				myHitBoxesScript.activeHurtBoxes = localBoxes;
			}
			
			// The intro ending marks the intro as played before the move is ended.
			if(currentMove.currentFrame >= currentMove.totalFrames){
				//it's over
				if(currentMove == myMoveSetScript.GetIntro()){
					introPlayed = true;
				}
				KillCurrentMove();
			}
		}
		
		// shakeDensity counts down; shaking happens only while hit and frozen, or on a bounce when
		// shakeCamOnBounce is set. A negative remainder is clamped and both shake flags cleared.
		if(shakeDensity > 0){
			shakeDensity-= Time.deltaTime;
			if(myHitBoxesScript.isHit && myPhysicsScript.freeze){
				if(shakeCharacter){
					shake();
				}
				
				if(shakeCamera){
					shakeCam();
				}
			}else if(UFE.config.bounceOptions.shakeCamOnBounce && myPhysicsScript.isBouncing){
				shakeCam();
			}
		}else if(shakeDensity < 0){
			shakeDensity = 0;
			shakeCamera = false;
			shakeCharacter = false;
		}
		
		if(potentialParry>0){
			potentialParry-= Time.deltaTime;
			if(potentialParry <= 0){
				potentialParry = 0;
			}
		}
		
		if(debugger){
			debugger.text = String.Empty;
		}
		
		// Pull-in eases toward the target and stops within 0.3 units or once the fighter is free;
		// y is kept at zero or above and z at zero.
		if(pullInSpeed > 0){
			this.transform.position = Vector3.Lerp(this.transform.position, pullInLocation, Time.deltaTime * pullInSpeed);
			if(Vector3.Distance(pullInLocation, this.transform.position) <= 0.3f || (!stunned && !blockStunned && currentMove==null)){
				pullInSpeed = 0;
			}

            if (this.transform.position.y<0)
            {
                this.transform.Translate(new Vector3(0, -this.transform.position.y, 0));
            }
            if (this.transform.position.z != 0)
            {
                this.transform.Translate(new Vector3(0, 0, -this.transform.position.z));
            }
        }

		// Stun countdown, paused while frozen or dead. With neverAirRecover an airborne fighter
		// that is not Down stays at stunTime 1. Once grounded and Down, the stand-up clip for the
		// knockdown kind starts when stunTime drops below that kind's standUpTime; the generic
		// kind also returns to Stand. At zero the stun is released.
		if(stunned || blockStunned){
			if(stunTime > 0 && !myPhysicsScript.freeze && !isDead){
				if(hitStunDeceleration > 0){
					// The hit clip loses hitStunDeceleration of speed per second.
					myMoveSetScript.SetAnimationSpeed(currentHitAnimation, myMoveSetScript.GetAnimationSpeed(currentHitAnimation) - hitStunDeceleration * Time.deltaTime);
				}
				
				if(UFE.config.comboOptions.neverAirRecover && !myPhysicsScript.IsGrounded() && currentState!=PossibleStates.Down){
					stunTime = 1;
				}else{
					stunTime -= Time.deltaTime;
				}
				
				string playAnimation = null;
				float playAnimationTime = UFE.config.knockDownOptions.air.standUpTime;
				
				if(!isDead && myPhysicsScript.IsGrounded()){
					if(currentState == PossibleStates.Down){
						if(currentHitAnimation == myMoveSetScript.GetAnimationString(myMoveSetScript.basicMoves.getHitHighKnockdown, 1)){
							if(stunTime <= UFE.config.knockDownOptions.high.standUpTime){
								playAnimation = myMoveSetScript.GetAnimationString(myMoveSetScript.basicMoves.standUp, 2);
								playAnimationTime = UFE.config.knockDownOptions.high.standUpTime;
								if(!UFE.config.knockDownOptions.high.standUpHitBoxes){
									myHitBoxesScript.hideHitBoxes();
								}
							}
						}else if(currentHitAnimation == myMoveSetScript.GetAnimationString(myMoveSetScript.basicMoves.getHitHighLowKnockdown, 1)){
							if(stunTime <= UFE.config.knockDownOptions.highLow.standUpTime){
								playAnimation = myMoveSetScript.GetAnimationString(myMoveSetScript.basicMoves.standUp, 3);
								playAnimationTime = UFE.config.knockDownOptions.highLow.standUpTime;
								if(!UFE.config.knockDownOptions.highLow.standUpHitBoxes){
									myHitBoxesScript.hideHitBoxes();
								}
							}
						}else if(currentHitAnimation == myMoveSetScript.GetAnimationString(myMoveSetScript.basicMoves.getHitSweep, 1)){
							if(stunTime <= UFE.config.knockDownOptions.sweep.standUpTime){
								playAnimation = myMoveSetScript.GetAnimationString(myMoveSetScript.basicMoves.standUp, 4);
								playAnimationTime = UFE.config.knockDownOptions.sweep.standUpTime;
								if(!UFE.config.knockDownOptions.sweep.standUpHitBoxes){
									myHitBoxesScript.hideHitBoxes();
								}
							}
						}else{
							if(myMoveSetScript.basicMoves.standUp.clip1 == null){
								Debug.LogError("Stand Up animation not found! Make sure you have it set on Character -> Basic Moves -> Stand Up");
							}
							if(stunTime <= UFE.config.knockDownOptions.air.standUpTime){
								playAnimation = myMoveSetScript.GetAnimationString(myMoveSetScript.basicMoves.standUp, 1);
								playAnimationTime = UFE.config.knockDownOptions.air.standUpTime;
								if(!UFE.config.knockDownOptions.air.standUpHitBoxes){
									myHitBoxesScript.hideHitBoxes();
								}
								if(stunTime <= 0.1f){
									stunTime = 0;
								}
								currentState = PossibleStates.Stand;
							}
						}
					}else if(currentHitAnimation == myMoveSetScript.GetAnimationString(myMoveSetScript.basicMoves.getHitCrumple, 1)){
						if(stunTime <= UFE.config.knockDownOptions.crumple.standUpTime){
							if(!UFE.config.knockDownOptions.crumple.standUpHitBoxes){
								myHitBoxesScript.hideHitBoxes();
							}
							playAnimation = myMoveSetScript.GetAnimationString(myMoveSetScript.basicMoves.standUp, 5);
							playAnimationTime = UFE.config.knockDownOptions.crumple.standUpTime;
						}
					}
				}
				
				if(playAnimation != null){
					if(!myMoveSetScript.IsAnimationPlaying(playAnimation)){
						myMoveSetScript.PlayBasicMove(myMoveSetScript.basicMoves.standUp, playAnimation);
						// Speed is length over time so the clip ends with the stun: a 1.2 s clip
						// with 0.6 s standUpTime plays at 2x.
						myMoveSetScript.SetAnimationSpeed(playAnimation, myMoveSetScript.GetAnimationLengh(playAnimation) / playAnimationTime);
					}
				}
				
				if(stunTime <= 0){
					if(currentState == PossibleStates.Stand){
						myMoveSetScript.PlayBasicMove(myMoveSetScript.basicMoves.idle);
					}
					
					ReleaseStun();
				}
			}
		}


        // Physics forces are applied only while no pull-in runs.
        if (pullInSpeed == 0)
        {
            myPhysicsScript.ApplyForces(currentMove);
        }

        // Lifetime-coin achievements, checked each step on Player2; the else-if chain sends at
        // most one per step, largest first, and the singleton flags stop repeats.
        if (transform.name == "Player2")
        {
            if (TotalCollectedCoins > 100000 && !gameManager.isCollected100000)
            {
                AchievemetGameOBJ.SendMessage("AchievementUpdate", "Collect100000Doller");
                gameManager.isCollected100000 = true;
            }
            else if (TotalCollectedCoins > 10000 && !gameManager.isCollected10000)
            {
                AchievemetGameOBJ.SendMessage("AchievementUpdate", "Collect10000Doller");
                gameManager.isCollected10000 = true;
            }
            else if (TotalCollectedCoins > 1000 && !gameManager.isCollected1000)
            {
                AchievemetGameOBJ.SendMessage("AchievementUpdate", "Collect1000Doller");
                gameManager.isCollected1000 = true;
            }


        }
    }

	#region Main Methods
	
	/// <summary>
	/// Ends the current move. It rewinds the move, clears active hurt boxes and the blockable area,
	/// shows hit boxes, turns body collision back on, drops the opponent's HoldBack or AutoBlock
	/// block and restores the clip speed. With root motion this object is moved to where the model
	/// ended, at z 0. Then currentMove is cleared and the camera released if this player owns it.
	/// Does nothing without a move.
	/// </summary>
	public void KillCurrentMove(){
		if(currentMove == null){
			return;
		}
		
		currentMove.currentFrame = 0;
		myHitBoxesScript.activeHurtBoxes = null;
		myHitBoxesScript.blockableArea = null;
		myHitBoxesScript.showHitBoxes();
		ignoreCollisionMass = false;
		
		if(UFE.config.blockOptions.blockType == BlockType.HoldBack || UFE.config.blockOptions.blockType == BlockType.AutoBlock){
			opControlsScript.CheckBlocking(false);
		}
		
		myMoveSetScript.SetAnimationSpeed(currentMove.name, currentMove.animationSpeed);
		
		if(currentMove.applyRootMotion){
			Vector3 position = character.transform.position;
			position.z = 0;
			transform.position = position;
		}
		
		if(currentMove.disableHeadLook){
			ToggleHeadLook(true);
		}
		
		currentMove = null;
		ReleaseCam();
	}
	
	/// <summary>
	/// Gives this player the camera, hides its hit boxes and pauses the opponent; an animSpeed of 0
	/// or less pauses this fighter too, otherwise its animation runs at animSpeed percent.
	/// </summary>
	private void LockCam(float animSpeed){
		cameraScript.SetCameraOwner(this.gameObject.name);
		myHitBoxesScript.hideHitBoxes();
		opControlsScript.PausePlayAnimation(true);
		if(animSpeed <= 0){
			PausePlayAnimation(true);
		}else{
			myMoveSetScript.SetAnimationSpeed(animSpeed * 0.01f);
		}
	}
	
	/// <summary>
	/// Only the camera owner releases it, and not after an outro with freezeCamAfterOutro. Release
	/// restores hit boxes, animation and physics on both sides.
	/// </summary>
	private void ReleaseCam(){
		if(cameraScript.GetCameraOwner() != this.gameObject.name){
			return;
		}
		
		if(outroPlayed && UFE.config.roundOptions.freezeCamAfterOutro){
			return;
		}
		
		myHitBoxesScript.showHitBoxes();
		opControlsScript.PausePlayAnimation(false);
		PausePlayAnimation(false);
		cameraScript.ReleaseCam();
		myPhysicsScript.freeze = false;
		opPhysicsScript.freeze = false;
	}
	
	/// <summary>
	/// Whether this fighter's stance can block the hit type. Blocking off: never. Knockbacks,
	/// high-low knockdowns and launchers: always on the ground. Overheads and high knockdowns: not
	/// while crouching. Sweeps and lows: only while crouching. Anything else: yes.
	/// </summary>
	public bool TestBlockStances(HitType hitType){
		if(UFE.config.blockOptions.blockType == BlockType.None){
			return false;
		}
		
		if(hitType == HitType.KnockBack || hitType == HitType.HighLowKnockdown || hitType == HitType.Launcher){
			if(myPhysicsScript.IsGrounded()){
				return true;
			}
		}
		
		if(hitType == HitType.Overhead || hitType == HitType.HighKnockdown){
			if(currentState == PossibleStates.Crouch){
				return false;
			}
		}
		
		if(hitType == HitType.Sweep || hitType == HitType.Low){
			if(currentState != PossibleStates.Crouch){
				return false;
			}
		}
		
		if(UFE.config.blockOptions.allowAirBlock && !myPhysicsScript.IsGrounded()){
			return true;
		}
		
		return true;
	}
	
	/// <summary>
	/// Same stance rules as TestBlockStances, gated by parryType instead.
	/// </summary>
	public bool TestParryStances(HitType hitType){
		if(UFE.config.blockOptions.parryType == ParryType.None){
			return false;
		}
		
		if(hitType == HitType.KnockBack || hitType == HitType.HighLowKnockdown || hitType == HitType.Launcher){
			if(myPhysicsScript.IsGrounded()){
				return true;
			}
		}
		
		if(hitType == HitType.Overhead || hitType == HitType.HighKnockdown){
			if(currentState == PossibleStates.Crouch){
				return false;
			}
		}
		
		if(hitType == HitType.Sweep || hitType == HitType.Low){
			if(currentState != PossibleStates.Crouch){
				return false;
			}
		}
		
		if(UFE.config.blockOptions.allowAirParry && !myPhysicsScript.IsGrounded()){
			return true;
		}
		
		return true;
	}
	
	/// <summary>
	/// With true, enters a block only when armed by potentialBlock and not block-stunned, picking
	/// the crouch, standing or air pose by state (air needs allowAirBlock); only the standing pose
	/// shows the block effect. With false, clears blocking unless block-stunned.
	/// </summary>
	public void CheckBlocking(bool flag) {
		if(flag){
			if(!blockStunned && potentialBlock){
				//crouch state block
				if(currentState == PossibleStates.Crouch){
					if(myMoveSetScript.basicMoves.blockingCrouchingPose.clip1 == null){
						Debug.LogError("Blocking Crouching Pose animation not found! Make sure you have it set on Character -> Basic Moves -> Blocking Crouching Pose");
					}
                    print("444 calling BasicMove " + transform.name);
                    myMoveSetScript.PlayBasicMove(myMoveSetScript.basicMoves.blockingCrouchingPose, false);
					isBlocking = true;
				}else if(currentState == PossibleStates.Stand){
					//stand state block
					if(myMoveSetScript.basicMoves.blockingHighPose.clip1 == null){
						Debug.LogError("Blocking High Pose animation not found! Make sure you have it set on Character -> Basic Moves -> Blocking High Pose");
					}
					myMoveSetScript.PlayBasicMove(myMoveSetScript.basicMoves.blockingHighPose, false);
					isBlocking = true;
					BlockEffect(true);
				}else if(!myPhysicsScript.IsGrounded() && UFE.config.blockOptions.allowAirBlock){
					//air state block
					if(myMoveSetScript.basicMoves.blockingAirPose.clip1 == null){
						Debug.LogError("Blocking Air Pose animation not found! Make sure you have it set on Character -> Basic Moves -> Blocking Air Pose");
					}
					
                    print("666 calling BasicMove " + transform.name);
                    myMoveSetScript.PlayBasicMove(myMoveSetScript.basicMoves.blockingAirPose, false);
					isBlocking = true;
				}
			}
		}else{
			if(!blockStunned){
				isBlocking = false;
				potentialBlock = false;
			}
		}
	}
	
	
	/// <summary>
	/// Shows one block effect 3 units above this object, parented to it and scaled by mirror;
	/// Player2's is turned 90 or 270 degrees by side. false destroys it.
	/// </summary>
	public void BlockEffect(bool display){
		if(display && UFE.config.blockOptions.blockPrefab != null){
			if(!isBlockEffect){
				blockPrefab = (GameObject) Instantiate(UFE.config.blockOptions.blockPrefab);
				isBlockEffect = true;
			}
			blockPrefab.transform.position = new Vector3(gameObject.transform.position.x, gameObject.transform.position.y + 3, gameObject.transform.position.z);
			blockPrefab.transform.parent = transform;
			
			if (gameObject.name == "Player2" && mirror == 1){
				blockPrefab.transform.rotation = Quaternion.Euler(0,90,0);
			} else if (gameObject.name == "Player2" && mirror == -1){
				blockPrefab.transform.rotation = Quaternion.Euler(0,270,0);
			}
			
			blockPrefab.transform.localScale = new Vector3((float)mirror, 1f, 1f);
		}else if(!display && blockPrefab != null){
			Destroy(blockPrefab);
			isBlockEffect = false;
		}
	}
	
	/// <summary>
	/// Swaps every renderer to the VertexLit shader in the parry colour, or puts the saved shaders
	/// and colours back by index; the lit flag keeps each direction from running twice.
	/// </summary>
	private void HighlightOn(GameObject target, bool flag){
		Renderer[] renders = target.GetComponentsInChildren<Renderer>();
		
		if(flag && !lit){
			lit = true;			
			foreach(Renderer render in renders){
				render.material.shader = Shader.Find("VertexLit");
				render.material.color = UFE.config.blockOptions.parryColor;
			}
		}else if(lit){
			lit = false;

			for(int i=0;i<renders.Length;i++){
				renders[i].material.shader = normalShaders[i];
				renders[i].material.color = normalColors[i];
			}
		}
	}
	
	private void HighlightOff(){
		HighlightOn(this.character, false);
	}
	
	/// <summary>
	/// Parries a hit: alert and sounds, block stun with the parry window closed, and a stun time.
	/// It plays the parry pose sped to fit the stun, pauses on the hit, resets hit state a little
	/// later, and takes the push unless ignoreAppliedForce.
	/// </summary>
	public void GetHitParry(Hit hit, int remainingFrames, Vector3 location){
		UFE.FireAlert(SetStringValues(UFE.config.selectedLanguage.parry, myInfo), myInfo);
		BasicMoveInfo playMove = myMoveSetScript.basicMoves.parryHigh;
		UFE.PlaySound(UFE.config.blockOptions.parrySound);
		UFE.PlaySound(UFE.config.announcerOptions.parry);
		
		blockStunned = true;
		potentialParry = 0;
		
		if(UFE.config.blockOptions.parryStunType == ParryStunType.AbsoluteTime){
			// AbsoluteTime counts parryStunFrames as frames: 12 at 60 fps gives 0.2 s.
			stunTime = (float)UFE.config.blockOptions.parryStunFrames/(float)UFE.config.fps;
		}else{
			int frameAdvantage = 0;
			
			if(hit.hitStunType == HitStunType.FrameAdvantage){
				frameAdvantage = hit.frameAdvantageOnBlock + remainingFrames;
				// parryStunFrames is a percentage of the block stun: 50 halves it.
				frameAdvantage = frameAdvantage * UFE.config.blockOptions.parryStunFrames/100;
				// Integer math: 10 frames at 50% give 5, and results under 1 become 1.
				if(frameAdvantage<1){
					frameAdvantage = 1;
				}
				stunTime = (float)frameAdvantage/(float)UFE.config.fps;
			}else if(hit.hitStunType == HitStunType.Frames){
				frameAdvantage = (int)hit.hitStunOnBlock;
				frameAdvantage = frameAdvantage * UFE.config.blockOptions.parryStunFrames/100;
				if(frameAdvantage<1){
					frameAdvantage = 1;
				}
				stunTime = (float)frameAdvantage/(float)UFE.config.fps;
			}else{
				stunTime = hit.hitStunOnBlock * (UFE.config.blockOptions.parryStunFrames/100f);
			}
		}
		
		if(location != Vector3.zero && UFE.config.blockOptions.parryPrefab != null){
			GameObject parryPrefab = (GameObject) Instantiate(UFE.config.blockOptions.parryPrefab);
			parryPrefab.transform.position = location;
			parryPrefab.transform.localScale = new Vector3(-mirror, 1, 1f);
			Destroy(parryPrefab, UFE.config.blockOptions.parryKillTime);
		}
		
        print("777 calling BasicMove " + transform.name);
        myMoveSetScript.PlayBasicMove(playMove, currentHitAnimation);
		myMoveSetScript.SetAnimationSpeed(currentHitAnimation, myMoveSetScript.GetAnimationLengh(currentHitAnimation) / stunTime);
		
		HitPause();
		Invoke("HitUnpause", GetFreezingTime(hit.hitStrength));
		
		// The wait before hit state resets grows with spaceBetweenHits, by 1.1, 1.3 or 1.7 times
		// the freeze time, here with an extra factor of 1.2.
		float multiplyResetTime = 1;
		if(hit.spaceBetweenHits == Sizes.Small){
			multiplyResetTime = 1.1f;
		}else if(hit.spaceBetweenHits == Sizes.Medium){
			multiplyResetTime = 1.3f;
		}else if(hit.spaceBetweenHits == Sizes.High){
			multiplyResetTime = 1.7f;
		}
		
		myHitBoxesScript.Invoke("resetHit", GetFreezingTime(hit.hitStrength) * multiplyResetTime *1.2f);
		
		myPhysicsScript.ResetForces(hit.resetPreviousHorizontalPush, hit.resetPreviousVerticalPush);
		if(!UFE.config.blockOptions.ignoreAppliedForce){
			myPhysicsScript.AddForce(new Vector3(hit.pushForce.x, 0, 0), -opControlsScript.mirror);
		}
	}

    /// <summary>
    /// Read and cleared by GetHitBlocking: when set, the block push uses pushForce.x in full
    /// instead of scaling it by pushPercentage.
    /// </summary>
    private bool shouldPullOnBlock;
	
	/// <summary>
	/// A blocked hit. If block damage would kill, it becomes a full hit; otherwise the damage is
	/// taken and block stun set, except that Player1 at level 2 or above gets none. Stun comes from
	/// frame advantage plus remaining frames, a frame count, or seconds. Then a sound, a block
	/// effect for Player1, the block clip by stance and stroke, hit pause, a delayed hit reset and
	/// a push.
	/// </summary>
	public void GetHitBlocking(Hit hit, int remainingFrames, Vector3 location){
		if(hit.damageOnBlock >= myInfo.currentLifePoints){
			GetHit(hit, remainingFrames, location);
			return;
		}else{
			DamageMe(hit.damageOnBlock);
		}
		blockStunned = true;
		
		if (this.transform.name == "Player1" && gameManager.levelNumber >= 2) {
			blockStunned = false;
		}
        
		
		int frameAdvantage = 0;
		
		BasicMoveInfo playMove = myMoveSetScript.basicMoves.blockingHighHit;
		
		if(hit.hitStunType == HitStunType.FrameAdvantage){
			frameAdvantage = hit.frameAdvantageOnBlock + remainingFrames;
			if(frameAdvantage<1){
				frameAdvantage = 1;
			}
			// frameAdvantageOnBlock -5 with 20 remaining frames gives 15, which is 0.25 s at 60
			// fps.
			stunTime = (float)frameAdvantage/(float)UFE.config.fps;
		}else if(hit.hitStunType == HitStunType.Frames){
			frameAdvantage = (int)hit.hitStunOnBlock;
			if(frameAdvantage<1){
				frameAdvantage = 1;
			}
			stunTime = (float)frameAdvantage/(float)UFE.config.fps;
		}else{
			stunTime = hit.hitStunOnBlock;
		}
		
		if(UFE.config.blockOptions.blockSound != null){
			UFE.PlaySound(UFE.config.blockOptions.blockSound);
		}
		
		if(location != Vector3.zero && UFE.config.blockOptions.blockPrefab != null && gameObject.name == "Player1"){
			GameObject blockPrefab = (GameObject) Instantiate(UFE.config.blockOptions.blockPrefab);
			blockPrefab.transform.position = new Vector3(gameObject.transform.position.x, gameObject.transform.position.y + 3, gameObject.transform.position.z);
			blockPrefab.transform.parent = transform;
            
			if (gameObject.name == "Player1" && mirror == 1){
				blockPrefab.transform.rotation = Quaternion.Euler(0,90,0);
			} else if (gameObject.name == "Player1" && mirror == -1){
				blockPrefab.transform.rotation = Quaternion.Euler(0,270,0);
			}
			
			if (gameObject.name == "Player2" && mirror == 1){
				blockPrefab.transform.rotation = Quaternion.Euler(0,90,0);
			} else if (gameObject.name == "Player2" && mirror == -1){
				blockPrefab.transform.rotation = Quaternion.Euler(0,270,0);
			}
			
			blockPrefab.transform.localScale = new Vector3((float)mirror, 1f, 1f);
			Destroy (blockPrefab, UFE.config.blockOptions.blockKillTime);
		}
		
		if(currentState == PossibleStates.Crouch){
			currentHitAnimation = GetHitAnimation(myMoveSetScript.basicMoves.blockingCrouchingHit, hit);
			playMove = myMoveSetScript.basicMoves.blockingCrouchingHit;
			
			if(!myMoveSetScript.AnimationExists(currentHitAnimation)){
				Debug.LogError("Blocking Crouching Hit animation not found! Make sure you have it set on Character -> Basic Moves -> Blocking Crouching Hit");
			}
		}else if(currentState == PossibleStates.Stand){
			HitBox stroke = myHitBoxesScript.getStrokeHitBox();
			if(stroke.type == HitBoxType.low && myMoveSetScript.basicMoves.blockingLowHit.clip1 != null){
				currentHitAnimation = GetHitAnimation(myMoveSetScript.basicMoves.blockingLowHit, hit);
				playMove = myMoveSetScript.basicMoves.blockingLowHit;
			}else{
				currentHitAnimation = GetHitAnimation(myMoveSetScript.basicMoves.blockingHighHit, hit);
				playMove = myMoveSetScript.basicMoves.blockingHighHit;
				if(!myMoveSetScript.AnimationExists(currentHitAnimation)){
					Debug.LogError("Blocking High Hit animation not found! Make sure you have it set on Character -> Basic Moves -> Blocking High Hit");
				}
			}
		}
		
		// Slows the clip across the stun: length 0.5 and stun 0.25 s give 0.5 / 0.0625 = 8 per
		// second.
		hitStunDeceleration = myMoveSetScript.GetAnimationLengh(currentHitAnimation) / Mathf.Pow(stunTime, 2);
		
		myMoveSetScript.PlayBasicMove(playMove, currentHitAnimation);
		myMoveSetScript.SetAnimationSpeed(currentHitAnimation, ((myMoveSetScript.GetAnimationLengh(currentHitAnimation)/stunTime) * 1.0f));
		
		HitPause();
		Invoke("HitUnpause", GetFreezingTime(hit.hitStrength));
		
		float multiplyResetTime = 1;
		if(hit.spaceBetweenHits == Sizes.Small){
			multiplyResetTime = 1.1f;
		}else if(hit.spaceBetweenHits == Sizes.Medium){
			multiplyResetTime = 1.3f;
		}else if(hit.spaceBetweenHits == Sizes.High){
			multiplyResetTime = 1.7f;
		}
		
		myHitBoxesScript.Invoke("resetHit", GetFreezingTime(hit.hitStrength) * multiplyResetTime);
		
        myPhysicsScript.ResetForces(hit.resetPreviousHorizontalPush, hit.resetPreviousVerticalPush);

        // A normal block scales the push through pushPercentage: push 10 at 50 gives 5.
        if (!shouldPullOnBlock)
        {
            myPhysicsScript.AddForce(new Vector3(returnForceToAdd(hit.pushForce.x), 0, 0), -opControlsScript.mirror);
        }
        else
        {
            myPhysicsScript.AddForce(new Vector3(hit.pushForce.x, 0, 0), -opControlsScript.mirror);
        }

        shouldPullOnBlock = false;
	}
	
	/// <summary>
	/// Takes a full hit. It updates Player1's hit streak, checks counter-move links, which can
	/// cancel and skip the impact, and picks the hit clip by grounded state, strength and type. It
	/// then sets pull-in, effect and sound, armor or counter-hit bonuses, coins for Player1, scaled
	/// damage, stun time and push, and plays the clip with a hit pause.
	/// </summary>
	public void GetHit(Hit hit, int remainingFrames, Vector3 location) {
        if (transform.name == "Player1")
        {
            // Shared streak read by Player2's FixedUpdate to turn hits into blocks; the gaps
            // between hits are summed in milliseconds.
            gameManager.player1ContinuousHit++;

            TimeSpan calTime = DateTime.Now - gameManager.lastHitTime;
            gameManager.lastHitTime = DateTime.Now;
            // The whole gap is added: 1.5 s adds 1500.
            gameManager.hitTimeDifference += (int)calTime.TotalMilliseconds;

        }

        // A hit on Player2 ends Player1's streak.
        if (transform.name == "Player2")
        {
            gameManager.player1ContinuousHit = 0;
            gameManager.hitTimeDifference = 0;
        }

		bool airHit = false;
		float newPushForce = 0;
		
		float extraDamageBonus = 1;
		float extraHitStunBonus = 1;
		
		hitStunDeceleration = 0;
		
		if(myInfo.headLook.disableOnHit){
			ToggleHeadLook(false);
		}
		
		BasicMoveInfo playMove;
		
		// Counter-move link: inside its window, a hit matching strength, stroke hit box and type
		// (or set to any) makes the move cancelable. With disableHitImpact the hit is ignored, and
		// hit state resets now and again when the move would end.
		if(currentMove!=null && currentMove.frameLinks.Length > 0){
			foreach(FrameLink frLink in currentMove.frameLinks){
				if(currentMove.currentFrame >= frLink.activeFramesBegins && currentMove.currentFrame <= frLink.activeFramesEnds){
					if(frLink.linkType == LinkType.CounterMove){
						HitBox stroke = myHitBoxesScript.getStrokeHitBox();
						if(frLink.anyHitStrength || frLink.hitStrength == hit.hitStrength){
							if(frLink.anyStrokeHitBox || frLink.hitBoxType == stroke.type){
								if(frLink.anyHitType || frLink.hitType == hit.hitType){
									frLink.cancelable = true;
									currentMove.cancelable = true;
									
									if(frLink.disableHitImpact){
										// Remaining frames as seconds: 30 at 60 fps give 0.5 s.
										float impactTime = (float)(currentMove.totalFrames - currentMove.currentFrame) / (float)UFE.config.fps;
										myHitBoxesScript.resetHit();
										myHitBoxesScript.Invoke("resetHit", impactTime);
										return;
									}
								}
							}
						}
					}
				}
			}
		}
		
		// Grounded: crumple first, then launcher, knockback, the knockdown kinds, sweep,
		// crouching, then a low or high stroke; launchers and knockbacks count as air hits. In the
		// air a crumple uses the knockback clip if present, else the air hit.
		if(myPhysicsScript.IsGrounded()){
			if(hit.hitStrength == HitStrengh.Crumple){
				if(myMoveSetScript.basicMoves.getHitCrumple.clip1 == null){
					Debug.LogError("Get Hit Crumple animation not found! Make sure you have it set on Character -> Basic Moves -> Get Hit Crumple");
				}
				
				currentHitAnimation = myMoveSetScript.basicMoves.getHitCrumple.name;
				playMove = myMoveSetScript.basicMoves.getHitCrumple;
				
				if(myMoveSetScript.basicMoves.getHitCrumple.invincible){
					myHitBoxesScript.hideHitBoxes();
				}
			}else if(hit.hitType == HitType.Launcher){
				if(myMoveSetScript.basicMoves.getHitAir.clip1 == null){
					Debug.LogError("Get Hit Air animation not found! Make sure you have it set on Character -> Basic Moves -> Get Hit Air");
				}
				currentHitAnimation = myMoveSetScript.basicMoves.getHitAir.name;
				playMove = myMoveSetScript.basicMoves.getHitAir;
				if(myMoveSetScript.basicMoves.getHitAir.invincible){
					myHitBoxesScript.hideHitBoxes();
				}
				airHit = true;
			}else if(hit.hitType == HitType.KnockBack){
				if(myMoveSetScript.basicMoves.getHitKnockBack.clip1 == null){
					Debug.LogError("Get Hit Knock Back animation not found! Make sure you have it set on Character -> Basic Moves -> Get Hit Knock Back");
				}
				currentHitAnimation = myMoveSetScript.basicMoves.getHitKnockBack.name;
				playMove = myMoveSetScript.basicMoves.getHitKnockBack;
				if(myMoveSetScript.basicMoves.getHitKnockBack.invincible){
					myHitBoxesScript.hideHitBoxes();
				}
				airHit = true;
			}else if(hit.hitType == HitType.HighKnockdown){
				if(myMoveSetScript.basicMoves.getHitHighKnockdown.clip1 == null){
					Debug.LogError("Get Hit High Knockdown animation not found! Make sure you have it set on Character -> Basic Moves -> Get Hit High Knockdown");
				}
				currentHitAnimation = myMoveSetScript.basicMoves.getHitHighKnockdown.name;
				playMove = myMoveSetScript.basicMoves.getHitHighKnockdown;
				if(myMoveSetScript.basicMoves.getHitHighKnockdown.invincible){
					myHitBoxesScript.hideHitBoxes();
				}
			}else if(hit.hitType == HitType.HighLowKnockdown){
				if(myMoveSetScript.basicMoves.getHitHighLowKnockdown.clip1 == null){
					Debug.LogError("Get Hit High-Low Knockdown animation not found! Make sure you have it set on Character -> Basic Moves -> Get Hit High-Low Knockdown");
				}
				currentHitAnimation = myMoveSetScript.basicMoves.getHitHighLowKnockdown.name;
				playMove = myMoveSetScript.basicMoves.getHitHighLowKnockdown;
				if(myMoveSetScript.basicMoves.getHitHighLowKnockdown.invincible){
					myHitBoxesScript.hideHitBoxes();
				}
			}else if(hit.hitType == HitType.Sweep){
				if(myMoveSetScript.basicMoves.getHitSweep.clip1 == null){
					Debug.LogError("Get Hit Sweep animation not found! Make sure you have it set on Character -> Basic Moves -> Get Hit Sweep");
				}
				currentHitAnimation = myMoveSetScript.basicMoves.getHitSweep.name;
				playMove = myMoveSetScript.basicMoves.getHitSweep;
				if(myMoveSetScript.basicMoves.getHitSweep.invincible){
					myHitBoxesScript.hideHitBoxes();
				}
			}else if(currentState == PossibleStates.Crouch){
				if(myMoveSetScript.basicMoves.getHitCrouching.clip1 == null){
					Debug.LogError("Get Hit Crouching animation not found! Make sure you have it set on Character -> Basic Moves -> Get Hit Crouching");
				}
				currentHitAnimation = GetHitAnimation(myMoveSetScript.basicMoves.getHitCrouching, hit);
				playMove = myMoveSetScript.basicMoves.getHitCrouching;
				if(myMoveSetScript.basicMoves.getHitCrouching.invincible){
					myHitBoxesScript.hideHitBoxes();
				}
			}else{
				HitBox stroke = myHitBoxesScript.getStrokeHitBox();
				if(stroke.type == HitBoxType.low && myMoveSetScript.basicMoves.getHitLow.clip1 != null){
					currentHitAnimation = GetHitAnimation(myMoveSetScript.basicMoves.getHitLow, hit);
					playMove = myMoveSetScript.basicMoves.getHitLow;
					if(myMoveSetScript.basicMoves.getHitLow.invincible){
						myHitBoxesScript.hideHitBoxes();
					}
				}else{
					if(myMoveSetScript.basicMoves.getHitHigh.clip1 == null){
						Debug.LogError("Get Hit High animation not found! Make sure you have it set on Character -> Basic Moves -> Get Hit High");
					}
					currentHitAnimation = GetHitAnimation(myMoveSetScript.basicMoves.getHitHigh, hit);
					playMove = myMoveSetScript.basicMoves.getHitHigh;
					if(myMoveSetScript.basicMoves.getHitHigh.invincible){
						myHitBoxesScript.hideHitBoxes();
					}
					
				}
			}
		}else{
			if(hit.hitStrength == HitStrengh.Crumple && myMoveSetScript.basicMoves.getHitKnockBack.clip1 != null){
				currentHitAnimation = myMoveSetScript.basicMoves.getHitKnockBack.name;
				playMove = myMoveSetScript.basicMoves.getHitKnockBack;
			}else{
				if(myMoveSetScript.basicMoves.getHitAir.clip1 == null){
					Debug.LogError("Get Hit Air animation not found! Make sure you have it set on Character -> Basic Moves -> Get Hit Air");
				}
				currentHitAnimation = myMoveSetScript.basicMoves.getHitAir.name;
				playMove = myMoveSetScript.basicMoves.getHitAir;
			}
			airHit = true;
		}
		
		// Pulls the hit fighter so the two named body parts line up.
		if(hit.pullEnemyIn.enemyBodyPart != BodyPart.none && hit.pullEnemyIn.characterBodyPart != BodyPart.none){
			Vector3 returnValue = myHitBoxesScript.getPosition(hit.pullEnemyIn.enemyBodyPart);
			if(returnValue != Vector3.zero){
				pullInLocation = this.transform.position + (myHitBoxesScript.getPosition(hit.pullEnemyIn.characterBodyPart) - returnValue);
				pullInSpeed = hit.pullEnemyIn.speed;
			}
		}
		
		GameObject hitEffect = null;
		AudioClip hitSound = null;
		float killFxTime = 0;
		
		// Strength picks the effect, sound, shake and effect lifetime through GetHitData; a
		// strength with no branch leaves them empty.
		if(hit.hitStrength == HitStrengh.Weak){
			hitEffect = GetHitData(UFE.config.hitOptions.weakHit, ref killFxTime, ref hitSound, hit);
		}
		
		if(hit.hitStrength == HitStrengh.Medium){
			hitEffect = GetHitData(UFE.config.hitOptions.mediumHit, ref killFxTime, ref hitSound, hit);
		}
		
		if(hit.hitStrength == HitStrengh.Heavy){
			hitEffect = GetHitData(UFE.config.hitOptions.heavyHit, ref killFxTime, ref hitSound, hit);
		}
		
		if(hit.hitStrength == HitStrengh.Crumple){
			hitEffect = GetHitData(UFE.config.hitOptions.crumpleHit, ref killFxTime, ref hitSound, hit);
		}

        if (hit.hitStrength == HitStrengh.Custom1)
        {
			hitEffect = GetHitData(UFE.config.hitOptions.customHit1, ref killFxTime, ref hitSound, hit);
		}
		
		if(hit.hitStrength == HitStrengh.Custom2){
			hitEffect = GetHitData(UFE.config.hitOptions.customHit2, ref killFxTime, ref hitSound, hit);
		}
		
		if(hit.hitStrength == HitStrengh.Custom3){
			hitEffect = GetHitData(UFE.config.hitOptions.customHit3, ref killFxTime, ref hitSound, hit);
		}
		
		// Armor: while the move has absorptions left and is in its armor frames, one is used up
		// and damage drops by damageAbsorption percent (30 gives a factor of 0.7); its effect and
		// sound may replace the hit's. Otherwise a fighter hit mid-move in the configured phases
		// takes a counter hit with extra damage and stun percent, and its queued move is dropped.
		if(!hit.armorBreaker && currentMove!=null && currentMove.armorOptions.hitAbsorption > 0 && currentMove.currentFrame >= currentMove.armorOptions.activeFramesBegin && currentMove.currentFrame <= currentMove.armorOptions.activeFramesEnds){
			currentMove.armorOptions.hitAbsorption--;
			extraDamageBonus -= currentMove.armorOptions.damageAbsorption * 0.01f;
			
			if(currentMove.armorOptions.overrideHitEffect && currentMove.armorOptions.hitEffect != null){
				hitEffect = currentMove.armorOptions.hitEffect;
				killFxTime = currentMove.armorOptions.effectDuration;
			}
			
			if(currentMove.armorOptions.overrideHitSound && currentMove.armorOptions.hitSound != null){
				hitSound = currentMove.armorOptions.hitSound;
			}
		}else if(currentMove!=null){
			if((UFE.config.counterHitOptions.startUpFrames && currentMove.currentFrame <= currentMove.startUpFrames) ||
				(UFE.config.counterHitOptions.activeFrames && currentMove.currentFrame <= currentMove.startUpFrames + currentMove.activeFrames) ||
				(UFE.config.counterHitOptions.recoveryFrames && currentMove.currentFrame >= currentMove.startUpFrames + currentMove.activeFrames)
			){
				UFE.FireAlert(SetStringValues(UFE.config.selectedLanguage.counterHit, opInfo), opInfo);
				UFE.PlaySound(UFE.config.counterHitOptions.sound);
				UFE.PlaySound(UFE.config.announcerOptions.counterHit);
				extraDamageBonus += UFE.config.counterHitOptions.damageIncrease * 0.01f;
				extraHitStunBonus += UFE.config.counterHitOptions.hitStunIncrease * 0.01f;
			}
			storedMove = null;
		}
		
		// Effects need a contact point.
		if(location != Vector3.zero && hitEffect != null){
			GameObject effectPrefab = (GameObject) Instantiate(hitEffect, location, Quaternion.identity);
            Destroy (effectPrefab, killFxTime);

            // Player2 hit while holding a prop it has not thrown: the prop goes back to the scene
            // and its outline, is lit again, is re-added to the list if missing, and the held copy
            // is destroyed.
            if (gameObject.name == "Player2" && isProjectileCreated && projectileObj != null && !isProjectilePropRemove)
            {
                isProjectileCreated = false;
                foreach (Transform child in Props_Obj)
                {
                    if (child.tag == projectileObj.tag)
                    {
                        child.gameObject.SetActive(true);
                        child.gameObject.AddComponent("BoxCollider");
                        gameManager.enabledPropTag = child.gameObject.tag;
                        break;
                    }
                }

                foreach (Transform child in Props_Outline_Obj)
                {
                    if (child.tag == projectileObj.tag)
                    {
                        child.gameObject.SetActive(true);
                        Blink blink = child.gameObject.GetComponent("Blink") as Blink;
                        blink.enabled = true;
                        break;
                    }
                }
                isProjectilePropRemove = false;
               
               bool isPropFound=false;
                for (int i = 0; i < gameManager.propObjsList.Count; i++)
                {
                    if(gameManager.propObjsList[i].gameObject.tag.Equals(projectileObj.tag))
                    {
                        isPropFound=true;
                        break;
                    }
                   
                }
                if(!isPropFound && gameManager.enabledPropTag!=string.Empty)
                {
                    gameManager.propObjsList.Add(projectileObj.gameObject);
                }
                print(" Put back the prop when it is not used ");
                projectileObj.transform.parent = null;
                Destroy(projectileObj, 0.1f);
            }

            // Player1 on easier levels, up to AILevelDifficulty, goes idle and waits 1 second
            // before its next AI choice.
            if (gameObject.name == "Player1" && gameManager.levelNumber <= gameManager.AILevelDifficulty)
            {
                AIState = AIStates.kIdle;
                StopCoroutine("getNextAIMove");
                StartCoroutine("getNextAIMove", 1.0f);
            }
        }
		
		UFE.PlaySound(hitSound);
		
		// The first-hit alert names whoever lands first; the flag is set on the attacker's script.
		if(!firstHit && !opControlsScript.firstHit){
			opControlsScript.firstHit = true;
			UFE.FireAlert(SetStringValues(UFE.config.selectedLanguage.firstHit, opInfo), opInfo);
			UFE.PlaySound(UFE.config.announcerOptions.firstHit);
		}
		
		UFE.FireHit(myHitBoxesScript.getStrokeHitBox(), opControlsScript.currentMove, opInfo);
		
		// A percentage is turned into points here, for this hit only, so a Hit that lands again
		// takes the same percent. Example: 10% of 1000 life gives 100 each time.
		float damageOnHit = hit.damageOnHit;
		if(hit.damageType == DamageType.Percentage){
			damageOnHit = myInfo.lifePoints * (hit.damageOnHit / 100f);
		}

        // Coins and gems come from hits Player1 takes, looked up by damage.
        if (transform.name == "Player1")
        {
            OnHitcoins((int)damageOnHit, killFxTime, location);

        }
		
		float appliedDamage = 0;
		// Damage drops 10, 20 or 40 percent per earlier combo hit: 100 damage at Medium with
		// comboHits 2 gives 100 - 40 = 60, then at least minDamage and times the armor or counter
		// bonus.
		if(!hit.damageScaling || UFE.config.comboOptions.damageDeterioration == Sizes.None){
			appliedDamage = damageOnHit;
		}else if(UFE.config.comboOptions.damageDeterioration == Sizes.Small){
			appliedDamage = damageOnHit - (damageOnHit * comboHits * 0.1f);
		}else if(UFE.config.comboOptions.damageDeterioration == Sizes.Medium){
			appliedDamage = damageOnHit - (damageOnHit * comboHits * 0.2f);
		}else if(UFE.config.comboOptions.damageDeterioration == Sizes.High){
			appliedDamage = damageOnHit - (damageOnHit * comboHits * 0.4f);
		}
		
		if(appliedDamage < UFE.config.comboOptions.minDamage){
			appliedDamage = UFE.config.comboOptions.minDamage;
		}
		
		appliedDamage *= extraDamageBonus;
		// DamageMe returns true when either fighter is out of life or the timer has run out.
		isDead = DamageMe(appliedDamage);
		stunned = true;



        int frameAdvantage = 0;
		
		if(hit.hitStunType == HitStunType.FrameAdvantage){
			frameAdvantage = hit.frameAdvantageOnHit + remainingFrames;
			if(frameAdvantage<1){
				frameAdvantage = 1;
			}
			
			// Fewer frames than minHitStun are raised to it before they become seconds.
			if(frameAdvantage<UFE.config.comboOptions.minHitStun){
				frameAdvantage = (int)UFE.config.comboOptions.minHitStun;
			}
			
			stunTime = (float)frameAdvantage/(float)UFE.config.fps;
		}else if(hit.hitStunType == HitStunType.Frames){
			frameAdvantage = (int)hit.hitStunOnHit;
			if(frameAdvantage<1){
				frameAdvantage = 1;
			}
			
			if(frameAdvantage<UFE.config.comboOptions.minHitStun){
				frameAdvantage = (int)UFE.config.comboOptions.minHitStun;
			}
			
			stunTime = (float)frameAdvantage/(float)UFE.config.fps;
		}else{
			stunTime = hit.hitStunOnHit;
		}
		// Each earlier combo hit takes 0.01, 0.02 or 0.04 s off the stun unless the hit resets
		// stun.
		if(!hit.resetPreviousHitStun){
			if(UFE.config.comboOptions.hitStunDeterioration == Sizes.Small){
				stunTime -= comboHits * 0.01f;
			}else if(UFE.config.comboOptions.hitStunDeterioration == Sizes.Medium){
				stunTime -= comboHits * 0.02f;
			}else if(UFE.config.comboOptions.hitStunDeterioration == Sizes.High){
				stunTime -= comboHits * 0.04f;
			}
		}
		
		stunTime *= extraHitStunBonus;
		
		comboHits++;
		
		// Vertical push shrinks with juggle hits, by 4, 10 or 30 percent each: push 10 on a hit
		// with airJuggleHits 2 at Medium gives 10 - 2 = 8, never under minPushForce. With
		// ComboHits counting, the juggle count follows the combo.
		newPushForce = hit.pushForce.y;
		if(newPushForce>0 || isDead){
			if(UFE.config.comboOptions.airJuggleDeteriorationType == AirJuggleDeteriorationType.ComboHits){
				airJuggleHits = comboHits - 1;
			}
			
			if(UFE.config.comboOptions.airJuggleDeterioration == Sizes.None){
				newPushForce = hit.pushForce.y;
			}else if(UFE.config.comboOptions.airJuggleDeterioration == Sizes.Small){
				newPushForce = hit.pushForce.y - (hit.pushForce.y * airJuggleHits * 0.04f);
			}else if(UFE.config.comboOptions.airJuggleDeterioration == Sizes.Medium){
				newPushForce = hit.pushForce.y - (hit.pushForce.y * airJuggleHits * 0.1f);
			}else if(UFE.config.comboOptions.airJuggleDeterioration == Sizes.High){
				newPushForce = hit.pushForce.y - (hit.pushForce.y * airJuggleHits * 0.3f);
			}
			
			if(newPushForce < UFE.config.comboOptions.minPushForce){
				newPushForce = UFE.config.comboOptions.minPushForce;
			}
			
			airJuggleHits++;
		}
		
		if(UFE.config.comboOptions.fixJuggleWeight){
			myPhysicsScript.ApplyNewWeight(UFE.config.comboOptions.juggleWeight);
		}
		
		// A dead fighter never leaves stun through the countdown.
		if(isDead){
			stunTime = 9999;
		}
		
		float animationSpeed = 0;
		// Air hits: stun is capped at twice the air time of the vertical push, and the clip is
		// sped to fit.
		if(airHit ||(UFE.config.comboOptions.neverAirRecover && hit.pushForce.y>0)){
			float airTime = myPhysicsScript.GetAirTime(hit.pushForce.y) * 2;
			if(stunTime > airTime){
				stunTime = airTime;
			}
			
			animationSpeed = myMoveSetScript.GetAnimationLengh(currentHitAnimation) / stunTime;
			
			myPhysicsScript.ResetForces(hit.resetPreviousHorizontalPush, hit.resetPreviousVerticalPush);
            myPhysicsScript.AddForce(new Vector2(returnForceToAdd(hit.pushForce.x), newPushForce), -opControlsScript.mirror);
        }else{
			
			// Knockdowns: stun is the clip length at its own speed plus stand-up and knocked-out
			// time, and the fighter is put Down with forces reset.
			float animationLenght = 0;
			
			if(hit.hitType == HitType.HighKnockdown){
				animationLenght = myMoveSetScript.GetAnimationLengh(currentHitAnimation)/myMoveSetScript.basicMoves.getHitHighKnockdown.animationSpeed;
				stunTime = animationLenght + AdjustKnockdownVariables(UFE.config.knockDownOptions.high);
			}else if(hit.hitType == HitType.HighLowKnockdown){
				animationLenght = myMoveSetScript.GetAnimationLengh(currentHitAnimation)/myMoveSetScript.basicMoves.getHitHighLowKnockdown.animationSpeed;
				stunTime = animationLenght + AdjustKnockdownVariables(UFE.config.knockDownOptions.highLow);
			}else if(hit.hitType == HitType.Sweep){
				animationLenght = myMoveSetScript.GetAnimationLengh(currentHitAnimation)/myMoveSetScript.basicMoves.getHitSweep.animationSpeed;
				stunTime = animationLenght + AdjustKnockdownVariables(UFE.config.knockDownOptions.sweep);
			}else if(hit.hitStrength == HitStrengh.Crumple){
				// Crumple stun gets the crumple stand-up time added.
				stunTime+= UFE.config.knockDownOptions.crumple.standUpTime;
			}else if(hit.hitStrength != HitStrengh.Crumple){
				// Other grounded hits slow their clip across the stun and push. Player2, and
				// Player1 above AILevelDifficulty, are pushed by pushPercentage; on easier levels
				// Player1 is too until its streak limit, then once at full push as the streak
				// restarts.
				hitStunDeceleration = myMoveSetScript.GetAnimationLengh(currentHitAnimation) / Mathf.Pow(stunTime, 2);
				animationSpeed = myMoveSetScript.GetAnimationLengh(currentHitAnimation) / stunTime;
				
				myPhysicsScript.ResetForces(hit.resetPreviousHorizontalPush, hit.resetPreviousVerticalPush);

				if(this.transform.name == "Player2")
				{
					myPhysicsScript.AddForce(new Vector2( returnForceToAdd(hit.pushForce.x), newPushForce), -opControlsScript.mirror);
				}

				if(this.transform.name == "Player1")
				{
					if(gameManager.levelNumber > gameManager.AILevelDifficulty)
					{
						myPhysicsScript.AddForce(new Vector2( returnForceToAdd(hit.pushForce.x), newPushForce), -opControlsScript.mirror);
					}
					else if(gameManager.player1ContinuousHit < gameManager.numberOfHitsCanTakeContinuously)
					{
						myPhysicsScript.AddForce(new Vector2( returnForceToAdd(hit.pushForce.x), newPushForce), -opControlsScript.mirror);
					}
					else
					{
						gameManager.numberOfHitsCanTakeContinuously = UnityEngine.Random.Range(1, 3);
						gameManager.player1ContinuousHit = 0;

						myPhysicsScript.AddForce(new Vector2( (hit.pushForce.x), newPushForce), -opControlsScript.mirror);
					}
				}
			}
		}
		
		// resetAnimationOnHit decides whether the clip restarts from the beginning.
		myMoveSetScript.PlayBasicMove(playMove, currentHitAnimation, UFE.config.hitOptions.resetAnimationOnHit);
		
		if(animationSpeed>0){
			// Clips that decelerate start 1.5 times faster.
			if(hitStunDeceleration > 0){
				animationSpeed*=1.5f;
			}
			myMoveSetScript.SetAnimationSpeed(currentHitAnimation, animationSpeed);	
		}
		
		HitPause();
		Invoke("HitUnpause", GetFreezingTime(hit.hitStrength));
		
		float multiplyResetTime = 1;
		if(hit.spaceBetweenHits == Sizes.Small){
			multiplyResetTime = 1.1f;
		}else if(hit.spaceBetweenHits == Sizes.Medium){
			multiplyResetTime = 1.3f;
		}else if(hit.spaceBetweenHits == Sizes.High){
			multiplyResetTime = 1.7f;
		}
		
		myHitBoxesScript.Invoke("resetHit", GetFreezingTime(hit.hitStrength) * multiplyResetTime);
	}
	
	/// <summary>
	/// Puts the fighter Down with forces cleared and returns the extra stun: stand-up plus
	/// knocked-out time.
	/// </summary>
	private float AdjustKnockdownVariables(SubKnockdownOptions knockdownOptions){
		myPhysicsScript.ResetForces(true, true);
		currentState = PossibleStates.Down;
		return knockdownOptions.standUpTime + knockdownOptions.knockedOutTime;
	}
	
	/// <summary>
	/// Picks the clip slot for a strength: Weak the main clip, Medium slot 2, Heavy 3, Custom1 to
	/// Custom3 slots 4 to 6; a missing slot falls back to the main clip.
	/// </summary>
	private string GetHitAnimation(BasicMoveInfo hitMove, Hit hit){
		if(hit.hitStrength == HitStrengh.Weak){
			return hitMove.name;
		}
		
		if(hitMove.clip2!=null && hit.hitStrength == HitStrengh.Medium){
			return myMoveSetScript.GetAnimationString(hitMove, 2);
		}
		
		if(hitMove.clip3!=null && hit.hitStrength == HitStrengh.Heavy){
			return myMoveSetScript.GetAnimationString(hitMove, 3);
		}
		
		if(hitMove.clip4!=null && hit.hitStrength == HitStrengh.Custom1){
			return myMoveSetScript.GetAnimationString(hitMove, 4);
		}
		
		if(hitMove.clip5!=null && hit.hitStrength == HitStrengh.Custom2){
			return myMoveSetScript.GetAnimationString(hitMove, 5);
		}
		
		if(hitMove.clip6!=null && hit.hitStrength == HitStrengh.Custom3){
			return myMoveSetScript.GetAnimationString(hitMove, 6);
		}
		
		return hitMove.name;
	}
	
	/// <summary>
	/// Copies a strength's shake settings into this fighter's fields and its sound and effect
	/// lifetime into the ref outputs; the hit's own sound override comes before the option's sound.
	/// </summary>
	private GameObject GetHitData(HitTypeOptions hitTypeOptions, ref float killTime, ref AudioClip hitSound, Hit hit){
		shakeCamera = hitTypeOptions.shakeCameraOnHit;
		shakeCharacter = hitTypeOptions.shakeCharacterOnHit;
		shakeDensity = hitTypeOptions.shakeDensity;

        if (hit.hitSoundOverride!=null){
			hitSound = hit.hitSoundOverride;
		}else if(hitTypeOptions.hitSound!=null){
			hitSound = hitTypeOptions.hitSound;
		}
		
		killTime = hitTypeOptions.killTime;
		return hitTypeOptions.hitParticle;
	}
	
	public void ToggleHeadLook(bool flag){
	}
	
	/// <summary>
	/// Rewards a hit on Player1 with a message and a cash figure beside the contact point. Damage
	/// values with no case give nothing and leave the prefab texts. It reloads the save, adds cash
	/// and, outside the free version, gems, writes totals back as strings, saves, and removes both
	/// texts with the hit effect.
	/// </summary>
	private void OnHitcoins(int damageval,float effectKillTime,Vector3 location){

        MessageTxt messageTxt = Camera.main.GetComponent("MessageTxt") as MessageTxt;
        GameObject message = (GameObject)Instantiate(messageTxt.MessageText, messageTxt.MessageText.transform.position, Quaternion.identity);
        EasyFontTextMesh messageText = message.GetComponent("EasyFontTextMesh") as EasyFontTextMesh;
        Vector3 cashPos = new Vector3(location.x + 1, location.y, location.z);
        GameObject cashMessage = (GameObject)Instantiate(messageTxt.CashText, cashPos, messageTxt.CashText.transform.rotation);
        EasyFontTextMesh cashText = cashMessage.GetComponent("EasyFontTextMesh") as EasyFontTextMesh;




        int cash = 0;
        int gems = 0;
        // Exact damage values only, after the int cast: 50 damage gives $200 and 1 gem.
        switch (damageval)
        {
            case 40: cash = 50; gems = 1; messageText.Text = "Good job!"; cashText.Text = "$" + cash; break;
            case 45: cash = 150; gems = 1; messageText.Text = "Excellent job!"; cashText.Text = "$" + cash; break;
            case 50: cash = 200; gems = 1; messageText.Text = "Great job!"; cashText.Text = "$" + cash; break;
            case 55: cash = 250; gems = 1; messageText.Text = "Awesome job!"; cashText.Text = "$" + cash; break;
            case 60: cash = 300; gems = 1; messageText.Text = "good job!"; cashText.Text = "$" + cash; break;
            case 65: cash = 500; messageText.Text = "Excellent job!"; cashText.Text = "$" + cash; break;
            case 70: cash = 600; gems = 1; messageText.Text = "Great job!"; cashText.Text = "$" + cash; break;
            case 75: cash = 1000; gems = 1; messageText.Text = "Awesome job!"; cashText.Text = "$" + cash; break;
            case 80: cash = 500; gems = 1; messageText.Text = "GoodJob job!"; cashText.Text = "$" + cash; break;
            case 85: cash = 800; gems = 1; messageText.Text = "Excellent job!"; cashText.Text = "$" + cash; break;
            case 90: cash = 600; gems = 1; messageText.Text = "Great job!"; cashText.Text = "$" + cash; break;
            case 95: cash = 900; messageText.Text = "Awesome job!"; cashText.Text = "$" + cash; break;
            case 100: cash = 1000; gems = 1; messageText.Text = "Awesome job!"; cashText.Text = "$" + cash; break;

        }
        // Reload first so the amounts add to the latest saved totals.
        GetDictionaryDetails();
        Totalcoins = Totalcoins + cash;
        TotalCollectedCoins = TotalCollectedCoins + cash;
        if (!gameManager.isFreeVersion)
        {
            Totalgems = Totalgems + gems;
        }
        EgoCrushDic["Coins"] = string.Empty + Totalcoins;
        EgoCrushDic["Gems"] = string.Empty + Totalgems;
        EgoCrushDic["CollectedCoins"] = string.Empty + TotalCollectedCoins;

        SaveDataBase(EgoCrushIDictionaryRoot);
        Destroy(cashMessage, effectKillTime);
        Destroy(message, effectKillTime);

    }

	/// <summary>
	/// Freezes this fighter's physics and animation; with camera shake on, the camera also steps
	/// half a unit forward.
	/// </summary>
	private void HitPause(){
		if(shakeCamera){
			Camera.main.transform.position += Vector3.forward/2;
		}
		
		myPhysicsScript.freeze = true;
		PausePlayAnimation(true);
	}
	
	/// <summary>
	/// Unfreezes, unless the camera is free.
	/// </summary>
	private void HitUnpause(){
		if(UFE.freeCamera){
			return;
		}
		
		PausePlayAnimation(false);
		myPhysicsScript.freeze = false;
	}
	
	/// <summary>
	/// Pausing sets the speed to 0 except for a dead fighter; unpausing restores the saved speed.
	/// </summary>
	private void PausePlayAnimation(bool pause){
		if(pause){
			if(!isDead){
				myMoveSetScript.SetAnimationSpeed(0);
			}
		}else{
			myMoveSetScript.RestoreAnimationSpeed();
		}
	}
	
	/// <summary>
	/// Gauge stays within 0 and maxGaugePoints across AddGauge and RemoveGauge.
	/// </summary>
	private void AddGauge(float gaugeGain){
		this.myInfo.currentGaugePoints += gaugeGain;
		if(this.myInfo.currentGaugePoints > this.myInfo.maxGaugePoints){
			this.myInfo.currentGaugePoints = this.myInfo.maxGaugePoints;
		}
	}
	
	private void RemoveGauge(float gaugeLoss){
		this.myInfo.currentGaugePoints -= gaugeLoss;
		if(this.myInfo.currentGaugePoints < 0){
			this.myInfo.currentGaugePoints = 0;
		}
	}
	
	/// <summary>
	/// Applies damage and reports whether the fight is over. Training mode never damages; if either
	/// side is already out or the timer ran out, it returns true without damage. At zero life it
	/// plays the death sound, pauses the timer, hides the pause button, and either slows time
	/// before ReturnTimeScale or ends the round in 3 seconds.
	/// </summary>
	private bool DamageMe(float damage){
		if(UFE.config.trainingMode){
			return false;
		}
		if(this.myInfo.currentLifePoints <= 0 || opInfo.currentLifePoints <= 0){
			return true;
		}

		if(UFE.GetTimer() <= 0 && UFE.config.roundOptions.hasTimer){
			return true;
		}

		this.myInfo.currentLifePoints-=damage;
		UFE.SetLifePoints(this.myInfo.currentLifePoints, myInfo);
		
		if(this.myInfo.currentLifePoints <= 0){
			UFE.PlaySound(this.myInfo.deathSound);
			UFE.PauseTimer();

            pausebutton = GameObject.FindGameObjectWithTag("Pause");
            if (pausebutton)
            {
                pausebutton.SetActive(false);
            }


            if (UFE.config.roundOptions.slowMotionKO)
            {
                // Invoke runs on scaled time, so 0.4 s at 20% speed lasts about 2 real seconds.
                Time.timeScale *= 0.2f;
                Invoke("ReturnTimeScale", 0.4f);
            }
            else
            {
                StopCoroutine("getNextAIMove");
                isRoundEnd = true;
                distanceBtwPlayers = maxDistanceBtwPlayers;
                Invoke("EndRound", 3);
            }
			return true;
		}
		
		return false;
	}
	
	/// <summary>
	/// Restores the game speed, stops the AI, turns off the touch joystick found by tag, and ends
	/// the round a second later.
	/// </summary>
	private void ReturnTimeScale () {
		Time.timeScale = UFE.config.gameSpeed;
		StopCoroutine("getNextAIMove");
        isRoundEnd = true;
        GameObject JoystickOBJ = GameObject.FindWithTag("CF_Joystick");
        JoystickOBJ.transform.GetComponent<TouchController>().enabled = false;

        Invoke("EndRound", 1);
    }
	
	/// <summary>
	/// Called on the loser's script, since the opponent's roundsWon is credited below. It locks
	/// both players and waits, retrying each second, until both are grounded. Then, by side, it
	/// compares life fractions, and on a win advances roundNumber and levelNumber, marks unlocked
	/// rounds true in the save and saves it. Finally it fires round end and starts the outro or a
	/// new round.
	/// </summary>
	private void EndRound () {

        Debug.Log("The Ad Value is " + gameManager.IsAdfree);
        isRoundEnd = true;
        opControlsScript.isRoundEnd = true;

		UFE.config.lockMovements = true;
		UFE.config.lockInputs = true;

        StopCoroutine("getNextAIMove");
        // Round-end handling waits until both fighters are on the ground, and tries again every
        // second, before the round is scored (a retry must not score it twice).
        if (!opPhysicsScript.IsGrounded() || !myPhysicsScript.IsGrounded()) {
            StopCoroutine("getNextAIMove");
            isRoundEnd = true;
            Invoke("EndRound", 1);
			return;
		}

        // Player2's branch counts a win when Player2's life fraction is the higher one.
        if (this.gameObject.name == "Player2") {
            Debug.Log("The Ad Value is " + gameManager.IsAdfree);
            Debug.Log("Oponnent Wins the Game");
            StopCoroutine("getNextAIMove");
            GameObject JoystickOBJ = GameObject.FindWithTag("CF_Joystick");
            JoystickOBJ.transform.GetComponent<TouchController>().enabled = false;
            float opPercentLife = opInfo.currentLifePoints / opInfo.lifePoints;
            float myPercentLife = myInfo.currentLifePoints / myInfo.lifePoints;

            if (myPercentLife > opPercentLife)
            {
                gameManager.isHeroWon = true;

                gameManager.roundNumber++;
                // levelNumber is roundNumber over LEVELROUNDS rounded up, and roundcount the round
                // within it: with LEVELROUNDS 3, round 7 gives level 3 and roundcount 1.
                gameManager.levelNumber = Mathf.CeilToInt((float)gameManager.roundNumber / (float)gameManager.LEVELROUNDS);

                opControlsScript.isDead = true;

                int roundcount = gameManager.roundNumber % gameManager.LEVELROUNDS;
                if (roundcount == 0)
                {
                    roundcount = gameManager.LEVELROUNDS;
                }
                
                // Every level from the stored one up to the one before the new level gets all
                // rounds marked, then the new level up to roundcount, and the stored level becomes
                // the new one.
                if (gameManager.levelNumber > levelnumber)
                {
                    Debug.Log("the current level is bigger");

                    for (int levels = levelnumber; levels < gameManager.levelNumber; levels++)
                    {
                        string level = "level" + levels;
                        levelnodic = EgoCrushDic[level] as System.Collections.IDictionary;
                        for (int i = 1; i <= gameManager.LEVELROUNDS; i++)
                        {
                            string round = "round" + i;
                            levelnodic[round] = "true";
                        }
                    }
                    int newlevel = gameManager.levelNumber;
                    string levelname = "level" + newlevel;
                    levelnodic = EgoCrushDic[levelname] as System.Collections.IDictionary;
                    for (int i = 1; i <= roundcount; i++)
                    {
                        string round = "round" + i;
                        levelnodic[round] = "true";

                    }
                    EgoCrushDic["levelnumber"] = string.Empty + newlevel;

                }
                else if (gameManager.levelNumber == levelnumber)
                {
                    Debug.Log("the current level is equal");

                    int newlevel = gameManager.levelNumber;
                    string levelname = "level" + newlevel;
                    levelnodic = EgoCrushDic[levelname] as System.Collections.IDictionary;
                    Debug.Log(roundcount);
                    
                    for (int i = 1; i <= roundcount; i++)
                    {
                        string round = "round" + i;
                        bool value = true;
                        Debug.Log("roundno is" + round.ToString());
                        Debug.Log(levelnodic[round]);

                        levelnodic[round] = string.Empty + value;
                        Debug.Log(levelnodic[round]);
                    }
                }
				
				SaveDataBase(EgoCrushIDictionaryRoot);
			}
			else
            {
                // Otherwise a full-screen ad shows unless ad-free.
                if (gameManager.levelNumber >= 1 && !gameManager.IsAdfree)
                {
                    gameManager.googleAdfullScript.ShowFullScreenAd();
                }
                gameManager.isHeroWon = false;
            }
        }
        else if (this.gameObject.name == "Player1")
        {

            StopCoroutine("getNextAIMove");
            GameObject JoystickOBJ = GameObject.FindWithTag("CF_Joystick");
            JoystickOBJ.transform.GetComponent<TouchController>().enabled = false;
            float opPercentLife = opInfo.currentLifePoints / opInfo.lifePoints;
            float myPercentLife = myInfo.currentLifePoints / myInfo.lifePoints;

            // Player1's branch counts a win when Player2's life fraction is the higher one. The ad
            // then shows unless ad-free, and marking is limited by unLockLevels and
            // isPurchageAllLevels, to levels up to 10 and, in the new level, to rounds 1 to 3.
            if (opPercentLife > myPercentLife)
            {
                gameManager.isHeroWon = true;
                gameManager.roundNumber++;
                gameManager.levelNumber = Mathf.CeilToInt((float)gameManager.roundNumber / (float)gameManager.LEVELROUNDS);
                
                if (gameManager.levelNumber==3 && gameManager.roundNumber==7)
                {
                    Debug.Log("The LEVEL 2 IS CLeard");
                    EgoCrushDic["Level2Cleard"] = "true";
                }

                if (gameManager.levelNumber >= 1)
                {
                    if (!gameManager.IsAdfree)
                    {
                        gameManager.googleAdfullScript.ShowFullScreenAd();
                    }
                    gameManager.isLevel2Cleard = true;
                    
                }


				if (gameManager.roundNumber==31 && gameManager.levelNumber == 11)
				{
					Debug.Log("We are INside the PLayer1 Function RounD COmplete");
				}
				
                int roundcount = gameManager.roundNumber % gameManager.LEVELROUNDS;
                if (roundcount == 0)
                {
                    roundcount = gameManager.LEVELROUNDS;
                }

                print("UNlocke levels is " + gameManager.unLockLevels);
                if (gameManager.levelNumber > levelnumber)
                {
                    for (int levels = levelnumber; levels < gameManager.levelNumber; levels++)
                    {
                        string level = "level" + levels;

                        levelnodic = EgoCrushDic[level] as System.Collections.IDictionary;

						// Earlier levels are marked only while the new level is below
						// unLockLevels, or equal to it once all levels are bought.
						if(gameManager.levelNumber < gameManager.unLockLevels || (gameManager.levelNumber <= gameManager.unLockLevels && gameManager.isPurchageAllLevels))
						{
                            print("UNlocke levels is " + gameManager.unLockLevels);
                            Debug.Log("We Are unlocking Round when Level is Purchased and till" + gameManager.levelNumber);
                            for (int i = 1; i <= gameManager.LEVELROUNDS; i++)
                            {
                                string round = "round" + i;
                                if (levelnodic[round] != null)
                                {
                                    if (gameManager.levelNumber <= 10 )
                                    {
                                        levelnodic[round] = "true";
                                    }
                                }
                            }
                        }

                    }
                    int newlevel = gameManager.levelNumber;
                    string levelname = "level" + newlevel;
                    print(" newlevel" +newlevel+ "gameManager.levelNumber" + gameManager.levelNumber + "gameManager.roundNumber" + gameManager.roundNumber);
                    print("UNlocke levels is " + gameManager.unLockLevels);
                    if (newlevel <= 10)
                    {
                        if (newlevel < gameManager.unLockLevels || (newlevel <= gameManager.unLockLevels && gameManager.isPurchageAllLevels))
                        {
                            Debug.Log("we are inside the UnlockLevels Function!!!! ");
                            levelnodic = EgoCrushDic[levelname] as System.Collections.IDictionary;
                            for (int i = 1; i <= roundcount; i++)
                            {
                                string round = "round" + i;
                                if (i <= 3 && levelnodic[round] != null)
                                {
                                    if (gameManager.levelNumber <= 10 )
                                    {
                                        levelnodic[round] = "true";
                                    }
                                }
                            }


                            EgoCrushDic["levelnumber"] = string.Empty + newlevel;
                        }
                    }

                }
                else if (levelnumber == gameManager.levelNumber)
                {

                    if (levelnumber < gameManager.unLockLevels || gameManager.isPurchageAllLevels)
                    {
                        Debug.Log("the current level is equal");

                        int newlevel = gameManager.levelNumber;
                        string levelname = "level" + newlevel;
                        levelnodic = EgoCrushDic[levelname] as System.Collections.IDictionary;
                        for (int i = 1; i <= roundcount; i++)
                        {
                            string round = "round" + i;
                            bool value = true;

                            levelnodic[round] = string.Empty + value;
                        }
                    }
                }
                // A win moves the achievement object into place and sends the rank achievement.
                if (gameManager.isHeroWon)
                {
                    Vector3 AchieveOBJPos = new Vector3(0, 750, -250);
                    AchievemetGameOBJ = GameObject.Find("AchievementObj");
                    gameManager.Achievement_Min_Y = 300;
                    gameManager.Achievement_Max_Y = 500;
                    AchievemetGameOBJ.transform.localPosition = AchieveOBJPos;
                    CheckAchievement();
                }

				SaveDataBase(EgoCrushIDictionaryRoot);
			}
			else
            {
                gameManager.isHeroWon = false;
			}
		}
		
		// Both branches continue here: round end is fired and the opponent is credited.
		UFE.FireRoundEnds(opInfo, myInfo);
		
		// Perfect when the winner still has full life.
		if(opInfo.currentLifePoints == opInfo.lifePoints){
			UFE.PlaySound(UFE.config.announcerOptions.perfect);
		}
		opControlsScript.roundsWon++;
		// Enough wins end the game: the winner's outro starts and EndGame follows after
		// delayBeforeEndGame; otherwise another round starts.
		if(this.opControlsScript.roundsWon > Mathf.Ceil(UFE.config.roundOptions.totalRounds/2)){
			opControlsScript.SetMoveToOutro();
			Invoke("EndGame", UFE.config.roundOptions.delayBeforeEndGame);

            UFE.FireAlert(SetStringValues(UFE.config.selectedLanguage.victory, opInfo), null);
            
            if(UFE.config.roundOptions.victoryMusic != null){
				Camera.main.audio.clip = UFE.config.roundOptions.victoryMusic;
			}
			
			if(UFE.config.music){
				Camera.main.audio.Play();
			}
		}else{
			NewRound();
		}

        // Prop timing and the AI throw flags restart for the next round.
        gameManager.timetoEnableProp = 80;
        gameManager.enabledPropTag = string.Empty;
        gameManager.isAicanThrowProp = false;
        gameManager.shouldAIThrowProp = false;
    }


    /// <summary>
    /// Hides the loading indicator two minutes after starting.
    /// </summary>
    IEnumerator LoadingSecondLevelComplete()
    {
        Debug.Log("We are calling Loading Second Level function Before ");
        yield return new WaitForSeconds(120);
        Debug.Log("We are calling Loading Second Level function After 2 Minutes ");
        gameManager.guiscript.LoadingIndicator.SetActive(false);
    }

    /// <summary>
    /// Sends one rank achievement by roundNumber, highest threshold first: roundNumber 13 is above
    /// 12, so WinSVP; 3 or less sends nothing.
    /// </summary>
    private void CheckAchievement()
    {
        if (gameManager.roundNumber > 30)
        {
            AchievemetGameOBJ.SendMessage("AchievementUpdate", "WinChairman");
        }
        else if (gameManager.roundNumber > 27)
        {
            AchievemetGameOBJ.SendMessage("AchievementUpdate", "WinCEO");
        }
        else if (gameManager.roundNumber > 24)
        {
            AchievemetGameOBJ.SendMessage("AchievementUpdate", "WinMD");
        }
        else if (gameManager.roundNumber > 19)
        {
            AchievemetGameOBJ.SendMessage("AchievementUpdate", "WinBOD");
        }
        else if (gameManager.roundNumber > 18)
        {
            AchievemetGameOBJ.SendMessage("AchievementUpdate", "WinCOO");
        }
        else if (gameManager.roundNumber > 14)
        {
            AchievemetGameOBJ.SendMessage("AchievementUpdate", "WinDirector");
        }
        else if (gameManager.roundNumber > 12)
        {
            AchievemetGameOBJ.SendMessage("AchievementUpdate", "WinSVP");
        }
        else if (gameManager.roundNumber > 8)
        {
            AchievemetGameOBJ.SendMessage("AchievementUpdate", "WinVP");
        }
        else if (gameManager.roundNumber > 5)
        {
            AchievemetGameOBJ.SendMessage("AchievementUpdate", "WinGM");
        }
        else if (gameManager.roundNumber > 3)
        {
            AchievemetGameOBJ.SendMessage("AchievementUpdate", "WinManager");
        }
    }
	/// <summary>
	/// Serialises the dictionary to JSON, stores and saves it in PlayerPrefs, then parses it again,
	/// so the static dictionaries point at fresh objects and references taken before the call refer
	/// to the old ones; levelnodic ends up on level2.
	/// </summary>
	public void SaveDataBase(System.Collections.IDictionary newDictionary){
		EgoCrushname = MiniJSONEgoCrush.Json.Serialize(newDictionary);
        PlayerPrefs.SetString("ECDatabase", EgoCrushname);
        PlayerPrefs.Save();
		EgoCrushIDictionaryRoot = MiniJSONEgoCrush.Json.Deserialize(EgoCrushname) as System.Collections.IDictionary;//converts the JSON text to IDictonary
        EgoCrushDic = EgoCrushIDictionaryRoot["EgoCrushData"] as System.Collections.IDictionary; // gets the EgoCrushDic dictionary from the parent dictonary
        levelnodic = EgoCrushDic["level2"] as System.Collections.IDictionary;
        
	}
	/// <summary>
	/// Disarms both blocks and starts the next round after a fade to black when positions reset,
	/// otherwise after 2 seconds.
	/// </summary>
	private void NewRound () {
        potentialBlock = false;
		opControlsScript.potentialBlock = false;

		if(UFE.config.roundOptions.resetPositions) {
			CameraFade.StartAlphaFade(Color.black, false, 1.0f, 2.0f, () => {StartNewRound();});
		}else{
			Invoke("StartNewRound", 2);
		}
	}
	
	/// <summary>
	/// Starts the outro move from frame 0 if one exists; outroPlayed is set either way, which can
	/// keep ReleaseCam from freeing the camera.
	/// </summary>
	public void SetMoveToOutro() {
		currentMove = myMoveSetScript.GetOutro();
		if(currentMove!=null){
			currentMove.currentFrame = 0;
		}
		outroPlayed = true;
	}
	
	/// <summary>
	/// Called on the loser's script, so Player1 here means Player2 wins and the other way round;
	/// the camera's move is stopped.
	/// </summary>
	private void EndGame () {
		StopCoroutine("animatePlayer1");
		UFE.FireGameEnds(opInfo, myInfo);

		if(this.gameObject.name == "Player1"){
			UFE.PlaySound(UFE.config.announcerOptions.player2Wins);
		}else{
			UFE.PlaySound(UFE.config.announcerOptions.player1Wins);
		}
		
		cameraScript.killCamMove = true;
	}
	
	/// <summary>
	/// Prepares a fighter for a new round: start position and idle (or a stand-up if lying down),
	/// life refilled when asked or configured, stun, combo, block and death state cleared, and the
	/// shared prop state and mirror flags reset.
	/// </summary>
	public void ResetData(bool resetLife){
		if(UFE.config.roundOptions.resetPositions){
			if(this.gameObject.name == "Player1"){
				this.transform.position = new Vector2(UFE.config.roundOptions.p1XPosition, 0.009f);
			}else{
				this.transform.position = new Vector2(UFE.config.roundOptions.p2XPosition, 0.009f);
			}
            print("444 Playing Idle Move here ");
            myMoveSetScript.PlayBasicMove(myMoveSetScript.basicMoves.idle, myMoveSetScript.basicMoves.idle.name, 0);
		}else if(currentState == PossibleStates.Down && myPhysicsScript.IsGrounded()){
            myMoveSetScript.PlayAnimation("standUp", 0);
		}
		
		if(resetLife || UFE.config.roundOptions.resetLifePoints){
			this.myInfo.currentLifePoints = this.myInfo.lifePoints;
		}
		
		stunned = false;
		blockStunned = false;
		stunTime = 0;
		comboHits = 0;
		airJuggleHits = 0;
		CheckBlocking(false);
		BlockEffect(false);
		isDead = false;
		myHitBoxesScript.showHitBoxes();
		myPhysicsScript.ResetWeight();
		ToggleHeadLook(true);
		currentState = PossibleStates.Stand;

        gameManager.timetoEnableProp = 80;
        gameManager.enabledPropTag = string.Empty;
        gameManager.isAicanThrowProp = false;
        gameManager.shouldAIThrowProp = false;
        // Both scripts run this, so the shared prop list is empty after a round reset.
        gameManager.propObjsList.Clear();
		
		gameManager.player1Mirrored = false;
		gameManager.player2Mirrored = false;
    }
	
	/// <summary>
	/// Advances the round number and timer, resets this fighter with full life and the opponent
	/// with life as configured, fades back in, locks input until startFight, and lets Player1's
	/// script announce the round again.
	/// </summary>
	private void StartNewRound () {
		UFE.config.currentRound++;
		UFE.ResetTimer();
		ResetData(true);
		opControlsScript.ResetData(false);

		if(UFE.config.roundOptions.resetPositions){
			CameraFade.StartAlphaFade(Color.black, true, 2.0f);
			cameraScript.ResetCam();
		}
		
		UFE.config.lockInputs = true;
		
		if(this.gameObject.name == "Player1"){
			roundMsgCasted = false;
		}else{
			opControlsScript.roundMsgCasted = false;
		}
		
		if(UFE.config.roundOptions.allowMovement){
			UFE.config.lockMovements = false;
		}else{
			UFE.config.lockMovements = true;
		}
	}
	
	/// <summary>
	/// Fills %level%, %combo% (this script's combo count), %round% (the round within the level, 1
	/// to LEVELROUNDS) and %character% in an alert text.
	/// </summary>
	private string SetStringValues(string msg, Character_Info playerInfo){
		msg = msg.Replace("%level%", gameManager.levelNumber.ToString());
		msg = msg.Replace("%combo%", comboHits.ToString());
		
		// With LEVELROUNDS 3, roundNumber 6 gives 0, shown as round 3.
		int gameRoundNo = gameManager.roundNumber % gameManager.LEVELROUNDS;
		if(gameRoundNo == 0) {
			gameRoundNo = gameManager.LEVELROUNDS;
		}
		
		msg = msg.Replace("%round%", gameRoundNo.ToString());
		msg = msg.Replace("%character%", playerInfo.characterName.ToString());
		return msg;
	}

	/// <summary>
	/// Ends stun. A combo of more than one hit taken while not blocking plays the first announcer
	/// entry whose hits the combo reaches and shows the combo alert. Then stun, combo, block and
	/// weight state are cleared and hit boxes shown.
	/// </summary>
	private void ReleaseStun(){
		if(!stunned && !blockStunned){
			return;
		}
		
		if(!isBlocking && comboHits>1){
			foreach(ComboAnnouncer ca in UFE.config.announcerOptions.combos){
				if(comboHits >= ca.hits){
					UFE.PlaySound(ca.audio);
                    break;
				}
			}
			UFE.FireAlert(SetStringValues(UFE.config.selectedLanguage.combo, opInfo), opInfo);
		}

		stunned = false;
		blockStunned = false;
		stunTime = 0;
		comboHits = 0;
		airJuggleHits = 0;
		CheckBlocking(false);
		BlockEffect(false);
		myPhysicsScript.ResetWeight();
		
		if(! isDead){
			ToggleHeadLook(true);
		}
		
		myHitBoxesScript.showHitBoxes();
	}
	
	/// <summary>
	/// Hit pause length per strength; the custom strengths get 0.
	/// </summary>
	public float GetFreezingTime(HitStrengh hitStrength){
		if(hitStrength == HitStrengh.Weak){
			return UFE.config.hitOptions.weakHit.freezingTime;
		}
		
		if(hitStrength == HitStrengh.Medium){
			return UFE.config.hitOptions.mediumHit.freezingTime;
		}
		
		if(hitStrength == HitStrengh.Heavy){
			return UFE.config.hitOptions.heavyHit.freezingTime;
		}
		
		if(hitStrength == HitStrengh.Crumple){
			return UFE.config.hitOptions.crumpleHit.freezingTime;
		}
		
		return 0;
	}
	
	/// <summary>
	/// Moves the camera by the same random amount on x and y, up to 0.2 times the shake left.
	/// </summary>
	private void shakeCam(){
		float amount = UnityEngine.Random.Range(-0.2f * shakeDensity, 0.2f * shakeDensity);
		Camera.main.transform.position += new Vector3(amount, amount, 0);
	}
	
	/// <summary>
	/// Offsets the model on x between -0.1 and 0.2 times the shake left.
	/// </summary>
	private void shake(){
		float amount = UnityEngine.Random.Range(-0.1f * shakeDensity, 0.2f * shakeDensity);
		character.transform.localPosition = new Vector3(amount, 0, 0);
	}
	#endregion
	
	#region AI Methods
	
	/// <summary>
	/// AI attack: after 0.1 s, unless the round ended or the opponent is down, asks for the move
	/// bound to Button1 in the first slot and starts it if allowed, otherwise queues it.
	/// </summary>
	IEnumerator animatePlayer1()
	{
		yield return new WaitForSeconds(0.1f);
        if (!isRoundEnd && opControlsScript.currentState != PossibleStates.Down)
        {
            print(" Play AI next move here ");
            ButtonPress[] btn = new ButtonPress[10];
            btn[0] = ButtonPress.Button1;
            storedMove = myMoveSetScript.GetMove(btn, 0, currentMove);
            if (currentMove == null || currentMove.cancelable)
            {
                if (storedMove != null)
                {
                    currentMove = storedMove;
                    yield break;
                }
            }

            if (storedMove != null)
            {
                storedMoveTime = UFE.config.storedExecutionDelay;
            }
        }
	}
	
	/// <summary>
	/// Player1's AI decision. A 1-99 roll picks from the near bands when closer than
	/// distanceBtwPlayers (idle, attack, else retreat) or the far bands (idle, else approach). A
	/// held prop forces attack, and idle after idle or retreat after approach rolls again. Once the
	/// timer is half a spacing past the lit prop, the AI is told to throw. The state's action runs
	/// and the next decision is scheduled.
	/// </summary>
	private void checkForNewState(){

		float distance = Vector3.Distance(opponent.transform.position, this.gameObject.transform.position);

		
		int chance = UnityEngine.Random.Range(1,100);
		
		if(distance < distanceBtwPlayers){
			
			// Idle is tested first, so it wins where bands overlap: with idle 1-30 and attack
			// 31-70, a roll of 45 attacks and 85 retreats.
			if(chance >= aiMove.nearMinIdleRange && chance <= aiMove.nearMaxIdleRange){
				AIState = AIStates.kIdle;
			}else if(chance >= aiMove.nearMinAttackRange && chance <= aiMove.nearMaxAttackRange){
				AIState = AIStates.kAttack;
			}else{
				AIState = AIStates.kMoveAwayFromPlayer;
			}
		}
		else{
			
			if(chance >= aiMove.farMinIdleRange && chance <= aiMove.farMaxIdleRange){
				AIState = AIStates.kIdle;
			}else{
				AIState = AIStates.kMoveTowardsPlayer;
			}
		}


        if (isProjectileCreated)
        {
            AIState = AIStates.kAttack;
        }

        // A reroll calls this method again in the same frame.
        if (prevState == AIStates.kIdle && AIState == AIStates.kIdle)
        {
            checkForNewState();
            return;
        }

        if (prevState == AIStates.kMoveTowardsPlayer && AIState == AIStates.kMoveAwayFromPlayer)
        {
            checkForNewState();
            return;
        }

        // A prop lit at 60 with spacing 20 lets the AI throw once the timer is at 50 or below.
        if (UFE.GetTimer() <= (timetoAIEnableProp - (timefornextPropEnable / 2)) && gameManager.enabledPropTag != string.Empty)
        {
            gameManager.shouldAIThrowProp = true;
            AIState = AIStates.kAttack;
            timetoAIEnableProp = gameManager.timetoEnableProp;
        }
        prevState = AIState;
		float nextState = 0;
		
		switch (AIState) {
			case AIStates.kIdle:
				nextState = UnityEngine.Random.Range(aiMove.minNextIdleRange, aiMove.maxNextIdleRange);
				break;
			case AIStates.kAttack:
               
            // A due throw starts animatePlayer1; otherwise beyond 5 units the AI jumps in and
            // attacks, and closer it attacks unless down.
            if (gameManager.shouldAIThrowProp && currentState != PossibleStates.Down)
            {
				StartCoroutine("animatePlayer1");
			}
			else if (gameManager.distanceBtwPlayers > 5) {

			jumpAndAttack ();
			} 
			else if (currentState != PossibleStates.Down)
            {
				StartCoroutine("animatePlayer1");
			}
			nextState = UnityEngine.Random.Range(aiMove.minNextAttackRange, aiMove.maxNextAttackRange);
				break;
			case AIStates.kMoveTowardsPlayer:
				
				jumpAndWalk(distance);
                nextState = UnityEngine.Random.Range(aiMove.minNextMoveNearRange, aiMove.maxNextMoveNearRange);
				break;
			case AIStates.kMoveAwayFromPlayer:
				jumpAndWalk(distance);
                nextState = UnityEngine.Random.Range(aiMove.minNextMoveAwayRange, aiMove.maxNextMoveAwayRange);
				break;	
			default:
				nextState = UnityEngine.Random.Range(aiMove.minNextIdleRange, aiMove.maxNextIdleRange);
				break;
		}
		// The next decision follows a random delay from the chosen state's Next range.
		StartCoroutine("getNextAIMove", nextState);
		
	}
	
	/// <summary>
	/// Waits the delay, then decides again unless the round has ended; stopped by name at round end
	/// and when Player1 is hit on easier levels.
	/// </summary>
	IEnumerator getNextAIMove(float delay){
		yield return new WaitForSeconds(delay);
		if(!isRoundEnd){
			checkForNewState();
		}
	}
	
	
	/// <summary>
	/// Loads AI tuning from gameManager.mainDifficultyManagerDict: Level&lt;n&gt;, then
	/// Round&lt;r&gt; with r from 1 to LEVELROUNDS. Values are strings, parsed as ints or, with the
	/// invariant culture, as floats so '.' is always the decimal mark. Player1's script also fills
	/// the shared prop list from UFE.config.properties by the listed indexes.
	/// </summary>
	private void getAIValues(){
		System.Collections.IDictionary levelIDictionary =  (System.Collections.IDictionary) gameManager.mainDifficultyManagerDict["Level"+gameManager.levelNumber];
		
		// With LEVELROUNDS 3, roundNumber 4 reads Round1.
		int roundNumW =  gameManager.roundNumber%gameManager.LEVELROUNDS;
		
		if(roundNumW == 0){
			roundNumW = gameManager.LEVELROUNDS;
		}
		
		System.Collections.IDictionary roundIDictionary = (System.Collections.IDictionary)levelIDictionary["Round"+roundNumW];
		System.Collections.IDictionary NextStateTimings = (System.Collections.IDictionary)roundIDictionary["NextStateTimings"];
		
		System.Collections.IDictionary FarIDictionary = (System.Collections.IDictionary)roundIDictionary["Far"];
		System.Collections.IDictionary NearIDictionary = (System.Collections.IDictionary)roundIDictionary["Near"];
		propertiesList = (IList)roundIDictionary["Properties"];

        if (this.gameObject.name == "Player1")
        {
            gameManager.propObjsList.Clear();
            if (propertiesList.Count > 0)
            {
                for (int i = 0; i < propertiesList.Count; i++)
                {
                    int propertyIndex = int.Parse((string)propertiesList[i]);

                    GameObject Prop = UFE.config.properties[propertyIndex].gameObject;

                    gameManager.propObjsList.Add(Prop);


                }
            }
            
        }

        blockingPercentage = int.Parse((string)roundIDictionary["BlockingPercentage"]);
		// PushPercentage is optional; without it pushPercentage keeps its earlier value.
		if(roundIDictionary["PushPercentage"]!=null){
			pushPercentage = float.Parse((string)roundIDictionary["PushPercentage"], CultureInfo.InvariantCulture);
		}
		
		System.Collections.IDictionary FarIdleIDictionary = (System.Collections.IDictionary)FarIDictionary["Idle"];
		aiMove.farMaxIdleRange= int.Parse((string)FarIdleIDictionary["Max"]);
		aiMove.farMinIdleRange = int.Parse((string)FarIdleIDictionary["Min"]);
		
		System.Collections.IDictionary FarMoveIDictionary = (System.Collections.IDictionary)FarIDictionary["Move"];
		aiMove.farMaxMoveRange = int.Parse((string)FarMoveIDictionary["Max"]);
		aiMove.farMinMoveRange = int.Parse((string)FarMoveIDictionary["Min"]);
		
		System.Collections.IDictionary FarAttackIDictionary = (System.Collections.IDictionary)FarIDictionary["Attack"];
		aiMove.farMaxAttackRange = int.Parse((string)FarAttackIDictionary["Max"]);
		aiMove.farMinAttackRange = int.Parse((string)FarAttackIDictionary["Min"]);
		
		System.Collections.IDictionary NearIdleIDictionary= (System.Collections.IDictionary)NearIDictionary["Idle"];
		aiMove.nearMaxIdleRange = int.Parse((string)NearIdleIDictionary["Max"]);
		aiMove.nearMinIdleRange = int.Parse((string)NearIdleIDictionary["Min"]);
		
		System.Collections.IDictionary NearMoveIDictionary = (System.Collections.IDictionary)NearIDictionary["Move"];
		aiMove.nearMaxMoveRange = int.Parse((string)NearMoveIDictionary["Max"]);
		aiMove.nearMinMoveRange = int.Parse((string)NearMoveIDictionary["Min"]);
		
		System.Collections.IDictionary NearAttackIDictionary = (System.Collections.IDictionary)NearIDictionary["Attack"];
		aiMove.nearMaxAttackRange = int.Parse((string)NearAttackIDictionary["Max"]);
		aiMove.nearMinAttackRange = int.Parse((string)NearAttackIDictionary["Min"]);
		
		System.Collections.IDictionary attackIDictionary = (System.Collections.IDictionary)NextStateTimings["Attack"];
		aiMove.maxNextAttackRange = float.Parse((string)attackIDictionary["Max"], CultureInfo.InvariantCulture);
		aiMove.minNextAttackRange = float.Parse((string)attackIDictionary["Min"], CultureInfo.InvariantCulture);
		
		System.Collections.IDictionary idleIDictionary = (System.Collections.IDictionary)NextStateTimings["Idle"];
		aiMove.maxNextIdleRange= float.Parse((string)idleIDictionary["Max"], CultureInfo.InvariantCulture);
		aiMove.minNextIdleRange = float.Parse((string)idleIDictionary["Min"], CultureInfo.InvariantCulture);
		
		System.Collections.IDictionary moveAwayIDictionary = (System.Collections.IDictionary)NextStateTimings["MoveAway"];
		aiMove.maxNextMoveAwayRange = float.Parse((string)moveAwayIDictionary["Max"], CultureInfo.InvariantCulture);
		aiMove.minNextMoveAwayRange = float.Parse((string)moveAwayIDictionary["Min"], CultureInfo.InvariantCulture);
		
		System.Collections.IDictionary moveNearIDictionary = (System.Collections.IDictionary)NextStateTimings["MoveNear"];
		aiMove.maxNextMoveNearRange = float.Parse((string)moveNearIDictionary["Max"], CultureInfo.InvariantCulture);
		aiMove.minNextMoveNearRange= float.Parse((string)moveNearIDictionary["Min"], CultureInfo.InvariantCulture);
	}
	
	/// <summary>
	/// Rolls 1 to 9; on 1 to 4 the AI steps away, or toward when farther than the shared distance,
	/// and jumps. An approach when already close does nothing. Jump is called now and again after
	/// jumpDelay frames.
	/// </summary>
	private void jumpAndWalk(float distance){
		
		int random = UnityEngine.Random.Range(1,10);
		if(random <= 4){
			
			
			if(AIState == AIStates.kMoveAwayFromPlayer){
				myPhysicsScript.Move(-1, -1);
			}
			
			if(AIState == AIStates.kMoveTowardsPlayer && distance > gameManager.distanceBtwPlayers){
				myPhysicsScript.Move(-1, 1);
			}
			else if(AIState == AIStates.kMoveTowardsPlayer){
				return;
			}
			
			myPhysicsScript.Jump();
			myPhysicsScript.isTakingOff = true;
			myPhysicsScript.Invoke("Jump", (float)myInfo.physics.jumpDelay/(float)UFE.config.fps);
        }
		
	}

    /// <summary>
    /// Steps toward the right boundary, jumps as jumpAndWalk does, and starts the attack coroutine,
    /// which attacks 0.1 s later.
    /// </summary>
    public void jumpAndAttack()
    {
        isJumpAttack = true;
        myPhysicsScript.Move(-1, 1);

		myPhysicsScript.Jump();
		myPhysicsScript.isTakingOff = true;
		myPhysicsScript.Invoke("Jump", (float)myInfo.physics.jumpDelay/(float)UFE.config.fps);
        StartCoroutine("animatePlayer1");

    }
	
	#endregion
	
	#region Utility Methods
    /// <summary>
    /// Wait for specified time
    /// </summary>
    public IEnumerator WaitForCompletion(float lifeTime)
    {
       // ResetEffect runs once the wait is over.
       yield return new WaitForSeconds(lifeTime);
       ResetEffect(); //Reset the Effect 
    }

    /// <summary>
    /// Resets the position of the Object
    /// </summary>
    public virtual void ResetEffect()
    {
        // Either stops the particle system and hands the object back to ObjectPool, or destroys
        // it.
        if(poolAfterComplete)
        {
            Particle_pool_obj.transform.particleSystem.Stop(); //Stop playing the Effect
            ObjectPool.instance.PoolObject(Particle_pool_obj); //Add to the Poollist
        }
        else
        {
            Destroy(Particle_pool_obj);
        }
    }

    /// <summary>
    /// Frees loaded assets nothing references any more, such as the blended textures.
    /// </summary>
    private void OnDestroy()
    {
        Resources.UnloadUnusedAssets();
    }

	#endregion

	/// <summary>
	/// Percent of a push: 8 at pushPercentage 75 gives 6.
	/// </summary>
	private float returnForceToAdd(float actualForce){
		return (actualForce / 100) * pushPercentage;
	}

    /// <summary>
    /// Returns a new ARGB32 texture: a copy of the background with the overlay alpha-blended on it
    /// pixel by pixel from the bottom-left corner over the overlay's size; the result is applied
    /// before returning. Reading pixels needs both textures readable.
    /// </summary>
    Texture2D CombineTextures(Texture2D Background, Texture2D Overlay)
    {
        Texture2D ret = new Texture2D(Background.width, Background.height, TextureFormat.ARGB32, false);
        ret.SetPixels(Background.GetPixels());

        for (int y = 0; y < Overlay.height; y++)
        {
            for (int x = 0; x < Overlay.width; x++)
            {

                // The overlay colour is premultiplied by its alpha a, and the background takes the
                // rest, (1 - a).
                Color a = Overlay.GetPixel(x, y) * Overlay.GetPixel(x, y).a;
                Color bg = ret.GetPixel(x, y) * (1 - Overlay.GetPixel(x, y).a);
                // With overlay alpha 0.25, a quarter of the overlay colour is added to three
                // quarters of the background.
                ret.SetPixel(x, y, bg + a);
            }
        }
        ret.Apply();
        return ret;
    }



}
