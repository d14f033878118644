/*
 * On Start, moves this object to a bottom screen corner chosen by type, 8 units in front of the
 * MainCamera-tagged camera.
 */
using UnityEngine;
using Boo.Lang.Runtime;

[System.Serializable]
public partial class bord : MonoBehaviour {
	public Camera cam;
	public int type; // set in the scene: 1 = bottom-left corner, 2 = bottom-right
	
	public virtual void Start () {
		cam = GameObject.FindGameObjectWithTag("MainCamera").camera;
		// Other type values leave the position unchanged.
		if (type==1){
			this.transform.position = cam.ScreenToWorldPoint(new Vector3(0,0,8));
		}
		else if (type==2){
			this.transform.position = cam.ScreenToWorldPoint(new Vector3(Screen.width, 0,8));
		}
	}
	public virtual void Main () {}
}
