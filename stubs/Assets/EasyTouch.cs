// Stand-in for EasyTouch: the swipe events; the host raises them for a typed swipe.
using System;
using UnityEngine;

public class Gesture
{
	public EasyTouch.SwipeType swipe;
	float angle;
	public Gesture(EasyTouch.SwipeType swipe, float angle) { this.swipe = swipe; this.angle = angle; }
	public float GetSwipeOrDragAngle() { return angle; }
}

public class EasyTouch : MonoBehaviour
{
	public enum SwipeType { None, Left, Right, Up, Down, Other }
	public static event Action<Gesture> On_SwipeStart;
	public static event Action<Gesture> On_Swipe;
	public static event Action<Gesture> On_SwipeEnd;

	/// <summary>One swipe: start, move and end, to the left (angle 180) or to the right (angle 0).</summary>
	public static void RaiseSwipe(SwipeType type)
	{
		var g = new Gesture(type, type == SwipeType.Left ? 180f : type == SwipeType.Right ? 0f : type == SwipeType.Up ? 90f : -90f);
		On_SwipeStart?.Invoke(g);
		On_Swipe?.Invoke(g);
		On_SwipeEnd?.Invoke(g);
	}
}
