/*
 * Detail view for one shop item. showDescription fills the texts and images, rebuilds the prize
 * list and swaps the main info view for the description view; hideDescription swaps them back.
 * showPopup asks for buy confirmation and hands the current item to the prize panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopDescPanel : MonoBehaviour
{
    public ShopItem shopItem;
    public GameObject mainInfoParent;
    public GameObject descParent;
    public Image[] itemImages;
    public Text itemName;
    public Text priceCoinText;
    public Text priceRubyText;
    public Text description;
    public GameObject prizeShowObj;
    public Transform prizeShowList;
    public ShopPopup popup;
    public ShopPrizePanel prizePanel;

    void Start()
    {
        
    }

    void Update()
    {
        
    }

    public void showDescription(ShopItem newShopItem)
    {
        shopItem = newShopItem;
        // Walks the panel's image slots, so the item must have at least as many sprites as there
        // are slots.
        for(int i = 0; i < itemImages.Length; i++)
        {
            itemImages[i].sprite = newShopItem.imageSprites[i];
        }
        itemName.text = newShopItem.itemName;
        priceCoinText.text = newShopItem.priceCoin.ToString();
        priceRubyText.text = newShopItem.priceRuby.ToString();
        description.text = newShopItem.description;
        // Old prize rows are cleared first so they do not pile up between items; Unity defers
        // Destroy, so the old rows vanish at frame end.
        destroyPrizeShows();
        spawnPrizeShows(newShopItem);
        mainInfoParent.SetActive(false);
        descParent.SetActive(true);
    }

    public void hideDescription()
    {
        descParent.SetActive(false);
        mainInfoParent.SetActive(true);
    }
    public void spawnPrizeShows(ShopItem newShopItem)
    {
        // One row per prize, in mob, block, custom object order; each row gets its data before
        // startUp is called with the matching card type.
        for (int i = 0; i < newShopItem.mobPrize.Length; i++)
        {
            PrizeShowUI prizeUI = Instantiate(prizeShowObj, prizeShowList).GetComponent<PrizeShowUI>();
            prizeUI.mob = newShopItem.mobPrize[i].prize;
            prizeUI.startUp(EnumScript.CardType.Mob);
        }
        for (int i = 0; i < newShopItem.blockPrize.Length; i++)
        {
            PrizeShowUI prizeUI = Instantiate(prizeShowObj, prizeShowList).GetComponent<PrizeShowUI>();
            prizeUI.block = newShopItem.blockPrize[i].prize;
            prizeUI.startUp(EnumScript.CardType.Block);
        }
        for (int i = 0; i < newShopItem.coPrize.Length; i++)
        {
            PrizeShowUI prizeUI = Instantiate(prizeShowObj, prizeShowList).GetComponent<PrizeShowUI>();
            prizeUI.co = newShopItem.coPrize[i].prize;
            prizeUI.startUp(EnumScript.CardType.CustomObject);
        }
    }

    public void destroyPrizeShows()
    {
        // Destroying while iterating the transform works because Destroy only takes effect after
        // the frame.
        foreach (Transform child in prizeShowList)
        {
            Destroy(child.gameObject);
        }
    }

    public void showPopup()
    {
        popup.showPopup("Buying Confirmation","Buy selected item?");
        prizePanel.shopItem = shopItem;
    }
}
