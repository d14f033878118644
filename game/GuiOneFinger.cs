/*
 * Each frame, raycasts from the mouse position against the masked layers: hitting a
 * CharacterBack-tagged collider sets the shared scroll flag true, other hits false, misses leave
 * it.
 */
using UnityEngine;

public class GuiOneFinger : MonoBehaviour {
	public LayerMask layer;
	SingletonClass gameManager = SingletonClass.GetInstance ();
	// Use this for initialization
	void Start () {
	}
	// Update is called once per frame
	void Update () {
			RaycastHit hit;
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			if (Physics.Raycast(ray, out hit, Mathf.Infinity, layer.value)) {
			if (hit.collider.tag == "CharacterBack") {
				gameManager.isscrollactive = true;
			} else {
				gameManager.isscrollactive = false;
			}
			}
	}

}
