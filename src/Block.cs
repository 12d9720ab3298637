/*
 * Card data for a block: the common card fields, then block stats. Assets sets amount, health,
 * damage, lifetime and hitExplosion, and builds spawnObj with a BlockScript.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "NewBlock", menuName = "Card/Block")]
public class Block : ScriptableObject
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

    [Header("Block Stats")]
    public int amount;
    public int maxHealth;
    public int moveSpeed;
    public int damage;
    public List<BlockAddonStat> blockAddonStats = new List<BlockAddonStat>();
    public bool useLifetime;
    public float lifetime;
    public GameObject hitExplosion;
}
