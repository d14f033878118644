// Stand-ins for the fighting engine's head look and projectile scripts: ControlsScript only sets
// their fields (the head does not turn, a thrown prop stays where it was let go).
using UnityEngine;

public class HeadLookScript : MonoBehaviour
{
	public BendingSegment[] segments;
	public NonAffectedJoints[] nonAffectedJoints;
	public float effect = 1;
	public bool overrideAnimation = true;
	public Vector3 target;
}

public class ProjectileMoveScript : MonoBehaviour
{
	public Projectile data;
	public HitBoxesScript opHitBoxesScript;
	public ControlsScript opControlsScript;
	public int mirror;
}
