// Stand-ins for the fighting engine's head look and projectile scripts: the head does not turn
// (ControlsScript only sets its fields); a thrown projectile flies and lands its hit.
using UnityEngine;

public class HeadLookScript : MonoBehaviour
{
	public BendingSegment[] segments;
	public NonAffectedJoints[] nonAffectedJoints;
	public float effect = 1;
	public bool overrideAnimation = true;
	public Vector3 target;
}

/// <summary>
/// A thrown projectile: flies ahead of its thrower (directionAngle turns it up or down) until its
/// first contact with the opponent's hit boxes, which lands its hit (or is blocked), or until its
/// duration is over; then it is gone.
/// </summary>
public class ProjectileMoveScript : MonoBehaviour
{
	public Projectile data;
	public HitBoxesScript opHitBoxesScript;
	public ControlsScript opControlsScript;
	public int mirror;
	float flown;

	void FixedUpdate()
	{
		float angle = data.directionAngle * Mathf.Deg2Rad;
		transform.position += new Vector3(-mirror * Mathf.Cos(angle), Mathf.Sin(angle), 0) * (data.speed * Time.deltaTime);
		flown += Time.deltaTime;
		Vector3 contact = opHitBoxesScript.testCollision(new[] { new HurtBox { shape = HitBoxShape.circle, radius = data.radius, position = transform.position } });
		if (contact != Vector3.zero)
		{
			if (opControlsScript.isBlocking && opControlsScript.currentMove == null && opControlsScript.TestBlockStances(data.hit.hitType))
				opControlsScript.GetHitBlocking(data.hit, 0, contact);
			else opControlsScript.GetHit(data.hit, 0, contact);
			enabled = false;
			Destroy(gameObject);
		}
		else if (flown >= data.duration) Destroy(gameObject);
	}
}
