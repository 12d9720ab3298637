/*
 * Asset for one mob card: its card data (cost, cooldown, prefab, tile offsets) and the base stats
 * that MobScript.startup copies into a spawned mob.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "NewMob", menuName = "Card/Mob")]
public class Mob : ScriptableObject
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

    [Header("Mob Stats")]
    public int health;
    public float moveSpeed;
    public int atkDmg;
    public float atkSpeed;
}
