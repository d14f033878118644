/*
 * Body parts in lowercase from head down to the feet, then nine custom slots; none is 0, so a
 * default value means no part.
 */
using UnityEngine;

/// <summary>
/// Body part.
/// </summary>
public enum BodyPart
{
	none,
	head,
	upperTorso,
	lowerTorso,
	leftUpperArm, 
	rightUpperArm,
	leftForearm,
	rightForearm,
	leftHand,
	rightHand,
	leftThigh,
	rightThigh,
	leftCalf,
	rightCalf,
	leftFoot,
	rightFoot,
	custom1,
	custom2,
	custom3,
	custom4,
	custom5,
	custom6,
	custom7,
	custom8,
	custom9
}
