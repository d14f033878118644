// Stand-in for the fighting engine's camera script (on the players' parent): who holds the camera
// for a move's camera movement, and the main camera's return to its place.
using UnityEngine;

public class CameraScript : MonoBehaviour
{
	public bool killCamMove;

	public void MoveCameraToLocation(Vector3 position, Vector3 rotation, float fieldOfView, float speed, string owner) { }
	public void SetCameraOwner(string owner) { }
	public string GetCameraOwner() { return ""; }
	public void ReleaseCam() { }
	public void ResetCam() { }
}
