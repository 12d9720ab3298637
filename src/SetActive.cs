/*
 * Each call flips its own GameObject between active and inactive.
 */
using UnityEngine;

public class SetActive : MonoBehaviour
{
    public void setActive()
    {
        gameObject.SetActive(!gameObject.activeSelf);
    }
}
