/*
 * On Start, reads tilePos from the sibling CustomObjectScript and places spawnObj at each offset
 * from this object's position. It then destroys itself. Example: at (2,1) an offset of (1,0)
 * spawns at (3,1).
 */
using UnityEngine;

public class CustomObjectSpawner : MonoBehaviour
{
    public CustomObject customObject;

    public GameObject spawnObj;
    public Vector2[] spawnPos;

    // Start is called before the first frame update
    void Start()
    {
        // startUp must run first because spawn reads spawnPos.
        startUp();
        spawn();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void spawn()
    {
        foreach (var item in spawnPos)
        {
            Instantiate(spawnObj, new Vector2(transform.position.x + item.x, transform.position.y + item.y), Quaternion.identity);
        }

        Destroy(gameObject);
    }

    public void startUp()
    {
        customObject = GetComponent<CustomObjectScript>().customObject;
        spawnPos = customObject.tilePos;
    }
}
