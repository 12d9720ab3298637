/*
 * Holds the CustomObject data that other components on this object read.
 */
using UnityEngine;

public class CustomObjectScript : MonoBehaviour
{
    public CustomObject customObject;
}
