/*
 * Card data for a custom object: the shared card fields plus an optional mob or block to spawn, as
 * Assets sets on the knight and fortress.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "NewCustomObject", menuName = "Card/Custom Object")]
public class CustomObject : ScriptableObject
{
    public int id;
    public string cardName;
    public string description;
    public Sprite artwork;
    public int cost;
    public float cooldown;
    public GameObject spawnObj;
    public Vector2[] tilePos;
    public bool canBaypassLine;

    [Header("Spawns instead of spawnObj")]
    public Mob mob;
    public Block block;
}
