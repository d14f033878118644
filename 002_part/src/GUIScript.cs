using UnityEngine;

/// <summary>
/// The fight's GUI: holds the loading indicator and registers itself with the SingletonClass.
/// </summary>
public class GUIScript : MonoBehaviour
{
	public GameObject LoadingIndicator;
	private SingletonClass gameManager = SingletonClass.GetInstance();

	void Awake()
	{
		gameManager.guiscript = this;
	}
}
