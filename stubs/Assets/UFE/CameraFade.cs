// Stand-in for the camera fade script that comes with the fighting engine: no picture, only the
// timing: the callback runs when the fade is over (game time).
using System;
using System.Collections;
using UnityEngine;

public class CameraFade : MonoBehaviour
{
	public static void StartAlphaFade(Color color, bool isFadeIn, float fadeDuration) { StartAlphaFade(color, isFadeIn, fadeDuration, 0, null); }
	public static void StartAlphaFade(Color color, bool isFadeIn, float fadeDuration, float fadeDelay, Action onFadeFinish)
	{
		CameraFade fade = new GameObject("CameraFade").AddComponent<CameraFade>();
		fade.StartCoroutine(fade.Fade(fadeDelay + fadeDuration, onFadeFinish));
	}

	IEnumerator Fade(float seconds, Action onFadeFinish)
	{
		yield return new WaitForSeconds(seconds);
		if (onFadeFinish != null) onFadeFinish();
		Destroy(gameObject);
	}
}
