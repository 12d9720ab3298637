/*
 * Destroys its own GameObject destroyTime seconds after its Start runs.
 */
using UnityEngine;

public class DestroyScript : MonoBehaviour
{
    public float destroyTime;

    private void Start()
    {
        Destroy(gameObject, destroyTime);
    }
}
