// Stand-in for the fighting engine's input controller: a player's axes and buttons, which the
// start program presses and holds (Press, Hold) and ControlsScript reads each frame.
using System;
using System.Collections.Generic;
using UnityEngine;

public enum InputType { HorizontalAxis, VerticalAxis, Button }

[Serializable]
public class InputReferences
{
	public InputType inputType;
	/// <summary>The engine's button; on an axis ControlsScript sets the direction it was pushed.</summary>
	public ButtonPress engineRelatedButton;
	[HideInInspector] public float heldDown;
	internal int fromFrame = -1, toFrame = -1;
	internal float value;
}

public class AbstractInputController
{
	/// <summary>Both axes, then Button1 to Button12.</summary>
	public readonly List<InputReferences> inputReferences = new List<InputReferences>();

	public AbstractInputController()
	{
		inputReferences.Add(new InputReferences { inputType = InputType.HorizontalAxis });
		inputReferences.Add(new InputReferences { inputType = InputType.VerticalAxis, engineRelatedButton = ButtonPress.Up });
		for (ButtonPress b = ButtonPress.Button1; b <= ButtonPress.Button12; b++)
			inputReferences.Add(new InputReferences { inputType = InputType.Button, engineRelatedButton = b });
	}

	/// <summary>Presses a button for the next frame: down and held then, up the frame after.</summary>
	public void Press(ButtonPress button)
	{
		InputReferences r = inputReferences.Find(i => i.inputType == InputType.Button && i.engineRelatedButton == button);
		if (r == null) throw new ArgumentException("No button " + button);
		Set(r, 1, 1);
	}

	/// <summary>Holds an axis at value (-1 to 1) from the next frame for that many seconds (frames of 1/60 s).</summary>
	public void Hold(InputType axis, float value, float seconds)
	{
		if (axis == InputType.Button) throw new ArgumentException("Hold takes an axis");
		Set(inputReferences.Find(i => i.inputType == axis), value, Mathf.Max(1, Mathf.RoundToInt(seconds * 60)));
	}

	/// <summary>Lets go of everything (a new bout).</summary>
	internal void Release() { foreach (InputReferences r in inputReferences) { r.fromFrame = r.toFrame = -1; r.heldDown = 0; } }

	static void Set(InputReferences r, float value, int frames)
	{
		r.value = value;
		r.fromFrame = Time.frameCount + 1;
		r.toFrame = r.fromFrame + frames - 1;
	}

	static bool Held(InputReferences r) { return Time.frameCount >= r.fromFrame && Time.frameCount <= r.toFrame; }

	public float GetAxisRaw(InputReferences r) { return r.inputType != InputType.Button && Held(r) ? r.value : 0; }
	public bool GetButton(InputReferences r) { return r.inputType == InputType.Button && Held(r); }
	public bool GetButtonDown(InputReferences r) { return r.inputType == InputType.Button && Time.frameCount == r.fromFrame; }
	public bool GetButtonUp(InputReferences r) { return r.inputType == InputType.Button && Time.frameCount == r.toFrame + 1; }
}
