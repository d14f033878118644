using System.Xml.Schema;
using System.Xml.Serialization;

using UnityEngine;

using GoogleMobileAds.Api;
using IFacebook;

using Common.Constants;

public class ScoreMoveUp : MonoBehaviour {
	
	private float moveSpeed = 10f;
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		// Scaled by frame time, so labels rise 10 units per second at any frame rate.
		transform.Translate(Vector3.up * moveSpeed * Time.deltaTime);
	}
}
