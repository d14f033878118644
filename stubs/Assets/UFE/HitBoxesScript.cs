// Stand-in for the fighting engine's hit boxes (on the character model): the body parts' places and
// the hit tests against the opponent's hurt boxes, circles and rectangles in the x-y plane.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class HitBoxesScript : MonoBehaviour
{
	public HitBox[] hitBoxes = new HitBox[0];
	[HideInInspector] public bool isHit;
	[HideInInspector] public ControlsScript controlsScript;
	[HideInInspector] public BlockArea blockableArea;
	[HideInInspector] public HurtBox[] activeHurtBoxes;
	HitBox strokeHitBox = new HitBox();

	/// <summary>Mecanim's mirroring; here the boxes follow the model's transforms as it turns.</summary>
	public void invertHitBoxes(bool mirror) { }

	public Transform getTransform(BodyPart bodyPart)
	{
		HitBox box = hitBoxes.FirstOrDefault(b => b.bodyPart == bodyPart);
		return box != null ? box.position : null;
	}
	/// <summary>The body part's world position; zero if the model has none.</summary>
	public Vector3 getPosition(BodyPart bodyPart)
	{
		Transform t = getTransform(bodyPart);
		return t != null ? t.position : Vector3.zero;
	}

	/// <summary>The first contact of the attacker's hurt boxes with these hit boxes (which then are hit); zero = a miss.</summary>
	public Vector3 testCollision(HurtBox[] hurtBoxes) { return Contact(hurtBoxes, true); }
	/// <summary>Whether these hit boxes are in the move's blockable area: the contact, or zero.</summary>
	public Vector3 testCollision(BlockArea blockArea) { return Contact(new HurtBox[] { blockArea }, false); }
	/// <summary>How deep the two bodies' colliders overlap in x (0 = apart).</summary>
	public float testCollision(HitBox[] opHitBoxes)
	{
		float depth = 0;
		foreach (HitBox mine in Live(hitBoxes).Where(b => b.collisionType == CollisionType.bodyCollider))
			foreach (HitBox theirs in Live(opHitBoxes).Where(b => b.collisionType == CollisionType.bodyCollider))
			{
				Area a = AreaOf(mine, Forward), b = AreaOf(theirs, -Forward);
				if (Overlap(a, b, out _)) depth = Mathf.Max(depth, a.half.x + b.half.x - Mathf.Abs(a.centre.x - b.centre.x));
			}
		return depth;
	}

	/// <summary>The hit box struck last.</summary>
	public HitBox getStrokeHitBox() { return strokeHitBox; }
	public void hideHitBoxes() { hideHitBoxes(hitBoxes); }
	public void hideHitBoxes(HitBox[] boxes) { foreach (HitBox b in boxes) b.hide = true; }
	public void showHitBoxes() { showHitBoxes(hitBoxes); }
	public void showHitBoxes(HitBox[] boxes) { foreach (HitBox b in boxes) b.hide = false; }
	public void resetHit() { isHit = false; }

	Vector3 Contact(HurtBox[] hurtBoxes, bool strike)
	{
		foreach (HurtBox hurt in hurtBoxes)
		{
			// The attacker faces this fighter, so a hurt box's x offset points here.
			Area a = AreaOf(hurt.position, hurt.shape, hurt.radius, hurt.rect, Mathf.Sign(transform.position.x - hurt.position.x));
			foreach (HitBox box in Live(hitBoxes))
				if (Overlap(a, AreaOf(box, Forward), out Vector2 contact))
				{
					if (strike) { isHit = true; strokeHitBox = box; }
					return new Vector3(contact.x, contact.y, box.position.position.z);
				}
		}
		return Vector3.zero;
	}

	static IEnumerable<HitBox> Live(HitBox[] boxes) { return boxes.Where(b => !b.hide && b.position != null && b.collisionType != CollisionType.noCollider); }
	/// <summary>+1 while the fighter faces +x (mirror -1).</summary>
	float Forward { get { return controlsScript != null ? -controlsScript.mirror : 1; } }

	struct Area { public Vector2 centre, half; public bool round; }
	static Area AreaOf(HitBox box, float forward) { return AreaOf(box.position.position, box.shape, box.radius, box.rect, forward); }
	static Area AreaOf(Vector3 at, HitBoxShape shape, float radius, Rect rect, float forward)
	{
		if (shape == HitBoxShape.circle) return new Area { centre = at, half = new Vector2(radius, radius), round = true };
		return new Area { centre = new Vector2(at.x + (rect.x + rect.width / 2) * forward, at.y + rect.y + rect.height / 2), half = new Vector2(rect.width / 2, rect.height / 2) };
	}

	// Circles by distance, rectangles by their spans, a circle and a rectangle by the rectangle's point nearest the centre.
	static bool Overlap(Area a, Area b, out Vector2 contact)
	{
		if (a.round && b.round)
		{
			Vector2 d = b.centre - a.centre;
			float reach = a.half.x + b.half.x;
			contact = reach > 0 ? a.centre + d * (a.half.x / reach) : a.centre;
			return d.magnitude < reach;
		}
		if (a.round || b.round)
		{
			Area c = a.round ? a : b, r = a.round ? b : a;
			contact = new Vector2(Mathf.Clamp(c.centre.x, r.centre.x - r.half.x, r.centre.x + r.half.x), Mathf.Clamp(c.centre.y, r.centre.y - r.half.y, r.centre.y + r.half.y));
			return (contact - c.centre).magnitude < c.half.x;
		}
		Vector2 lo = new Vector2(Mathf.Max(a.centre.x - a.half.x, b.centre.x - b.half.x), Mathf.Max(a.centre.y - a.half.y, b.centre.y - b.half.y));
		Vector2 hi = new Vector2(Mathf.Min(a.centre.x + a.half.x, b.centre.x + b.half.x), Mathf.Min(a.centre.y + a.half.y, b.centre.y + b.half.y));
		contact = (lo + hi) / 2;
		return lo.x < hi.x && lo.y < hi.y;
	}
}
