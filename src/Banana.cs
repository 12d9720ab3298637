/*
 * When a mob's front checker touches this banana, the banana pays out to whichever side owns that
 * mob. An enemy banana hit by a player mob gives the player bananaBoost and explodes. A player
 * banana hit by an enemy mob gives the AI side bananaBoost and is removed quietly. Any other
 * pairing does nothing.
 */
using UnityEngine;

public class Banana : MonoBehaviour
{
    public GameObject explosion;
    public int bananaBoost = 1;
    public bool isEnemy;

    public AudioSource audioObj;
    public AudioClip explodeSound;

    // Start is called before the first frame update
    void Start()
    {
    }

    public void explode()
    {
        Instantiate(explosion, transform.position, Quaternion.identity);

        // The sound object is unparented first so it keeps playing after the banana is destroyed
        // below. It then removes itself after three seconds.
        audioObj.transform.parent = null;
        audioObj.clip = explodeSound;
        audioObj.Play();
        Destroy(audioObj.gameObject, 3);

        Destroy(gameObject);
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        // The checker sits on a child object, so the MobScript is read from the collider's parent.
        if(collision.gameObject.GetComponent<MobFrontChecker>() != null)
        {
            MobScript tMob = collision.transform.parent.GetComponent<MobScript>();
            if(isEnemy && !tMob.isEnemy)
            {
                GameController.instance.addBanana(bananaBoost);
                explode();
            }
            else if(!isEnemy && tMob.isEnemy)
            {
                GameController.instance.aiPlaySystem.addBanana(bananaBoost);
                // This path skips explode(), so no effect or sound is played.
                Destroy(gameObject);
            }
        }
    }
}
