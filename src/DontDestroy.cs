/*
 * Keeps the first instance alive across scene loads; any later instance destroys its own
 * GameObject during Awake.
 */
using UnityEngine;

public class DontDestroy : MonoBehaviour
{
    private static DontDestroy instance;
    private void Awake()
    {
        DontDestroyOnLoad(this);
        if(instance == null)
        {
            instance = this; 
        }
        else
        {
            Destroy(gameObject);
        }
    }

    void Start()
    {
        
    }

    void Update()
    {
        
    }
}
