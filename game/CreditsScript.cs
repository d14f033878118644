/*
 * Credits screen that scales its GUITexture and a centred back button from a 1280x720 reference
 * layout to the current screen, and starts the intro when the button is clicked.
 */
using UnityEngine;

public class CreditsScript : MonoBehaviour
{
    public GUIStyle backButtonStyle;
    private Rect backButtonRect;

    private void Start()
    {
        var pixelInset = guiTexture.pixelInset;
        pixelInset.width *= Screen.width / 1280f;
        pixelInset.height *= Screen.height / 720f;
        guiTexture.pixelInset = pixelInset;

        // The button size is taken from the normal background texture of the style, so the style
        // must have one.
        backButtonRect = new Rect(0, 0, backButtonStyle.normal.background.width, backButtonStyle.normal.background.height);
        backButtonRect = SetResolution(backButtonRect);
    }

    private void OnGUI()
    {
        if (GUI.Button(backButtonRect, string.Empty, backButtonStyle))
        {
            UFE.StartIntro(2f);
        }
    }

    private Rect SetResolution(Rect rect)
    {
        rect.width *= Screen.width / 1280f;
        rect.height *= Screen.height / 720f;
        rect.x = Screen.width / 2f - rect.width / 2f;
        // This puts the top of the button 100 reference pixels above the bottom edge, so at 1080
        // pixels high it sits at 1080 - 150 = 930.
        rect.y = Screen.height - 100 * (Screen.height / 720f);
        return rect;
    }
}
