/*
 * Sells a shop item as a random prize draw. showPanel checks the player's coins and rubies against
 * the item's prices, collects one spawn method per prize category the item offers, and calls a
 * randomly picked one prizeCount times. Each spawn method draws one prize by drop-rate weight,
 * adds a PrizeShowUI under prizeList and marks that card as owned in PlayerPrefs. The price is
 * then subtracted and the panel shown; hidePanel destroys the shown prizes and hides it again.
 */
using System.Collections.Generic;
using UnityEngine;

public class ShopPrizePanel : MonoBehaviour
{
    public GameObject mainPanel;
    public Transform prizeList;
    public GameObject prizeShowObj;
    public delegate void SpawnPrize();
    public List<ShopPrizePanel.SpawnPrize> spawnPrizeMethods = new List<ShopPrizePanel.SpawnPrize>();
    public ShopItem shopItem;
    /// <summary>
    /// Set in Start; the spawn methods build their PlayerPrefs keys from it, so they must not run
    /// before Start.
    /// </summary>
    PlayerPrefsController saveData;

    void Start()
    {
        saveData = PlayerPrefsController.instance;
    }

    void Update()
    {
        
    }

    public void showPanel()
    {
        if(CurrencyController.instance.coin >= shopItem.priceCoin && CurrencyController.instance.ruby >= shopItem.priceRuby)
        {
            // Rebuilt on every purchase so it only holds the categories the current shopItem has
            // prizes in.
            spawnPrizeMethods = new List<SpawnPrize>();
            if (shopItem.mobPrize.Length != 0)
            {
                spawnPrizeMethods.Add(spawnMobPrize);
            }
            if (shopItem.blockPrize.Length != 0)
            {
                spawnPrizeMethods.Add(spawnBlockPrize);
            }
            if (shopItem.coPrize.Length != 0)
            {
                spawnPrizeMethods.Add(spawnCoPrize);
            }
            for (int i = 0; i < shopItem.prizeCount; i++)
            {
                // Picks a category with equal chance, whatever its number of prizes or their drop
                // rates; the integer Random.Range excludes the upper bound.
                int randomPrize = Random.Range(0, spawnPrizeMethods.Count);
                spawnPrizeMethods[randomPrize]();
            }
            // Negative amounts take the price away once, after all prizes have been drawn.
            CurrencyController.instance.addCurrency(-shopItem.priceCoin, -shopItem.priceRuby);
            mainPanel.SetActive(true);
        }
        else
        {
            StartCoroutine(ShopController.instance.shopNoticePanel.showNotice("Not enought currency!",3f));
        }
    }

    public void hidePanel()
    {
        // Clears the previous draw so the next purchase starts with an empty prizeList.
        destroyPrizeReward();
        mainPanel.SetActive(false);
    }

    public void spawnMobPrize()
    {
        // Weighted draw: a value below the sum of drop rates is walked down the list, e.g. rates
        // 5, 3, 2 and value 7 skip the first (7 - 5 = 2) and pick the second, since 2 < 3.
        int totalProbabillity = 0;
        for (int i = 0; i < shopItem.mobPrize.Length; i++)
        {
            totalProbabillity += shopItem.mobPrize[i].dropRate;
        }
        int randomValue = Random.Range(0, totalProbabillity);
        for(int i = 0; i< shopItem.mobPrize.Length; i++)
        {
            if (randomValue < shopItem.mobPrize[i].dropRate)
            {
                PrizeShowUI prizeUI = Instantiate(prizeShowObj, prizeList).GetComponent<PrizeShowUI>();
                prizeUI.mob = shopItem.mobPrize[i].prize;
                prizeUI.startUp(EnumScript.CardType.Mob);
                // Writes 1 under a key built from the owned-card prefix, the mob part and the
                // prize id, so winning the same card again sets the same key.
                PlayerPrefs.SetInt(saveData.ownedCard + saveData.mob + shopItem.mobPrize[i].prize.id.ToString(), 1);
                break;
            }
            else
            {
                randomValue -= shopItem.mobPrize[i].dropRate;
            }
        }
    }
    public void spawnBlockPrize()
    {
        // Same weighted draw as spawnMobPrize, over blockPrize.
        int totalProbabillity = 0;
        for (int i = 0; i < shopItem.blockPrize.Length; i++)
        {
            totalProbabillity += shopItem.blockPrize[i].dropRate;
        }
        int randomValue = Random.Range(0, totalProbabillity);
        for (int i = 0; i < shopItem.blockPrize.Length; i++)
        {
            if (randomValue < shopItem.blockPrize[i].dropRate)
            {
                    PrizeShowUI prizeUI = Instantiate(prizeShowObj, prizeList).GetComponent<PrizeShowUI>();
                    prizeUI.block = shopItem.blockPrize[i].prize;
                    prizeUI.startUp(EnumScript.CardType.Block);
                PlayerPrefs.SetInt(saveData.ownedCard + saveData.block + shopItem.blockPrize[i].prize.id.ToString(), 1);
                break;
            }
            else
            {
                randomValue -= shopItem.blockPrize[i].dropRate;
            }
        }
    }
    public void spawnCoPrize()
    {
        // Same weighted draw over coPrize, shown as a CustomObject card.
        int totalProbabillity = 0;
        for (int i = 0; i < shopItem.coPrize.Length; i++)
        {
            totalProbabillity += shopItem.coPrize[i].dropRate;
        }
        int randomValue = Random.Range(0, totalProbabillity);
        for (int i = 0; i < shopItem.coPrize.Length; i++)
        {
            if (randomValue < shopItem.coPrize[i].dropRate)
            {
                PrizeShowUI prizeUI = Instantiate(prizeShowObj, prizeList).GetComponent<PrizeShowUI>();
                prizeUI.co = shopItem.coPrize[i].prize;
                prizeUI.startUp(EnumScript.CardType.CustomObject);
                PlayerPrefs.SetInt(saveData.ownedCard + saveData.co + shopItem.coPrize[i].prize.id.ToString(), 1);
                break;
            }
            else
            {
                randomValue -= shopItem.coPrize[i].dropRate;
            }
        }
    }
    public void destroyPrizeReward()
    {
        // Destroy takes effect at the end of the frame, so removing children while iterating
        // prizeList does not skip any.
        foreach (Transform child in prizeList)
        {
            Destroy(child.gameObject);
        }
    }
}
