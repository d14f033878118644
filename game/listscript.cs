/*
 * Awake shows the stored PlayerScore on a label. Start then writes 10 to that key and logs a
 * four-entry item dictionary in several ways.
 */
using UnityEngine;
using System.Collections.Generic;
public class listscript : MonoBehaviour {

	int score;
	public tk2dTextMesh bscore;
	Dictionary<int,string> mydictionary = new Dictionary<int, string>();
	void Awake()
	{
		// Awake runs before Start, so this shows the value saved earlier, not the 10 written
		// below.
		bscore.text = "Score "+PlayerPrefs.GetInt ("PlayerScore");
	}
	void Start () {
		PlayerPrefs.SetInt ("PlayerScore", 10);
		print (PlayerPrefs.GetInt ("PlayerScore"));
		mydictionary.Add (0, "Sword");
		mydictionary.Add (1, "Hammer");
		mydictionary.Add (2, "Gold");
		mydictionary.Add (3, "Life");

		Debug.Log (mydictionary [0]);
		int count = mydictionary.Count;
		Debug.Log (count);
		// Keys 0 to 3 match the loop indices, so every entry is read; the label ends up showing
		// Life.
		for (int  i=0; i<count; i++) {
			Debug.Log (mydictionary [i]);
			bscore.text = mydictionary [i];
			}
		if (mydictionary.ContainsKey (1)) {
			string text = mydictionary[1];
			Debug.Log (text);
			
		}
		if (mydictionary.ContainsValue ("Sword")) {
			Debug.Log ("we found the sword");
		}

		foreach (KeyValuePair<int,string> entry in mydictionary) {

			string values = entry.Key+ " " + entry.Value ;
			Debug.Log (values);
		}
	
	
	}

	
	// Update is called once per frame
	void Update () {
	
	}
}
