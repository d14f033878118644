/*
 * Blocking modes: none, hold back, automatic, or holding one of twelve numbered buttons, with None
 * as 0.
 */
using UnityEngine;

/// <summary>
/// Block type.
/// </summary>
public enum BlockType {
	None,
	HoldBack,
	AutoBlock,
	HoldButton1,
    HoldButton2,
    HoldButton3,
    HoldButton4,
    HoldButton5,
    HoldButton6,
    HoldButton7,
    HoldButton8,
    HoldButton9,
	HoldButton10,
	HoldButton11,
	HoldButton12
}
