/*
 * Logs the memory-warning call, then frees unreferenced assets through
 * Resources.UnloadUnusedAssets.
 */
using UnityEngine;
using Boo.Lang.Runtime;

[System.Serializable]
public class MemoryManager : MonoBehaviour {
	
	public virtual void didReceiveMemoryWarningDelegate () {
		Debug.Log("didReceiveMemoryWarningDelegate");
		Resources.UnloadUnusedAssets();
	}
	
	public virtual void Main () {}
}
