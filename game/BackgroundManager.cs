/*
 * Builds a stage backdrop from shared game state: the round's place in the level's round cycle
 * picks the setting, and the level number picks one of ten prefab variants, which is instantiated
 * and parented here. Awake must run first. It drops the old backdrop reference, requests an unload
 * of unused assets and zeroes the shared camera start distance and rotation. Start then sets the
 * camera height and builds the backdrop. OnDestroy zeroes the camera settings again.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.IO;

public class BackgroundManager : MonoBehaviour 
{
	/// <summary>
	/// Fetched when the component is constructed; Start reads roundNumber, LEVELROUNDS and
	/// levelNumber from it.
	/// </summary>
	SingletonClass gameManager = SingletonClass.GetInstance();
	GameObject Map;	
	GameObject BG_External_view = null;
	Vector3 tempPos;
	Vector3 localScal = Vector3.one;

	void Awake (){
		ResetAllLocations ();
	}

	void Start()
	{
		// For example, with LEVELROUNDS of 3, rounds 3, 4 and 5 give 0, 1 and 2. Any other result,
		// including a negative one from a negative roundNumber, falls to the default case and
		// builds nothing.
		int round = gameManager.roundNumber % gameManager.LEVELROUNDS;
		tempPos = new Vector3 (0f, 0f, 200f);
		switch(round)
		{
		case 1:
			// Only the height changes; x and z keep their values, which Awake set to zero, so the
			// start distance becomes (0, 4.5, 0).
			UFE.config.cameraOptions.initialDistance = new Vector3(UFE.config.cameraOptions.initialDistance.x, 4.5f, UFE.config.cameraOptions.initialDistance.z);
			SetExternalBg (round, gameManager.levelNumber);
			// Position is set before parenting, and Unity keeps world position when a parent is
			// assigned, so the backdrop stays at world (0, 0, 200). A level outside 1 to 10 leaves
			// BG_External_view null, and this access throws.
			BG_External_view.transform.localPosition = tempPos;
			BG_External_view.transform.parent = this.transform;
			localScal = new Vector3(1.21f, 1.21f, 1f);
			// Scaling this object after parenting also scales the backdrop child; rounds 1 and 2
			// use 1.21, round 0 uses 1.025, and z stays 1.
			transform.localScale = localScal;

			break;
		case 2:
			UFE.config.cameraOptions.initialDistance = new Vector3(UFE.config.cameraOptions.initialDistance.x, 4.5f, UFE.config.cameraOptions.initialDistance.z);
			SetExternalBg (round, gameManager.levelNumber);
			BG_External_view.transform.localPosition = tempPos;
			BG_External_view.transform.parent = this.transform;
			localScal = new Vector3(1.21f, 1.21f, 1f);
			transform.localScale = localScal;
			break;
		default:
			// Inside the default case only round 0 builds a backdrop; any other value leaves the
			// camera height unchanged.
			if(round == 0) { 
				UFE.config.cameraOptions.initialDistance = new Vector3(UFE.config.cameraOptions.initialDistance.x, 4.5f, UFE.config.cameraOptions.initialDistance.z);
				SetExternalBg (round, gameManager.levelNumber);
				BG_External_view.transform.localPosition = tempPos;
				BG_External_view.transform.parent = this.transform;
				localScal = new Vector3(1.025f, 1.025f, 1f);
				transform.localScale = localScal;
			}
			break;
		}
	}

	/// <summary>
	/// Decodes the named TextAsset's bytes as an image. LoadImage resizes the texture to the
	/// decoded size, so the sprite rect covers the whole image. A missing asset leaves bindata
	/// null, and reading its bytes throws.
	/// </summary>
	public GameObject LoadByteImages(string imageName,GameObject ParentObj, Vector3 ObjPos) {  
		TextAsset bindata= Resources.Load(imageName) as TextAsset;
		Texture2D tex=new Texture2D (2533,1536,TextureFormat.RGBA32,false);
		tex.LoadImage(bindata.bytes);
		Sprite _sprite = Sprite.Create (tex, new Rect (0, 0, tex.width, tex.height), new Vector2 (0.5f, 0.5f));
		GameObject BlurGameObj = new GameObject();
		BlurGameObj.AddComponent<SpriteRenderer>().sprite = _sprite;
		BlurGameObj.transform.localPosition = ObjPos;
		return BlurGameObj;
	}  

	/// <summary>
	/// Round 1 selects the office prefabs, 2 the bull pen and 0 the cafeteria, each indexed by
	/// level 1 to 10. Any other pair assigns nothing, and a missing prefab makes Instantiate throw.
	/// </summary>
	private void SetExternalBg(int roundNum, int levelNum) {
		if(roundNum==1) {
			switch(levelNum) {
			case 1:
				BG_External_view = Instantiate(Resources.Load<GameObject>("Location_Less_res/Office_Manager_Ext")) as GameObject;
				break;
			case 2:
				BG_External_view = Instantiate(Resources.Load<GameObject>("Location_Less_res/Office_GM_Ext")) as GameObject;
				break;
			case 3:
				BG_External_view = Instantiate(Resources.Load<GameObject>("Location_Less_res/Office_VP_Ext")) as GameObject;
				break;
			case 4:
				BG_External_view = Instantiate(Resources.Load<GameObject>("Location_Less_res/Office_SVP_Ext")) as GameObject;
				break;
			case 5:
				BG_External_view = Instantiate(Resources.Load<GameObject>("Location_Less_res/Office_Director_Ext")) as GameObject;
				break;
			case 6:
				BG_External_view = Instantiate(Resources.Load<GameObject>("Location_Less_res/Office_COO_Ext")) as GameObject;
				break;
			case 7:
				BG_External_view = Instantiate(Resources.Load<GameObject>("Location_Less_res/Office_BOD_Ext")) as GameObject;
				break;
			case 8:
				BG_External_view = Instantiate(Resources.Load<GameObject>("Location_Less_res/Office_MD_Ext")) as GameObject;
				break;
			case 9:
				BG_External_view = Instantiate(Resources.Load<GameObject>("Location_Less_res/Office_CEO_Ext")) as GameObject;
				break;
			case 10:
				BG_External_view = Instantiate(Resources.Load<GameObject>("Location_Less_res/Office_Chairman_Ext")) as GameObject;
				break;
			}
		} else if(roundNum==2) {
			switch(levelNum) {
			case 1:
				BG_External_view = Instantiate(Resources.Load<GameObject>("Location_Less_res/BullPen_Manager_Ext")) as GameObject;
				break;
			case 2:
				BG_External_view = Instantiate(Resources.Load<GameObject>("Location_Less_res/BullPen_GM_Ext")) as GameObject;
				break;
			case 3:
				BG_External_view = Instantiate(Resources.Load<GameObject>("Location_Less_res/BullPen_VP_Ext")) as GameObject;
				break;
			case 4:
				BG_External_view = Instantiate(Resources.Load<GameObject>("Location_Less_res/BullPen_SVP_Ext")) as GameObject;
				break;
			case 5:
				BG_External_view = Instantiate(Resources.Load<GameObject>("Location_Less_res/BullPen_Director_Ext")) as GameObject;
				break;
			case 6:
				BG_External_view = Instantiate(Resources.Load<GameObject>("Location_Less_res/BullPen_COO_Ext")) as GameObject;
				break;
			case 7:
				BG_External_view = Instantiate(Resources.Load<GameObject>("Location_Less_res/BullPen_BOD_Ext")) as GameObject;
				break;
			case 8:
				BG_External_view = Instantiate(Resources.Load<GameObject>("Location_Less_res/BullPen_MD_Ext")) as GameObject;
				break;
			case 9:
				BG_External_view = Instantiate(Resources.Load<GameObject>("Location_Less_res/BullPen_CEO_Ext")) as GameObject;
				break;
			case 10:
				BG_External_view = Instantiate(Resources.Load<GameObject>("Location_Less_res/BullPen_Chairman_Ext")) as GameObject;
				break;
			}
		} else if(roundNum==0) {
				switch(levelNum) {
				case 1:
					BG_External_view = Instantiate(Resources.Load<GameObject>("Location_Less_res/Cafeteria_Manager_Ext")) as GameObject;
					break;
				case 2:
					BG_External_view = Instantiate(Resources.Load<GameObject>("Location_Less_res/Cafeteria_GM_Ext")) as GameObject;
					break;
				case 3:
					BG_External_view = Instantiate(Resources.Load<GameObject>("Location_Less_res/Cafeteria_VP_Ext")) as GameObject;
					break;
				case 4:
					BG_External_view = Instantiate(Resources.Load<GameObject>("Location_Less_res/Cafeteria_SVP_Ext")) as GameObject;
					break;
				case 5:
					BG_External_view = Instantiate(Resources.Load<GameObject>("Location_Less_res/Cafeteria_Director_Ext")) as GameObject;
					break;
				case 6:
					BG_External_view = Instantiate(Resources.Load<GameObject>("Location_Less_res/Cafeteria_COO_Ext")) as GameObject;
					break;
				case 7:
					BG_External_view = Instantiate(Resources.Load<GameObject>("Location_Less_res/Cafeteria_BOD_Ext")) as GameObject;
					break;
				case 8:
					BG_External_view = Instantiate(Resources.Load<GameObject>("Location_Less_res/Cafeteria_MD_Ext")) as GameObject;
					break;
				case 9:
					BG_External_view = Instantiate(Resources.Load<GameObject>("Location_Less_res/Cafeteria_CEO_Ext")) as GameObject;
					break;
				case 10:
					BG_External_view = Instantiate(Resources.Load<GameObject>("Location_Less_res/Cafeteria_Chairman_Ext")) as GameObject;
					break;
				}
			}
	}

	private void ResetAllLocations() {
		// The reference is cleared before the unload so this field no longer keeps the old
		// backdrop loaded.
		BG_External_view = null;
		Resources.UnloadUnusedAssets ();
		// The settings are zeroed field by field on the shared config, so any value Start does not
		// set afterwards stays 0.
		UFE.config.cameraOptions.initialDistance.x =0f;
		UFE.config.cameraOptions.initialDistance.y =0f;
		UFE.config.cameraOptions.initialDistance.z =0f;
		UFE.config.cameraOptions.initialRotation.x =0f;
		UFE.config.cameraOptions.initialRotation.y =0f;
		UFE.config.cameraOptions.initialRotation.z =0f;
		print (" <<<<<- UnloadUnusedAssets ->>>>>>");
	}

	/// <summary>
	/// Repeats the reset so the shared camera config is left zeroed once this object is gone.
	/// </summary>
	void OnDestroy() {
		ResetAllLocations();
		print ("<<------ Background Manager Script is destroyed ------>>");
	}
}
