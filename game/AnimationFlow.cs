/*
 * A two-way choice, MorePrecision or Smoother, valued 0 and 1 by declaration order.
 */
using UnityEngine;

public enum AnimationFlow {
	MorePrecision,
    Smoother
}
