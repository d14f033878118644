// Stand-in for the fighting engine's camera script (on the players' parent): which player holds
// the main camera for a move's camera movement, and the camera's way back to its place.
using UnityEngine;

public class CameraScript : MonoBehaviour
{
	public bool killCamMove;
	string owner = "";
	Vector3 restPosition;
	Quaternion restRotation;
	float restFieldOfView;

	void Start()
	{
		Camera cam = Camera.main;
		if (cam == null) return;
		restPosition = cam.transform.position;
		restRotation = cam.transform.rotation;
		restFieldOfView = cam.fieldOfView;
	}

	public void MoveCameraToLocation(Vector3 position, Vector3 rotation, float fieldOfView, float speed, string owner)
	{
		this.owner = owner;
		Camera cam = Camera.main;
		if (cam == null) return;
		cam.transform.position = position;
		cam.transform.rotation = Quaternion.Euler(rotation);
		if (fieldOfView > 0) cam.fieldOfView = fieldOfView;
	}
	public void SetCameraOwner(string owner) { this.owner = owner; }
	public string GetCameraOwner() { return owner; }
	public void ReleaseCam() { owner = ""; }
	public void ResetCam()
	{
		owner = "";
		Camera cam = Camera.main;
		if (cam == null) return;
		cam.transform.position = restPosition;
		cam.transform.rotation = restRotation;
		cam.fieldOfView = restFieldOfView;
	}

	// While nobody holds it, the camera eases back to its place (a hit's shake and nudge wear off).
	void LateUpdate()
	{
		Camera cam = Camera.main;
		if (killCamMove || owner != "" || cam == null) return;
		float t = Time.deltaTime * UFE.config.cameraOptions.smooth;
		cam.transform.position = Vector3.Lerp(cam.transform.position, restPosition, t);
		cam.transform.rotation = Quaternion.Slerp(cam.transform.rotation, restRotation, t);
		cam.fieldOfView = Mathf.Lerp(cam.fieldOfView, restFieldOfView, t);
	}
}
