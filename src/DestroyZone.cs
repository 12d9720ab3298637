using UnityEngine;

public class DestroyZone : MonoBehaviour
{
    
    public bool playerZone; //if this is in front of player mob
    public bool includeHealth = true;
    private void Start()
    {
        
    }

    private void Update()
    {
        
    }

    //kill a mob when its front checker enters the zone
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.GetComponent<MobFrontChecker>() != null)
        {
            MobScript ms = collision.transform.parent.GetComponent<MobScript>();
            if (includeHealth)
            {
                //mob does damage
                if (playerZone)
                {
                    GameController.instance.reduceHealth(ms.atkDmg);
                }
                else
                {
                    GameController.instance.aiPlaySystem.reduceHealth(ms.atkDmg);
                } 
            }
            ms.death();
        }
        
    }
}
