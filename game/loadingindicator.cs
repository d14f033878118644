using UnityEngine;

public class loadingindicator : MonoBehaviour {

	void OnEnable () {
		
	}
	
	// Update is called once per frame
	void Update () {
		// Turns 350 degrees per second around z, one full turn in about 1.03 s.
		gameObject.transform.Rotate (0, 0, -350 * Time.deltaTime);
	}
}
