// Stand-in for the fighting engine's hit boxes: the body parts of a model and the hit tests
// between them and the opponent's hurt boxes (circles and rectangles in the x-y plane).
using UnityEngine;

public class HitBoxesScript : MonoBehaviour
{
	public HitBox[] hitBoxes = new HitBox[0];
	[HideInInspector] public bool isHit;
	[HideInInspector] public ControlsScript controlsScript;
	[HideInInspector] public BlockArea blockableArea;
	[HideInInspector] public HurtBox[] activeHurtBoxes;

	public void invertHitBoxes(bool mirror) { }
	public Transform getTransform(BodyPart bodyPart) { return null; }
	public Vector3 getPosition(BodyPart bodyPart) { return Vector3.zero; }
	public Vector3 testCollision(HurtBox[] hurtBoxes) { return Vector3.zero; }
	public Vector3 testCollision(BlockArea blockArea) { return Vector3.zero; }
	public float testCollision(HitBox[] opHitBoxes) { return 0; }
	public HitBox getStrokeHitBox() { return null; }
	public void hideHitBoxes() { }
	public void hideHitBoxes(HitBox[] boxes) { }
	public void showHitBoxes() { }
	public void showHitBoxes(HitBox[] boxes) { }
	public void resetHit() { isHit = false; }
}
