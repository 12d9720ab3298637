/*
 * Shop item asset: display data, prices in coin and ruby, and one prize pool per card type, where
 * each ShopPrize pairs a card asset with its drop rate.
 */
using System;
using UnityEngine;

[CreateAssetMenu(fileName = "NewShopItem", menuName = "Shop Item")]
public class ShopItem : ScriptableObject
{
    public string itemName;
    public string description;
    public Sprite[] imageSprites;
    public int priceCoin;
    public int priceRuby;

    [Header("Prizes")]
    public int prizeCount;
    public ShopPrize<Mob>[] mobPrize;
    public ShopPrize<Block>[] blockPrize;
    public ShopPrize<CustomObject>[] coPrize;
}

[Serializable]
public class ShopPrize<T>
{
    public T prize;
    public int dropRate;
}
