/*
 * Moves two content strips sideways by 350 units in x with iTween at the end of each EasyTouch
 * swipe. It handles these events only while the component is enabled. OnEnable caches the sprite
 * components and the child transforms of the hero and heroine. At each swipe end, end stops are
 * recomputed from the strips' current x positions, and then a move is started. Moves run only if
 * both the shared gameManager flag and the local isscrollactive flag are true. The local flag is
 * cleared when a tween starts and restored by activeswipe when the tween finishes.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Swipe : MonoBehaviour {
	private TextMesh textMesh;
	GameObject trail;
	public GameObject content;
	public GameObject content2;
	Vector3 scrollpos;
	Vector3 scrollpos2;
	Vector3 contenlength;
	public GameObject suitsspriteF;
	public GameObject maskspriteF;
	public GameObject suitsspriteM;
	public GameObject maskspriteM;
	tk2dSprite maskF;
	tk2dSprite suitF;
	tk2dSprite maskM;
	tk2dSprite suitM;
	int contval = 0;
	public tk2dUIScrollableArea scrollobj;
	public GameObject heroine;
	public GameObject hero;
	Transform [] heroitem;
	Transform [] heroinitem;
	
	/// <summary>
	/// Per-strip gates: a left flag false blocks the +350 move and a right flag false blocks the
	/// -350 move.
	/// </summary>
	bool leftenable = true;
	bool rightenable = true;

	bool leftenable2 = true;
	bool rightenable2 = true;
	/// <summary>
	/// Local flag, separate from gameManager.isscrollactive; it is false while a strip tween is
	/// still running.
	/// </summary>
	bool isscrollactive = true;
	SingletonClass gameManager = SingletonClass.GetInstance ();

	void OnEnable () {
		EasyTouch.On_SwipeStart += On_SwipeStart;
		EasyTouch.On_Swipe += On_Swipe;
		EasyTouch.On_SwipeEnd += On_SwipeEnd;
		scrollpos = content.transform.localPosition;
		scrollpos2 = content.transform.localPosition;
		maskF = maskspriteF.GetComponent("tk2dSprite") as tk2dSprite;
		suitF = suitsspriteF.GetComponent("tk2dSprite") as tk2dSprite;
		maskM = maskspriteM.GetComponent("tk2dSprite") as tk2dSprite;
		suitM = suitsspriteM.GetComponent("tk2dSprite") as tk2dSprite;
		heroitem = hero.GetComponentsInChildren<Transform> ();
		heroinitem = heroine.GetComponentsInChildren<Transform> ();
		onOffWardrobeItem ();
	}

	void OnDisable () {
		UnsubscribeEvent ();
	}
	
	void OnDestroy () {
		UnsubscribeEvent ();
	}
	
	/// <summary>
	/// Removing a handler that was never added has no effect, so calling this from both OnDisable
	/// and OnDestroy is harmless.
	/// </summary>
	void UnsubscribeEvent () {
		EasyTouch.On_SwipeStart -= On_SwipeStart;
		EasyTouch.On_Swipe -= On_Swipe;
		EasyTouch.On_SwipeEnd -= On_SwipeEnd;
	}
	// Use this for initialization
	void Start () {
		textMesh = GameObject.Find("LastSwipeText").transform.gameObject.GetComponent("TextMesh") as TextMesh;
	}
	
	// Called at the swipe beginning
	void On_SwipeStart( Gesture gesture){
	}
	
	// Update is called once per frame
	void Update () {
	}

	void onOffWardrobeItem () {
	}
	
	void On_Swipe( Gesture gesture){
	}
	
	// Called at the swipe end
	void On_SwipeEnd( Gesture gesture){

		// Gates are refreshed only when no tween is running. For example, x = -50 is at least
		// -100, so the left gate closes and a right swipe cannot push the strip further. x = -2250
		// closes the right gate.
		if (isscrollactive) {
			if (content2.transform.localPosition.x >= -100) {
				leftenable2 = false;
			} else {
				leftenable2 = true;
			}
			if (content2.transform.localPosition.x <= -2200) {
				rightenable2 = false;
			} else {
				rightenable2 = true;
			}
			if (content.transform.localPosition.x >= -100) {
				leftenable = false;
			} else {
				leftenable = true;
			}
			if (content.transform.localPosition.x <= -2200) {
				rightenable = false;
			} else {
				rightenable = true;
			}
		}

		float angle = gesture.GetSwipeOrDragAngle ();
		// A left swipe shifts both strips by -350 in x, and a right swipe shifts them by +350; a
		// swipe while a strip is still moving is ignored, as its end stops are not rechecked then.
		if (gesture.swipe == EasyTouch.SwipeType.Left && gameManager.isscrollactive && isscrollactive) {
			Debug.Log ("swiped left");
			// Each strip checks its own gate, so one strip can move while the other stays put.
			OnMoveRight1();
			OnMoveRight2();
		}
		if (gesture.swipe == EasyTouch.SwipeType.Right && gameManager.isscrollactive && isscrollactive) {
			Debug.Log ("swiped Right");
			OnmoveLeft1();
			OnmoveLeft2();
		}
	}

	/// <summary>
	/// Raises alpha linearly from 0 to 1 over time seconds of tk2dUITime, keeping the sprite's RGB;
	/// with time 0.5, at t 0.25 alpha is 0.5. time must be positive so the loop runs and bgSprite
	/// is set before the final line forces alpha to exactly 1.
	/// </summary>
	IEnumerator  Transparentfadein(float time, GameObject aSprGameObject) {
		tk2dSprite bgSprite = null;
		float t = 0.0f;
		while (t < time) {
			
			float nt = Mathf.Clamp01(t / time );
			
			float colorVal = Mathf.Lerp(0.0f, 1.0f, nt);
			bgSprite = aSprGameObject.GetComponent("tk2dSprite") as tk2dSprite;
			bgSprite.color = new Color(bgSprite.color .r, bgSprite.color .g, bgSprite.color .b,colorVal);
			yield return null;
			
			t += tk2dUITime.deltaTime;
		}
		bgSprite.color = new Color(bgSprite.color .r, bgSprite.color .g, bgSprite.color .b,1.0f);
	}
	/// <summary>
	/// Mirror of the fade-in: alpha falls from 1 to 0, then is forced to exactly 0.
	/// </summary>
	IEnumerator  Transparentfadeout(float time, GameObject aSprGameObject) {
		tk2dSprite bgSprite = null;
		float t = 0.0f;
		while (t < time) {
			float nt = Mathf.Clamp01(t / time );
			float colorVal = Mathf.Lerp(1.0f, 0.0f, nt);
			bgSprite = aSprGameObject.GetComponent("tk2dSprite") as tk2dSprite;
			bgSprite.color = new Color(bgSprite.color .r, bgSprite.color .g, bgSprite.color .b,colorVal);
			yield return null;
			t += tk2dUITime.deltaTime;
		}

		bgSprite.color = new Color(bgSprite.color .r, bgSprite.color .g, bgSprite.color .b,0.0f);
	}
	void OnmoveLeft1 () {
		if (leftenable) {
			// Closing the opposite gate blocks a reverse move until the next swipe end recomputes
			// both gates.
			rightenable = false;
			// MoveBy shifts the strip relative to its current position over 0.15 s; easeOutBack
			// overshoots slightly before settling, then iTween calls activeswipe on this object.
			iTween.MoveBy (content, iTween.Hash ("x", 350, "easeType", "easeOutBack", "time", 0.15f, "oncomplete", "activeswipe", "oncompletetarget", this.gameObject));
			isscrollactive = false;
		}
	}
	void OnMoveRight1 () {
		if (rightenable) {
			leftenable = false;
			iTween.MoveBy(content, iTween.Hash("x", -350, "easeType", "easeOutBack", "time", 0.15f,"oncomplete","activeswipe","oncompletetarget",this.gameObject));
			isscrollactive = false;
		}
	}
	void OnmoveLeft2 () {
		if (leftenable2) {
			rightenable2 = false;
			// Like the first strip, this one clears isscrollactive until its tween calls
			// activeswipe on completion.
			iTween.MoveBy (content2, iTween.Hash ("x", 350, "easeType", "easeOutBack", "time", 0.15f, "oncomplete", "activeswipe", "oncompletetarget", this.gameObject));
			isscrollactive = false;
		}
	}
	void OnMoveRight2 () {
		if (rightenable2) {
			leftenable2 = false;
			iTween.MoveBy(content2, iTween.Hash("x", -350, "easeType", "easeOutBack", "time", 0.15f,"oncomplete","activeswipe","oncompletetarget",this.gameObject));
			isscrollactive = false;
		}
	}
	/// <summary>
	/// Both strip tweens call this when they finish, and they share a 0.15 s duration.
	/// </summary>
	void activeswipe ()
	{
		
		isscrollactive = true;
		onOffWardrobeItem ();
	}
}
