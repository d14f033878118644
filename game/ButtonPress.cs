/*
 * Four directions come first, then Button1 to Button12, so the values run 0 through 15 in order.
 */
using UnityEngine;

/// <summary>
/// Button press.
/// </summary>
public enum ButtonPress {
	Foward,
	Back,
	Up,
	Down,
	Button1,
    Button2,
    Button3,
    Button4,
    Button5,
    Button6,
    Button7,
    Button8,
    Button9,
	Button10,
	Button11,
	Button12
}
