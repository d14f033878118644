/*
 * On Awake, saves the loaded scene name as PreviousScene, picks a stage name from width times
 * height, replaces it with AndroidTab on Android, and saves it under Stage.
 */
using UnityEngine;
using Boo.Lang.Runtime;

[System.Serializable]
public partial class DeviceResolutionCheck : MonoBehaviour {
	public string stage;
	public int resolution4x = 3145728;
	
	public int resolution1x = 614400;
	
	public virtual void Awake () {
		PlayerPrefs.SetString ("PreviousScene", Application.loadedLevelName);
		// Only sizes at or above the first value match by range; others need exact counts.
		if ((Screen.width * Screen.height) >= resolution4x) {
			stage = "StageIpadRetina";
		}
		else if ((Screen.width * Screen.height) == resolution1x) {
			stage = "StageIphone";
		}
		else if ((Screen.width * Screen.height) == 727040) {
			stage = "StageIphone5";
		}
		else if ((Screen.width * Screen.height) == 153600) {
			stage = "StageIphoneNormal";
		}
		else {
			// Reached by any pixel count below the range threshold that matches no exact value.
			stage = "StageIpad";
		}
		// Overrides every pixel-based choice.
		if (Application.platform == RuntimePlatform.Android) {
			stage = "AndroidTab";
		}
		PlayerPrefs.SetString ("Stage", stage);
		Debug.Log (RuntimeServices.op_Addition("screenresolution***", stage));
	}
	
	public virtual void Main () {}
}
