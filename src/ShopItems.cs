/*
 * Fills the shop list at start with one UI tile per database entry, in database order. Each tile
 * is given its item and refreshed straight away.
 */
using UnityEngine;

public class ShopItems : MonoBehaviour
{
    public GameObject shopItemObj;
    public ShopItemDatabase shopItemDatabase;
    public Transform shopItemList;

    void Start()
    {
        spawnShopItems();
    }

    void Update()
    {

    }
    public void spawnShopItems()
    {
        for (int i = 0;i< shopItemDatabase.shopItems.Count; i++)
        {
            // The prefab must carry a ShopItemUI component on its root.
            ShopItemUI itemUI = Instantiate(shopItemObj, shopItemList).GetComponent<ShopItemUI>();
            itemUI.shopItem = shopItemDatabase.shopItems[i];
            itemUI.startUp();
        }
    }
}
