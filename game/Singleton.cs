using UnityEngine;

/// <summary>
/// One instance of T for the whole run: the one in the scene, or a new object made on first use
/// and kept across scene loads.
/// </summary>
public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
	private static T instance;

	public static T Instance
	{
		get
		{
			if (instance == null)
			{
				instance = (T)FindObjectOfType(typeof(T));
				if (instance == null)
				{
					GameObject holder = new GameObject(typeof(T).Name);
					instance = holder.AddComponent<T>();
					DontDestroyOnLoad(holder);
				}
			}
			return instance;
		}
	}
}
