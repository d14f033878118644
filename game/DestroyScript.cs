/*
 * Destroys its own GameObject destroyTime seconds after Start runs, which is 0.5 by default.
 */
using UnityEngine;

public class DestroyScript : MonoBehaviour
{
    public float destroyTime = 0.5f;

    void Start()
    {
        Destroy(gameObject, destroyTime);
    }
}
