/*
 * Asset that holds a list of Mob card assets.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "NewMobDatabase", menuName = "Database/Mob")]
public class MobDatabase : ScriptableObject
{
    public List<Mob> mobs = new List<Mob>();
}
