// The scripts that no screen names, each attached where its code places it once the screens are
// built: credits, the debug overlays, the score list, the texture merge and the effects.
using System.Linq;
using UnityEngine;
using static Host.SceneBuilder;

namespace Host
{
	public static partial class Scenes
	{
		static void ExtrasMain()
		{
			// Credits with the info: a 1280x720 panel scaled to the screen and the back button (the engine's intro is the first screen).
			CreditsScript credits = Panel<CreditsScript>("Credits", P["InfoScreen"], true, new { backButtonStyle = new GUIStyle { normal = new GUIStyleState { background = new Texture2D(160, 60) } } });
			credits.gameObject.AddComponent<GUITexture>().pixelInset = new Rect(0, 0, 1280, 720);

			// The object count overlay with the info (a debug page), and the score text with its list.
			Obj("LeakOverlay", P["InfoScreen"], true, null, typeof(DetectLeaks));
			GameObject score = Obj("ScoreText", (Transform)null, true, null, typeof(tk2dTextMesh), typeof(listscript));
			Set(score.GetComponent<listscript>(), new { bscore = score });

			// The spinners turn.
			foreach (var (screen, spinner) in new[] { ("LoginScreen", "Spinner"), ("ShopScreen", "ShopSpinner"), ("LevelPurchaseScreen", "PurchaseSpinner") })
				P[screen].transform.Find(spinner).gameObject.AddComponent<loadingindicator>();

			// Home's loading bar covers it the first time it opens, then shows it and goes (at 1 the bar sends LoadMylevel).
			UIloadSceneManager loading = Panel<UIloadSceneManager>("HomeLoading", P["HomeScreen"], true, new { homescreen = P["HomeScreen"] });
			tk2dUIProgressBar bar = Bar(loading, "HomeLoadingBar");
			Set(bar, new { sendMessageTarget = loading.gameObject, SendMessageOnProgressCompleteMethodName = "LoadMylevel" });
			Set(loading, new { progress = bar });

			// The first heroine of the wardrobe sits on a chair and plays idle clips, the chair the one of the same
			// index; she wears her mask laid over her body's texture.
			GameObject heroine = P["WardrobeScreen"].transform.Find("CharacterScroll/Characters/Character1").gameObject;
			GameObject chair = Obj("Chair", heroine, true, null, typeof(Animation));
			string[] idles = { "look", "stretch", "phone" };
			var clips = new AnimationClip[3];
			var chairClips = new AnimationClip[3];
			for (int i = 0; i < 3; i++)
			{
				clips[i] = new AnimationClip { name = "idle_" + idles[i], length = 2 + i };
				chair.animation.AddClip(chairClips[i] = new AnimationClip { name = "chair_" + idles[i], length = 2 + i }, "chair_" + idles[i]);
			}
			heroine.AddComponent<Animation>();
			Set(heroine.AddComponent<UICharacterAnimation>(), new { animationClips = clips, chairAnimationClips = chairClips, chairAnim = chair });
			GameObject body = Obj("Heroine_Model_body", heroine, true, null, typeof(SkinnedMeshRenderer));
			body.renderer.material.mainTexture = Resources.Load<Texture2D>("Textures/heroine_african_diff");
			body.AddComponent<MergeTexures>().texToDraw = Resources.Load<Texture2D>("Textures/super_heroine_mask_1");

			// A touch on the wardrobe's backdrop (behind the characters, in GuiOneFinger's layer) stops a swipe
			// from moving them; the pieces of the backdrop spin each at its own rate.
			GameObject backdrop = P["WardrobeBackground"];
			for (int i = 1; i <= 3; i++) Obj("BackdropPiece" + i, backdrop, true, null, typeof(SpriteRenderer), typeof(SlowRotate)).transform.localPosition = new Vector3(300 * i - 600, 0, 0);
			backdrop.layer = 8;
			backdrop.AddComponent<BoxCollider>().size = new Vector3(100, 100, 1);
			backdrop.GetComponent<BoxCollider>().center = new Vector3(0, 0, 5);
		}

		static void ExtrasFight()
		{
			// The fight's other spinners turn too.
			foreach (var (screen, spinner) in new[] { ("ShareScreen", "ShareSpinner"), ("LevelPurchaseScreen", "PurchaseSpinner") })
				P[screen].transform.Find(spinner).gameObject.AddComponent<loadingindicator>();

			// A kick raises dust at the foot for half a second and whooshes as the foot goes out (the moves' effect data).
			GameObject dust = Engine.RegisterPrefab("Fight/KickDust", () => { var go = new GameObject("KickDust", typeof(ParticleSystem), typeof(tk2dTextMesh)); go.GetComponent<tk2dTextMesh>().text = "dust"; return go; });
			foreach (Character_Info fighter in new[] { UFE.config.player1Character, UFE.config.player2Character })
			{
				MoveInfo kick = fighter.moves.First(m => m.name == "kick");
				kick.particleEffects = new[] { new MoveParticleEffect { castingFrame = 10, particleEffect = new ParticleInfo { prefab = dust, bodyPart = BodyPart.rightFoot, duration = 0.5f } } };
				kick.soundEffects = new[] { new SoundEffect { castingFrame = 10, sound = new AudioClip { name = "kick_whoosh" } } };
			}
		}
	}
}
