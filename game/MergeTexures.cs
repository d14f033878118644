/*
 * Blends the texToDraw image over a copy of the main texture on the object named
 * Heroine_Model_body, then puts the blended texture back on that object's material, once at start.
 */
using UnityEngine;

public class MergeTexures : MonoBehaviour
{
	public Texture2D texToDraw;
	private int x;
	private int y;
	private Texture2D BackgroundTex;
	private Texture2D ForegroundTex;
	Texture2D newTex;

	// Use this for initialization
	void Start ()
	{
		var heroLite = GameObject.Find("Heroine_Model_body");
		BackgroundTex = Instantiate(heroLite.transform.renderer.material.mainTexture) as Texture2D;
		ForegroundTex = texToDraw;
		// The blank target matches the background size, so the background pixels copied into it
		// fill it exactly.
		newTex = new Texture2D(BackgroundTex.width, BackgroundTex.height, TextureFormat.ARGB32, false);

		Texture2D superGirl = CombineTextures(newTex, BackgroundTex, ForegroundTex);
		heroLite.transform.renderer.material.mainTexture = superGirl;
	}

	Texture2D CombineTextures(Texture2D newTexture, Texture2D Background, Texture2D Overlay)
	{
		newTexture.SetPixels(Background.GetPixels());

		for (var y=0; y<Overlay.height; y++)
		{
			for (var x=0; x<Overlay.width; x++)
			{
				// Standard alpha blending per pixel: with overlay alpha 0.25, the result is 25%
				// overlay colour plus 75% of the background colour already in place.
				var overlayPixel = Overlay.GetPixel(x,y) * Overlay.GetPixel(x,y).a;
				var newPixel = newTexture.GetPixel(x,y) * (1 - Overlay.GetPixel(x,y).a);
				newTexture.SetPixel(x, y, newPixel + overlayPixel);
			}
		}
		newTexture.Apply();
		newTexture.Apply();

		return newTexture;
	}
}
