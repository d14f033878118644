// Stand-in for the object pool script the game's particle effects were written for: a pooled
// object is switched off and kept under the pool.
using UnityEngine;

public class ObjectPool : MonoBehaviour
{
	public static ObjectPool instance;

	void Awake() { instance = this; }

	public void PoolObject(GameObject obj)
	{
		obj.SetActive(false);
		obj.transform.parent = transform;
	}
}
