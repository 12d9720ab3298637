/*
 * Asset that holds a list of ShopItem assets.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "NewShopItemDatabase", menuName = "Database/Shop Item")]
public class ShopItemDatabase : ScriptableObject
{
    public List<ShopItem> shopItems = new List<ShopItem>();
}
