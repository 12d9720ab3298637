using UnityEngine;

public class SceneController : MonoBehaviour
{
    public static SceneController instance;

    [Header("Build Index")]
    public int lobby = 0;
    public int battle = 1;

    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
    }
}
