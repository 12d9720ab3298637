/*
 * Empty marker component. MobFrontChecker looks for it to recognise a mob's collider.
 */
using UnityEngine;

public class MobShape : MonoBehaviour
{
}
