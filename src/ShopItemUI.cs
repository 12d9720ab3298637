/*
 * One tile in the shop grid; it shows the item's sprites and opens the shared description panel
 * when checked.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopItemUI : MonoBehaviour
{
    public ShopItem shopItem;
    public Image[] images;

    void Start()
    {
        startUp();
    }

    void Update()
    {
        
    }

    public void checkItem()
    {
        ShopController.instance.shopDescPanel.showDescription(shopItem);
    }

    public void startUp()
    {
        // Needs at least as many item sprites as image slots; ShopItems also calls this before
        // Start runs.
        for(int i = 0; i< images.Length; i++)
        {
            images[i].sprite = shopItem.imageSprites[i];
        }
    }
}
