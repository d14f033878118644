using UnityEngine;

public class SlowRotate : MonoBehaviour {

	public float rotateSpeed;

	// Use this for initialization
	void Start ()
	{
		// Degrees per second in either direction, so each item spins at its own rate.
		rotateSpeed = Random.Range (-60f, 60f);
	}
	
	// Update is called once per frame
	void Update ()
	{
		transform.Rotate (new Vector3 (0, 0, rotateSpeed) * Time.deltaTime);
	}
}
