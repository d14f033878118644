/*
 * Toggles this object's SpriteRenderer every half second while enabled; each coroutine run
 * restarts the next one.
 */
using UnityEngine;
using System.Collections;

public class Blink : MonoBehaviour {

	SpriteRenderer sr;

	// Use this for initialization

	void Start () {

		sr = this.transform.gameObject.GetComponent<SpriteRenderer>();

	}

	private void callBlink () {

		// Stops any pending run first, so a new call does not add a second toggling loop.
		StopCoroutine ("doBlink");

		StartCoroutine ("doBlink", 0.5f);

	}

	private IEnumerator doBlink(float delay) {

		yield return new WaitForSeconds(delay);
		if (sr.enabled == true) {
			sr.enabled = false;
		} else {
			sr.enabled = true;
		}
		callBlink ();

	}

	void OnEnable () {

		callBlink ();

	}

	void OnDisable () {

		StopCoroutine ("doBlink");

	}

}
