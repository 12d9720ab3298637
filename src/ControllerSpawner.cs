/*
 * Creates one instance of controllerObj at the world origin when this object awakes.
 */
using UnityEngine;

public class ControllerSpawner : MonoBehaviour
{
    public GameObject controllerObj;

    private void Awake()
    {
        Instantiate(controllerObj, Vector3.zero, Quaternion.identity);
    }
}
