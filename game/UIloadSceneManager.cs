using UnityEngine;
public class UIloadSceneManager : MonoBehaviour {

	public tk2dUIProgressBar progress;
	public GameObject homescreen;
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		// Fixed step per frame, so from 0 the bar reaches 1 after ten frames whatever the frame
		// rate.
		progress.Value += 0.1f;
	}
	void LoadMylevel()
	{
		homescreen.SetActive(true);
		gameObject.SetActive(false);
	}
}
