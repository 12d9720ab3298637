/*
 * Block card list that Assets fills and the deck and battle scenes receive.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "NewBlockDatabase", menuName = "Database/Block")]
public class BlockDatabase : ScriptableObject
{
    public List<Block> blocks = new List<Block>();
}
