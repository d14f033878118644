// "TrainingRoom": the fight. The engine's config with the round's fighters (the computer by level,
// the human by the chosen character), the camera with the fight's messages, the HUD and the screens
// a bout leads to, the backdrop, the round's props, and the two players under the camera script.
using System.Collections;
using System.Linq;
using System.Reflection;
using UnityEngine;
using static Host.SceneBuilder;

namespace Host
{
	public static partial class Scenes
	{
		/// <summary>
		/// Ten opponents, one per level, indexed by levelNumber minus one after clamping to 1..10.
		/// For example, level 3 gives "VP". The same names build the backdrop prefab paths and the
		/// HUD's opponent sprites, which are numbered from 1.
		/// </summary>
		static readonly string[] Bosses = { "Manager", "GM", "VP", "SVP", "Director", "COO", "BOD", "MD", "CEO", "Chairman" };
		/// <summary>
		/// Nine characters, indexed by typeofcharacter clamped to 0..8. Indices 0 to 4 take the
		/// Heroine model and 5 to 8 the Hero model. The HUD's player sprites are numbered from 0 in
		/// this order.
		/// </summary>
		static readonly string[] People = { "Player", "HeroineAfrican", "HeroineAmerican", "HeroineIndian", "HeroineJapanese", "HeroAfrican", "HeroAmerican", "HeroIndian", "HeroJapanese" };
		/// <summary>UFE.config.properties: the "Properties" of LevelDetails index into these.</summary>
		static readonly string[] PropNames = { "pen", "laptop", "mug" };

		/// <summary>The fight's prefabs, for Resources.Load: blank backdrops, the models, the props and the effects.</summary>
		static void FightPrefabs()
		{
			// Builds 3 places times 10 bosses, so 30 backdrop paths such as
			// "Location_Less_res/Office_Manager_Ext". Each lambda captures its own place and boss,
			// because a foreach variable is fresh on every pass.
			foreach (string place in new[] { "Office", "BullPen", "Cafeteria" })
				foreach (string boss in Bosses)
					Engine.RegisterPrefab("Location_Less_res/" + place + "_" + boss + "_Ext", () => new GameObject(place + "_" + boss + "_Ext", typeof(tk2dSprite)));
			// The first mesh name is the body and the rest are hair; Model tags them Char_Body and
			// Char_Hair.
			Engine.RegisterPrefab("Characters/Heroine", () => Model("Heroine", "Heroine_Body", "Heroine_INDIAN_HAIR", "Heroine_American_Japnese", "Heroine_african"));
			Engine.RegisterPrefab("Characters/Hero", () => Model("Hero", "Hero_Body", "Hero_Japnese_hair", "Hero_african_hair", "Hero_Model_American_hair"));
			// The boss gets hit boxes but no meshes.
			Engine.RegisterPrefab("Characters/Boss", () => Model("Boss"));
			// Each prop prefab is tagged with its own name and shows that name as text.
			foreach (string prop in PropNames)
				Engine.RegisterPrefab("Props/" + prop, () => { var go = new GameObject(prop, typeof(tk2dTextMesh)) { tag = prop }; go.GetComponent<tk2dTextMesh>().text = prop; return go; });
			// Throw loads this path while the fighters are built, so the registration must happen
			// before FightConfig runs.
			Engine.RegisterPrefab("Props/Projectile", () => new GameObject("Projectile"));
			// The "Go" banner starts 5 units above the stage.
			Engine.RegisterPrefab("Fight/Go", () => { var go = new GameObject("Go", typeof(EasyFontTextMesh)); go.transform.position = new Vector3(0, 5, 0); return go; });
			Engine.RegisterPrefab("Fight/MessageText", () => new GameObject("MessageText", typeof(EasyFontTextMesh), typeof(ScoreMoveUp)));
			Engine.RegisterPrefab("Fight/CashText", () => new GameObject("CashText", typeof(EasyFontTextMesh), typeof(ScoreMoveUp)));
			Engine.RegisterPrefab("Fight/HitSpark", () => new GameObject("HitSpark", typeof(ParticleSystem)));
			foreach (string fireworks in new[] { "Fight/Fireworks1", "Fight/Fireworks2" })
				Engine.RegisterPrefab(fireworks, () => { var go = new GameObject(fireworks.Substring(6), typeof(ParticleSystem), typeof(DestroyScript)); go.GetComponent<DestroyScript>().destroyTime = 1; return go; });
		}

		/// <summary>
		/// A fighter's model, facing +x: hit boxes on the head and torso (the upper one also the body's
		/// collider), the hand and the foot its moves strike from; a body mesh and its hair meshes.
		/// </summary>
		static GameObject Model(string name, params string[] meshes)
		{
			// A 90 degree turn about y points the model's local +z along world +x, so the forward
			// offsets below face +x.
			GameObject root = new GameObject(name, typeof(HitBoxesScript));
			root.transform.rotation = Quaternion.Euler(0, 90, 0);
			// Makes a child named after the body part at local (0, y, z) and wraps it in a HitBox;
			// z is the forward reach.
			HitBox Part(BodyPart part, float y, float z, float radius, CollisionType collision, HitBoxType type = HitBoxType.high)
			{
				Transform at = Obj(part.ToString(), root).transform;
				at.localPosition = new Vector3(0, y, z);
				return new HitBox { bodyPart = part, position = at, radius = radius, collisionType = collision, type = type };
			}
			// The upper torso is the only bodyCollider and the lower torso the only low box. The
			// hand and foot take no collision and only mark where strikes and effects start.
			root.GetComponent<HitBoxesScript>().hitBoxes = new[]
			{
				Part(BodyPart.head, 2.6f, 0, 0.4f, CollisionType.hitCollider), Part(BodyPart.upperTorso, 1.8f, 0, 0.7f, CollisionType.bodyCollider),
				Part(BodyPart.lowerTorso, 1.1f, 0, 0.6f, CollisionType.hitCollider, HitBoxType.low),
				Part(BodyPart.rightHand, 1.8f, 1, 0.2f, CollisionType.noCollider), Part(BodyPart.rightFoot, 1.1f, 1.2f, 0.2f, CollisionType.noCollider)
			};
			// Index 0 gets the Char_Body tag and every later mesh gets Char_Hair.
			for (int i = 0; i < meshes.Length; i++) Obj(meshes[i], root, true, i == 0 ? "Char_Body" : "Char_Hair", typeof(SkinnedMeshRenderer));
			return root;
		}

		/// <summary>
		/// The base of every move: it names the move, sets its length and buttons, and allows
		/// standing, crouching and all three jumps.
		/// </summary>
		static MoveInfo Move(string name, int frames, params ButtonPress[] buttons)
		{
			var move = ScriptableObject.CreateInstance<MoveInfo>();
			move.name = move.moveName = name;
			move.totalFrames = frames;
			move.buttonExecution = buttons;
			move.possibleStates = new[] { PossibleStates.Stand, PossibleStates.Crouch, PossibleStates.StraightJump, PossibleStates.ForwardJump, PossibleStates.BackJump };
			return move;
		}

		/// <summary>A strike: its hurt box reaches 2.2 units around the hand or foot in its active frames; holding back blocks it.</summary>
		static MoveInfo Attack(string name, ButtonPress button, BodyPart from, int frames, int begin, int end, float damage, HitStrengh strength)
		{
			// The frames split into three parts around begin and end. For example, the punch (20,
			// 5, 9) gives 5 start-up, 4 active and 11 recovery frames, and the kick (30, 10, 15)
			// gives 10, 5 and 15.
			MoveInfo move = Move(name, frames, button);
			move.startUpFrames = begin;
			move.activeFrames = end - begin;
			move.recoveryFrames = frames - end;
			// A single hit that deals damage on a hit, 5 on a block whatever the damage, and
			// pushes 10 along x.
			move.hits = new[] { new Hit { activeFramesBegin = begin, activeFramesEnds = end, damageOnHit = damage, damageOnBlock = 5, hitStrength = strength, pushForce = new Vector2(10, 0), hurtBoxes = new[] { new HurtBox { bodyPart = from, radius = 2.2f } } } };
			// The block area is a radius of 3 around the striking part, from frame 0 until the
			// active frames end, so a block can start before the strike lands.
			move.blockableArea = new BlockArea { bodyPart = from, radius = 3, activeFramesBegin = 0, activeFramesEnds = end };
			return move;
		}

		/// <summary>The prop throw (Button10): the prop leaves the hand at frame 12 and strikes for 75.</summary>
		static MoveInfo Throw()
		{
			MoveInfo move = Move("throw", 30, ButtonPress.Button10);
			// Replaces Move's states, so the throw works only while standing.
			move.possibleStates = new[] { PossibleStates.Stand };
			// The projectile prefab is loaded when this runs, so FightPrefabs must have registered
			// "Props/Projectile" by then.
			move.projectiles = new[] { new Projectile { castingFrame = 12, bodyPart = BodyPart.rightHand, projectilePrefab = Resources.Load<GameObject>("Props/Projectile"), hit = new Hit { damageOnHit = 75, damageOnBlock = 5, hitStrength = HitStrengh.Heavy } } };
			return move;
		}

		static Character_Info Fighter(string name, string model, float punch)
		{
			var info = ScriptableObject.CreateInstance<Character_Info>();
			info.name = info.characterName = name;
			info.characterPrefab = Resources.Load<GameObject>("Characters/" + model);
			// Reflection goes over every public field of BasicMoves and gives each a half-second
			// clip1. Each field must hold a non-null BasicMoveInfo, or the cast or the assignment
			// throws.
			foreach (FieldInfo f in typeof(BasicMoves).GetFields()) ((BasicMoveInfo)f.GetValue(info.basicMoves)).clip1 = new AnimationClip { length = 0.5f };
			// Punch on Button1 deals the damage passed in, kick on Button2 deals 100, and the
			// throw uses Button10. ExtrasFight later finds the kick by its name.
			info.moves = new[] { Attack("punch", ButtonPress.Button1, BodyPart.rightHand, 20, 5, 9, punch, HitStrengh.Weak), Attack("kick", ButtonPress.Button2, BodyPart.rightFoot, 30, 10, 15, 100, HitStrengh.Medium), Throw() };
			// Intro and outro take no buttons and last 30 and 60 frames.
			info.intro = Move("intro", 30);
			info.outro = Move("outro", 60);
			return info;
		}

		/// <summary>The engine's config: one round a scene, a stage 20 units wide, the props, hit effects and the fighters.</summary>
		static GlobalInfo FightConfig(SingletonClass game)
		{
			var config = ScriptableObject.CreateInstance<GlobalInfo>();
			// The boundaries at -10 and 10 make the stage 20 units wide.
			config.selectedStage.leftBoundary = -10;
			config.selectedStage.rightBoundary = 10;
			// Loaded in PropNames order, so an index in a round's "Properties" names the same prop
			// here as in FightScene.
			config.properties = PropNames.Select(p => Resources.Load<GameObject>("Props/" + p)).ToArray();
			// All three hit strengths share the same spark, a killTime of 1 and a freeze of 0.1
			// seconds.
			foreach (HitTypeOptions hit in new[] { config.hitOptions.weakHit, config.hitOptions.mediumHit, config.hitOptions.heavyHit })
			{
				hit.hitParticle = Resources.Load<GameObject>("Fight/HitSpark");
				hit.killTime = 1;
				hit.freezingTime = 0.1f;
			}
			// The computer is player 1 with a punch of 100. levelNumber is clamped first, so level
			// 0 gives "Manager" and level 12 gives "Chairman".
			config.player1Character = Fighter(Bosses[Mathf.Clamp(game.levelNumber, 1, 10) - 1], "Boss", 100);
			// The human is player 2 with half the computer's punch. The name uses the clamped
			// index, but the model test uses the raw value, so 4 gives HeroineJapanese on the
			// Heroine model and 6 gives HeroAmerican on the Hero model.
			config.player2Character = Fighter(People[Mathf.Clamp(game.typeofcharacter, 0, 8)], game.typeofcharacter <= 4 ? "Heroine" : "Hero", 50);
			return config;
		}

		static void FightScene()
		{
			// Empties P so that its names point only at objects built for this scene, such as the
			// pause screen looked up below.
			P.Clear();
			SingletonClass game = SingletonClass.GetInstance();
			// A move advances a frame each FixedUpdate and its stun counts frames at 60 a second.
			Time.fixedDeltaTime = 1f / 60;
			// The config must exist before the players are built, and building it loads the
			// prefabs registered by FightPrefabs.
			UFE.config = FightConfig(game);

			GameObject camera = Obj("Main Camera", (Transform)null, true, "MainCamera", typeof(Camera), typeof(AudioSource), typeof(MessageTxt));
			// The camera sits 4 up and 16 back, looking along +z at the stage.
			camera.transform.position = new Vector3(0, 4, -16);
			Set(camera.GetComponent<MessageTxt>(), new { Go = Resources.Load("Fight/Go"), MessageText = Resources.Load("Fight/MessageText"), CashText = Resources.Load("Fight/CashText"), winParticle1 = Resources.Load("Fight/Fireworks1"), winParticle2 = Resources.Load("Fight/Fireworks2") });
			// The 2D camera with the ads: the full-screen ad must be there before the players wake.
			GameObject ui = Obj("tk2dCamera", (Transform)null, true, null, typeof(Camera), typeof(GoogleAdfullScreen), typeof(GoogleMobileAdsDemoScript));
			ui.GetComponent<Camera>().orthographic = true;
			// The backdrop starts hidden and is handed to every screen as transback.
			GameObject back = Obj("Backdrop", ui, false, null, typeof(SpriteRenderer));
			// This must run before P["PauseScreen"] is read below, because it creates that screen.
			FightScreens(ui, back, camera);
			Obj("Joystick", ui, true, "CF_Joystick", typeof(TouchController));
			// The tracker is built only when no active object of that name exists yet.
			if (GameObject.Find("AchievementObj") == null)
			{
				AchievmentsScript tracker = Panel<AchievmentsScript>("AchievementObj", null, true);
				GameObject shown = Sprite(tracker, "AchievementPopup", false);
				Set(tracker, new { AchievementPopup = shown, AchiveDiscripObj = Text(shown.transform, "AchievementText").gameObject });
			}
			Obj("Timer", (Transform)null, true, null, typeof(TimerScript));
			Obj("Background", (Transform)null, true, null, typeof(BackgroundManager));

			// The round's props on the stage (layer 13, where a tap looks) and their blinking outlines.
			int round = game.roundNumber % game.LEVELROUNDS == 0 ? game.LEVELROUNDS : game.roundNumber % game.LEVELROUNDS;
			// The round within the level wraps roundNumber into 1..LEVELROUNDS, with a multiple
			// mapping to the last round. For example, with 3 rounds a level, round 6 gives 3 and
			// round 7 gives 1. A null level entry leaves details null.
			var details = (IDictionary)((IDictionary)game.mainDifficultyManagerDict["Level" + game.levelNumber])?["Round" + round];
			GameObject stage = Obj("Props", (Transform)null, true, "Props"), outlines = Obj("Props_Outline", (Transform)null, true, "Props_Outline");
			int i = 0;
			// No details or no "Properties" list gives an empty loop, so the stage has no props.
			foreach (object index in (IList)details?["Properties"] ?? new object[0])
			{
				// Each entry is a string holding a PropNames index, so "1" gives "laptop". Text
				// that is not a number throws a FormatException.
				string prop = PropNames[int.Parse((string)index)];
				// The outline shares the prop's tag and starts hidden under Blink.
				GameObject item = Obj(prop, stage, true, prop, typeof(tk2dTextMesh)), outline = Obj(prop + "_Outline", outlines, false, prop, typeof(SpriteRenderer), typeof(Blink));
				item.GetComponent<tk2dTextMesh>().text = prop;
				item.layer = 13;
				// i++ takes its value before it increments, so the props stand at x = -6, 0 and 6,
				// with y 1 and z 4.
				item.transform.position = outline.transform.position = new Vector3(-6 + 6 * i++, 1, 4);
			}

			// CameraScript sits on the parent of both players.
			GameObject fighters = Obj("Fighters", (Transform)null, true, null, typeof(CameraScript));
			// Player1 is the computer and Player2 the human, matching the config's
			// player1Character and player2Character. Controls finds the human by this name.
			Obj("Player1", fighters, true, null, typeof(ControlsScript), typeof(PhysicsScript));
			GameObject human = Obj("Player2", fighters, true, null, typeof(ControlsScript), typeof(PhysicsScript));
			Set(P["PauseScreen"].GetComponent<UIPausedSceneManager>(), new { controlscript = human });
			// ExtrasFight edits the config's kick moves, so it runs after FightConfig; FillScreens
			// runs last, once every screen exists.
			ExtrasFight();
			FillScreens();
		}

		/// <summary>The HUD and the screens a bout leads to, with the ATM, lives and popups of the fight.</summary>
		static void FightScreens(GameObject ui, GameObject back, GameObject camera)
		{
			// The HUD starts active, while the screens below start inactive.
			UIPlaySceneManager hud = Screen<UIPlaySceneManager>("HUD", ui, true);
			// The pause button is tagged "Pause" and is also handed to the game-over screen.
			GameObject pause = Button(hud, "PauseButton", "OnPauseButtonClick").gameObject;
			pause.tag = "Pause";
			GameObject people = Obj("PlayerImage", hud.gameObject), bosses = Obj("OpponentImage", hud.gameObject);
			// The sprites are numbered from 0 and named by People, so PlayerCharacter5 shows
			// "HeroAfrican".
			for (int i = 0; i < People.Length; i++) Sprite(people.transform, "PlayerCharacter" + i, true, People[i]);
			// The sprites are numbered from 1 to match levelNumber, so OpponentCharacter3 shows
			// "VP".
			for (int n = 1; n <= Bosses.Length; n++) Sprite(bosses.transform, "OpponentCharacter" + n, true, Bosses[n - 1]);
			// The same lives text is later handed to the ATM as lifevalueInGamePlay.
			EasyFontTextMesh lives = Text(hud, "Lives");
			Set(hud, new
			{
				enemyprogressbar = Bar(hud, "OpponentLifeBar"), playerprogressbar = Bar(hud, "PlayerLifeBar"), Dollerprogressbar = Bar(hud, "CoinsBar"), gemsprogressbar = Bar(hud, "GemsBar"),
				Dollerfont = Text(hud, "Coins"), Gemsfont = Text(hud, "Gems"), PlayerName = Text(hud, "PlayerName"), OpponentName = Text(hud, "OpponentName"), lifevalue = lives,
				currentroundno = Text(hud, "Round"), lifebutton = Button(hud, "LifeButton", "OnLifeButtonClick").gameObject, lifeAlertObj = Sprite(hud, "LifeAlert", false, "low life"),
				transback = back, characterimage = people, Opponenetimage = bosses, HealthBeep = new AudioClip { name = "HealthBeep" }
			});

			UIPausedSceneManager paused = Screen<UIPausedSceneManager>("PauseScreen", ui);
			Set(paused, new { Playscreen = hud.gameObject, transback = back });
			Button(paused, "ResumeButton", "OnPlayButtonClick");
			Button(paused, "PauseRestartButton", "OnRestartButtonClick");
			Button(paused, "PauseHomeButton", "OnHomeButtonClick");

			// The cheque of the coins won, and where it leads.
			UIGameOverManager over = Screen<UIGameOverManager>("GameOverScreen", ui);
			// backgroundmusic is the main camera, which carries the AudioSource.
			Set(over, new { transback = back, pausebutton = pause, Amount = Text(over, "Amount"), AmountInwords = Text(over, "AmountInWords"), currentdate = Text(over, "Date"), Username = Text(over, "UserName"), backgroundmusic = camera });
			Button(over, "NextRoundButton", "OnPlayButtonClick");
			Button(over, "RestartButton", "OnRestartButtonClick");
			Button(over, "HomeButton", "OnHomeButtonClick");
			Button(over, "ShareButton", "OnShareButtonClick");
			UIGameCompletedManager completed = Screen<UIGameCompletedManager>("GameCompletedScreen", ui);
			Button(completed, "CompletedHomeButton", "OnHomeButtonClick");
			// GUIScript gets a hidden loading indicator and the two panels that OnGameEnds chooses
			// between.
			Set(Obj("GUI", ui, true, null, typeof(GUIScript)).GetComponent<GUIScript>(), new { LoadingIndicator = Obj("LoadingIndicator", ui, false, null, typeof(SpriteRenderer), typeof(loadingindicator)), GameOver = over.gameObject, GameCompleted = completed.gameObject });

			// Sharing the cheque (its posting is the services'), and the level packs.
			UIShareSceneManager share = Screen<UIShareSceneManager>("ShareScreen", ui);
			UIsharepopup sharePopup = Screen<UIsharepopup>("SharePopup", ui);
			// One spinner serves as the activator for both the share screen and its popup.
			GameObject spinner = Sprite(share, "ShareSpinner", false);
			Set(share, new { gameoverscene = over.gameObject, transback = back, activator = spinner, sharepopup = sharePopup.gameObject, sharetext = Text(sharePopup, "Message") });
			Set(sharePopup, new { transback = back, activator = spinner });
			Button(share, "TwitterButton", "OnTWT_ButtonClick");
			Button(share, "FacebookButton", "loginToFacebook");
			Button(share, "GoogleButton", "OnGoogleButtonClick");
			Button(share, "LinkedInButton", "OnLinkeInButtonClick");
			Button(share, "ShareCloseButton", "OnCloseButtonClick");
			Button(sharePopup, "ShareOkButton", "OnOkButtonClick");
			LevelPurchageScript purchase = LevelPurchaseScreen(ui);
			// The timer screen has no parent, so it does not sit under the 2D camera.
			UITimer timer = Screen<UITimer>("TimerScreen", null);
			Set(timer, new { TimerDisplay = Text(timer, "TimerDisplay"), DisplayTimerMsg = Text(timer, "DisplayTimerMsg") });
			Set(purchase, new { transback = back, gameoverScreen = over.gameObject, timer = timer.gameObject });
			// A second Set on the game-over screen, because the share and purchase screens did not
			// exist at its first Set.
			Set(over, new { ShareScreen = share.gameObject, LevelPurchageScreen = purchase.gameObject });

			// The ATM in the fight (the life button opens it when no life is left), lives for gems, and their popups.
			const string noGems = "You dont have enough\n Gems to purchase !\n\n Wanna Get Some ?\n Please Visit Shop!";
			UIATMManager atm = Screen<UIATMManager>("ATMScreen", ui);
			Button(atm, "ATMLifeButton", "OnLifeButtonClick");
			// The handler numbers differ from the button names: the one-life button calls D_1 and
			// the three-life button calls D_2.
			Button(atm, "BuyLife1Button", "OnD_1ButtonClick");
			Button(atm, "BuyLife3Button", "OnD_2ButtonClick");
			Button(atm, "ATMBackButton", "OnBackButtonClick");
			UIpurchasePopup bought = Screen<UIpurchasePopup>("PurchasePopup", ui);
			Set(bought, new { AtmScene = atm.gameObject, transback = back });
			Button(bought, "PurchaseOkButton", "OnOkButtonClick");
			// Two popups of the same type: ATMPopup leads back to the ATM and PopupScreen leads
			// back to the health screen.
			UIPopupSceneManager atmPopup = Screen<UIPopupSceneManager>("ATMPopup", ui), popup = Screen<UIPopupSceneManager>("PopupScreen", ui);
			// The ATM popup shows the same message with "Cash" in place of "Gems".
			Text(atmPopup, "Message", noGems.Replace("Gems", "Cash"));
			Text(popup, "Message", noGems);
			Button(atmPopup, "ATMPopupShopButton", "OnShop_buttonClick");
			Button(atmPopup, "ATMPopupRevertButton", "OnRevert_buttonClick");
			Button(popup, "PopupShopButton", "OnShop_buttonClick");
			Button(popup, "PopupRevertButton", "OnRevert_buttonClick");
			UIgameQuitManager quit = Screen<UIgameQuitManager>("QuitPopup", ui);
			Button(quit, "QuitShopButton", "OnShopClick");
			Button(quit, "QuitCancelButton", "OnClickcancel");
			UIHealthScoreManager health = Screen<UIHealthScoreManager>("HealthScreen", ui);
			tk2dUIScrollableArea offers = Scroll(health.gameObject, "HealthScroll", "Offers");
			// The health screen gets its own hidden backdrop instead of the shared one.
			Set(health, new { transback = Obj("transback", health.gameObject, false, null, typeof(tk2dSprite)), scrollobj = offers, ATM = atm.gameObject, popupwindow = popup.gameObject });
			Button(health, "Lives1Button", "OnD_1ButtonClick");
			Button(health, "Lives3Button", "OnD_2ButtonClick");
			Button(health, "Lives5Button", "OnD_3ButtonClick");
			Button(health, "HealthBackButton", "OnBackButtonShopClick");
			Set(atmPopup, new { ATMsceneinplay = atm.gameObject, transback = back, Gamequitpopup = quit.gameObject });
			Set(popup, new { ATMsceneinplay = health.gameObject, transback = back, Gamequitpopup = quit.gameObject });
			Set(quit, new { Atmscreenplay = atm.gameObject, PopupPlayscene = atmPopup.gameObject, transback = back });
			// lifevalueInGamePlay is the HUD's Lives text, so the ATM can update the count shown
			// in the fight.
			Set(atm, new { Healthscreen = health.gameObject, popupwindow = atmPopup.gameObject, purchasepopup = bought.gameObject, popmsg = Text(bought, "Message"), lifevalue = Text(atm, "ATMLives"), lifevalueInGamePlay = lives });
			// Set last, after the pause, game-over and ATM screens all exist.
			Set(hud, new { Paused = paused.gameObject, gameoverscreen = over.gameObject, ATMScene = atm.gameObject });
		}
	}
}
