/*
 * Builds and manages the deck screen: a grid of every card from the three databases and, for each
 * type, a fixed row of equipped slots filled from saved ids. Start first zeroes the stored
 * equipped counts, then spawns the grid, then the empty slots, then fills the slots. The slots
 * must exist before filling, because filling reuses the child at the current count index instead
 * of creating a new one. The in-memory counts and the PlayerPrefs keys built from saveData
 * segments are kept in step by spawnEquippedCard and DeckCardOption.removeCard. goToLobby writes
 * the filled slots' ids back before leaving.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class DeckController : MonoBehaviour
{
    //singleton
    public static DeckController instance;
    /// <summary>
    /// Replaced in Start by PlayerPrefsController.instance; every key here joins its segment
    /// strings with a type segment and often an index.
    /// </summary>
    public PlayerPrefsController saveData; 

    //card databases
    public MobDatabase mobDatabase;
    public BlockDatabase blockDatabase;
    public CustomObjectDatabase coDatabase;

    public GameObject cardObj;
    public GameObject cardOptionObj; 
    /// <summary>
    /// The single open option popup, or null; DeckCardDrag.onClick and DeckCardOption.removeCard
    /// keep it current.
    /// </summary>
    public DeckCardOption cardOption; 
    /// <summary>
    /// Count of filled slots per type; filled slots sit at the front of their list, so this is also
    /// the child index of the next free slot.
    /// </summary>
    public int equippedMobCardCount = 0;
    public int equippedBlockCardCount = 0;
    public int equippedCoCardCount = 0;
    /// <summary>
    /// Mirrors of the stored totalEquippedCard values, which are the number of saved ids the next
    /// Start loads.
    /// </summary>
    public int totalEqMob;
    public int totalEqBlock; 
    public int totalEqCo;

    public int equippedMobSlotCount;
    public int equippedBlockSlotCount;
    public int equippedCoSlotCount;
    /// <summary>
    /// The number of slots spawned per type, and the cap on how many of them can be filled.
    /// </summary>
    public int maxEquippedMobCard; 
    public int maxEquippedBlockCard; 
    public int maxEquippedCoCard; 

    public List<int> equippedMobCardId = new List<int>();
    public List<int> equippedBlockCardId = new List<int>();
    public List<int> equippedCoCardId = new List<int>();

    public Transform ownedCardList; 
    public Transform equippedMobCardList;
    public Transform equippedBlockCardList;
    public Transform equippedCoCardList;

    public Transform cardOptionParent; 

    [Header("Panels")]
    public CardInfoPanel cardInfoPanel; 

    private void Awake()
    {
        // The last Awake wins; DeckCardDrag and DeckCardOption reach this controller through
        // instance.
        instance = this;
    }

    void Start()
    {
        saveData = PlayerPrefsController.instance;

        // spawnEquippedCard adds one to these stored counts for each filled slot, so they start at
        // 0; e.g. three saved mob ids leave the stored count and totalEquippedCard at 3 instead of
        // growing on each visit.
        PlayerPrefs.SetInt(saveData.equippedCardCount + saveData.mob, 0); 
        PlayerPrefs.SetInt(saveData.equippedCardCount + saveData.block, 0);
        PlayerPrefs.SetInt(saveData.equippedCardCount + saveData.co, 0);

        spawnOwnedCards(EnumScript.CardType.Mob);
        spawnOwnedCards(EnumScript.CardType.Block);
        spawnOwnedCards(EnumScript.CardType.CustomObject);

        spawnEquippedCardSlots(EnumScript.CardType.Mob);
        spawnEquippedCardSlots(EnumScript.CardType.Block);
        spawnEquippedCardSlots(EnumScript.CardType.CustomObject);

        spawnEquippedCards(EnumScript.CardType.Mob);
        spawnEquippedCards(EnumScript.CardType.Block);
        spawnEquippedCards(EnumScript.CardType.CustomObject);
    }

    void Update()
    {
        
    }

    //spawn all cards of a type to ownedCardList, fading the ones not owned
    public void spawnOwnedCards(EnumScript.CardType cardType)
    {
        // The block and co branches below repeat this with their own database and key segment.
        if(cardType == EnumScript.CardType.Mob)
        {
            for(int i = 0; i < mobDatabase.mobs.Count; i++)
            {
                // The owned flag is keyed by list index i. A value of 0, or a missing key (GetInt
                // then returns 0), gives a faded tile marked not owned that opens no popup; 1
                // gives a clickable owned tile; any other value spawns nothing.
                if(PlayerPrefs.GetInt(saveData.ownedCard + saveData.mob + i.ToString()) == 0)
                {
                    DeckCardDrag dcd = Instantiate(cardObj, ownedCardList).GetComponent<DeckCardDrag>();
                    dcd.mob = mobDatabase.mobs[i];
                    dcd.isOwned = false;
                    // isOwned is set before startUp, and for Owned tiles startUp leaves it as set.
                    dcd.startUp(false, cardType, EnumScript.DeckCardType.Owned);
                    dcd.setFadeImg();
                }
                else if (PlayerPrefs.GetInt(saveData.ownedCard + saveData.mob + i.ToString()) == 1)
                {
                    DeckCardDrag dcd = Instantiate(cardObj, ownedCardList).GetComponent<DeckCardDrag>();
                    dcd.mob = mobDatabase.mobs[i];
                    dcd.isOwned = true; 
                    dcd.startUp(false, cardType, EnumScript.DeckCardType.Owned);
                }
            }
        }
        else if(cardType == EnumScript.CardType.Block)
        {
            for (int i = 0; i < blockDatabase.blocks.Count; i++)
            {
                if (PlayerPrefs.GetInt(saveData.ownedCard + saveData.block + i.ToString()) == 0)
                {
                    DeckCardDrag dcd = Instantiate(cardObj, ownedCardList).GetComponent<DeckCardDrag>();
                    dcd.block = blockDatabase.blocks[i];
                    dcd.isOwned = false; 
                    dcd.startUp(false, cardType, EnumScript.DeckCardType.Owned);
                    dcd.setFadeImg();
                }
                else if (PlayerPrefs.GetInt(saveData.ownedCard + saveData.block + i.ToString()) == 1)
                {
                    DeckCardDrag dcd = Instantiate(cardObj, ownedCardList).GetComponent<DeckCardDrag>();
                    dcd.block = blockDatabase.blocks[i];
                    dcd.isOwned = true; 
                    dcd.startUp(false, cardType, EnumScript.DeckCardType.Owned);
                }
            }

        }
        else if(cardType == EnumScript.CardType.CustomObject)
        {
            for (int i = 0; i < coDatabase.customObjects.Count; i++)
            {
                if (PlayerPrefs.GetInt(saveData.ownedCard + saveData.co + i.ToString()) == 0)
                {
                    DeckCardDrag dcd = Instantiate(cardObj, ownedCardList).GetComponent<DeckCardDrag>();
                    dcd.co = coDatabase.customObjects[i];
                    dcd.isOwned = false; 
                    dcd.startUp(false, cardType, EnumScript.DeckCardType.Owned);
                    dcd.setFadeImg();
                }
                else if (PlayerPrefs.GetInt(saveData.ownedCard + saveData.co + i.ToString()) == 1)
                {
                    DeckCardDrag dcd = Instantiate(cardObj, ownedCardList).GetComponent<DeckCardDrag>();
                    dcd.co = coDatabase.customObjects[i];
                    dcd.isOwned = true;
                    dcd.startUp(false, cardType, EnumScript.DeckCardType.Owned);
                }
            }
        }
    }

    //spawn empety slots in the equipped card list as per the max equipped card count
    public void spawnEquippedCardSlots(EnumScript.CardType cardType)
    {
        // Stays 0 for an unmatched type, so no slots are spawned.
        int maxEC = 0;
        if (cardType == EnumScript.CardType.Mob)
        {
            maxEC = maxEquippedMobCard;
        }
        else if(cardType == EnumScript.CardType.Block)
        {
            maxEC = maxEquippedBlockCard;
        }
        else if(cardType == EnumScript.CardType.CustomObject)
        {
            maxEC = maxEquippedCoCard;
        }
        // Each call appends one empty slot, marked owned, under that type's list transform.
        for (int i = 0; i < maxEC; i++)
        {
            spawnEquippedCard(true, 0, cardType);
        }
        
    }

    public void spawnEquippedCards(EnumScript.CardType cardType)
    {
        // All ids are read before any slot is filled. Filling then rewrites totalEquippedCard to
        // the running count, so e.g. three saved ids where one card is no longer owned leave it at
        // 2.
        List<int> cardId = new List<int>();
        int totalCount = 0;
        if (cardType == EnumScript.CardType.Mob)
        {
            totalCount = PlayerPrefs.GetInt(saveData.totalEquippedCard + saveData.mob);
            Debug.Log(totalCount);
            for (int i = 0; i < totalCount; i++)
            {
                // Ids are read from slot keys 0 to totalCount - 1, as written by
                // DeckCardDrag.saveEquipped.
                cardId.Add(PlayerPrefs.GetInt(saveData.equippedCard + saveData.mob + i.ToString()));
            }

        }
        else if (cardType == EnumScript.CardType.Block)
        {
            totalCount = PlayerPrefs.GetInt(saveData.totalEquippedCard + saveData.block);
            for (int i = 0; i < totalCount; i++)
            {
                cardId.Add(PlayerPrefs.GetInt(saveData.equippedCard + saveData.block + i.ToString()));
            }
        }
        else if (cardType == EnumScript.CardType.CustomObject)
        {
            totalCount = PlayerPrefs.GetInt(saveData.totalEquippedCard + saveData.co);
            for (int i = 0; i < totalCount; i++)
            {
                cardId.Add(PlayerPrefs.GetInt(saveData.equippedCard + saveData.co + i.ToString()));
            }
        }

        foreach (int id in cardId)
        {
            spawnEquippedCard(false, id, cardType);
        }
    }

    //spawn an empety slot, or fill the next equipped slot with an owned card
    public void spawnEquippedCard(bool isEmpety, int cardId, EnumScript.CardType cardType)
    {
        // Empty mode ignores cardId and creates a new tile as the last child of that type's list.
        if (isEmpety)
        {
            if (cardType == EnumScript.CardType.Mob)
            {
                // isEquipped makes this slot's popup show the remove and info buttons.
                DeckCardDrag dcd = Instantiate(cardObj, equippedMobCardList).GetComponent<DeckCardDrag>();
                dcd.isEquipped = true;
                dcd.startUp(true, EnumScript.CardType.Mob, EnumScript.DeckCardType.Equipped);
            }
            else if (cardType == EnumScript.CardType.Block)
            {
                DeckCardDrag dcd = Instantiate(cardObj, equippedBlockCardList).GetComponent<DeckCardDrag>();
                dcd.isEquipped = true;
                dcd.startUp(true, EnumScript.CardType.Block, EnumScript.DeckCardType.Equipped);
            }
            else if(cardType == EnumScript.CardType.CustomObject)
            {
                DeckCardDrag dcd = Instantiate(cardObj, equippedCoCardList).GetComponent<DeckCardDrag>();
                dcd.isEquipped = true;
                dcd.startUp(true, EnumScript.CardType.CustomObject, EnumScript.DeckCardType.Equipped);
            }

        }
        else
        {
            if (cardType == EnumScript.CardType.Mob)
            {
                // Fills a slot only if the stored owned flag for the card's id is 1 and a slot is
                // free; otherwise nothing happens. cardId indexes the database list, so a value
                // outside it throws.
                if (PlayerPrefs.GetInt(saveData.ownedCard + saveData.mob + mobDatabase.mobs[cardId].id.ToString()) == 1 && equippedMobCardCount < maxEquippedMobCard)
                {
                    // Reuses the first free slot rather than spawning a new tile; e.g. with two
                    // filled slots, child 2 is filled and the count becomes 3.
                    DeckCardDrag dcd = equippedMobCardList.GetChild(equippedMobCardCount).GetComponent<DeckCardDrag>();
                    dcd.mob = mobDatabase.mobs[cardId];
                    dcd.isEquipped = true;
                    dcd.startUp(false, cardType, EnumScript.DeckCardType.Equipped);
                    equippedMobCardCount++;
                    // The stored count is incremented, then copied to totalEqMob and to
                    // totalEquippedCard, so both match the number of slots filled this session.
                    PlayerPrefs.SetInt(saveData.equippedCardCount + saveData.mob, PlayerPrefs.GetInt(saveData.equippedCardCount + saveData.mob) + 1); 
                    totalEqMob = PlayerPrefs.GetInt(saveData.equippedCardCount + saveData.mob);
                    PlayerPrefs.SetInt(saveData.totalEquippedCard + saveData.mob, totalEqMob);
                }
            }
            else if (cardType == EnumScript.CardType.Block)
            {
                if (PlayerPrefs.GetInt(saveData.ownedCard + saveData.block + blockDatabase.blocks[cardId].id.ToString()) == 1 && equippedBlockCardCount < maxEquippedBlockCard)
                {
                    DeckCardDrag dcd = equippedBlockCardList.GetChild(equippedBlockCardCount).GetComponent<DeckCardDrag>();
                    dcd.block = blockDatabase.blocks[cardId];
                    dcd.isEquipped = true;
                    dcd.startUp(false, cardType, EnumScript.DeckCardType.Equipped);
                    equippedBlockCardCount++;
                    PlayerPrefs.SetInt(saveData.equippedCardCount + saveData.block, PlayerPrefs.GetInt(saveData.equippedCardCount + saveData.block) + 1);
                    totalEqBlock = PlayerPrefs.GetInt(saveData.equippedCardCount + saveData.block);
                    PlayerPrefs.SetInt(saveData.totalEquippedCard + saveData.block, totalEqBlock);
                }
            }
            else if(cardType == EnumScript.CardType.CustomObject)
            {
                if (PlayerPrefs.GetInt(saveData.ownedCard + saveData.co + coDatabase.customObjects[cardId].id.ToString()) == 1 && equippedCoCardCount < maxEquippedCoCard)
                {
                    DeckCardDrag dcd = equippedCoCardList.GetChild(equippedCoCardCount).GetComponent<DeckCardDrag>();
                    dcd.co = coDatabase.customObjects[cardId];
                    dcd.isEquipped = true;
                    dcd.startUp(false, cardType, EnumScript.DeckCardType.Equipped);
                    equippedCoCardCount++;
                    PlayerPrefs.SetInt(saveData.equippedCardCount + saveData.co, PlayerPrefs.GetInt(saveData.equippedCardCount + saveData.co) + 1);
                    totalEqCo = PlayerPrefs.GetInt(saveData.equippedCardCount + saveData.co);
                    PlayerPrefs.SetInt(saveData.totalEquippedCard + saveData.co, totalEqCo);
                }
            }
        }
    }



    //save equipped cards in playerprefs
    public void saveEquippedCards()
    {
        // Only the first count children of each type are written, with slot index i as the key
        // suffix. Keys at higher indices are left as they were, but they are not read because
        // totalEquippedCard limits loading.
        for(int i = 0;  i < equippedMobCardCount; i++)
        {
            equippedMobCardList.GetChild(i).GetComponent<DeckCardDrag>().saveEquipped(i);
        }

        for (int i = 0; i < equippedBlockCardCount; i++)
        {
            equippedBlockCardList.GetChild(i).GetComponent<DeckCardDrag>().saveEquipped(i);
        }

        for(int i = 0; i < equippedCoCardCount; i++)
        {
            equippedCoCardList.GetChild(i).GetComponent<DeckCardDrag>().saveEquipped(i);
        }
        AudioController.instance.playSfxAudio(0);
    }

    //switch to lobby
    public void goToLobby()
    {
        // Saved before loading, because the lobby scene load replaces this scene and its tiles.
        saveEquippedCards();
        SceneManager.LoadScene(SceneController.instance.lobby);
    }
}
