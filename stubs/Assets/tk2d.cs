// Stand-in for 2D Toolkit (tk2d): sprites, text meshes and the UI items that the menus are built of.
// A tk2dUIItem sends its message to its target when it is clicked, as the asset does.
using UnityEngine;

public class tk2dBaseSprite : MonoBehaviour
{
	public Color color = Color.white;
	public string spriteName = "";
	public void SetSprite(string name) { spriteName = name; }
}

public class tk2dSprite : tk2dBaseSprite { }

public class tk2dClippedSprite : tk2dBaseSprite { }

public class tk2dTextMesh : MonoBehaviour
{
	public string text = "";
}

/// <summary>A bar whose value, 0 to 1, the clipped sprite shows; reaching 1 sends its completion message to its target.</summary>
public class tk2dUIProgressBar : MonoBehaviour
{
	public tk2dClippedSprite clippedSpriteBar;
	public GameObject sendMessageTarget;
	public string SendMessageOnProgressCompleteMethodName = "";
	float value;
	public float Value
	{
		get { return value; }
		set
		{
			bool complete = this.value < 1 && value >= 1;
			this.value = Mathf.Clamp01(value);
			if (complete && sendMessageTarget != null && SendMessageOnProgressCompleteMethodName != "")
				sendMessageTarget.SendMessage(SendMessageOnProgressCompleteMethodName, this, SendMessageOptions.RequireReceiver);
		}
	}
}

/// <summary>A scroll view: its content container and the length of the content.</summary>
public class tk2dUIScrollableArea : MonoBehaviour
{
	public GameObject contentContainer;
	public float ContentLength { get; set; }
}

/// <summary>A slider: a drag sets its value, shows it on its progress bar and sends its scroll message.</summary>
public class tk2dUIScrollbar : MonoBehaviour
{
	public tk2dUIProgressBar highlightProgressBar;
	public GameObject sendMessageTarget;
	public string SendMessageOnScrollMethodName = "";
	float value;
	public float Value
	{
		get { return value; }
		set
		{
			this.value = Mathf.Clamp01(value);
			if (highlightProgressBar != null) highlightProgressBar.Value = this.value;
			if (sendMessageTarget != null && SendMessageOnScrollMethodName != "")
				sendMessageTarget.SendMessage(SendMessageOnScrollMethodName, this, SendMessageOptions.RequireReceiver);
		}
	}
}

/// <summary>A button: a click sends its message, with the item itself, to its target.</summary>
public class tk2dUIItem : MonoBehaviour
{
	public GameObject sendMessageTarget;
	public string SendMessageOnClickMethodName = "";

	public void SimulateClick()
	{
		if (sendMessageTarget != null && SendMessageOnClickMethodName != "")
			sendMessageTarget.SendMessage(SendMessageOnClickMethodName, this, SendMessageOptions.RequireReceiver);
	}
}

/// <summary>A text field: typing sets the text and sends the change message to the target.</summary>
public class tk2dUITextInput : MonoBehaviour
{
	public GameObject sendMessageTarget;
	public string SendMessageOnTextChangeMethodName = "";
	string text = "";
	public string Text
	{
		get { return text; }
		set
		{
			text = value ?? "";
			if (sendMessageTarget != null && SendMessageOnTextChangeMethodName != "")
				sendMessageTarget.SendMessage(SendMessageOnTextChangeMethodName, this, SendMessageOptions.RequireReceiver);
		}
	}
}

/// <summary>The UI's clock: unscaled, so menus run while the game is paused.</summary>
public static class tk2dUITime
{
	public static float deltaTime { get { return Time.unscaledDeltaTime; } }
}
