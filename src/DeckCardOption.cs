/*
 * Shows a popup over a clicked card tile, bound to it through deckCardDrag, which
 * DeckCardDrag.onClick sets right after creating the popup. startUp shows the select and info
 * buttons for a card in the owned grid, and the remove and info buttons for an equipped one. Each
 * button handler reads the bound tile's type and data and hands the work to DeckController or to
 * its card info panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class DeckCardOption : MonoBehaviour
{
    public DeckCardDrag deckCardDrag; 

    //button
    public GameObject selectButton; 
    public GameObject infoButton; 
    public GameObject removeButton;
    
    private void Start()
    {
       
    }

    private void Update()
    {
        
    }

    public void startUp(bool isEquipped, GameObject newSelectedCard)
    { 
        if(isEquipped == true)
        {
            removeButton.SetActive(true);
            infoButton.SetActive(true);
        }
        else
        {
            selectButton.SetActive(true);
            infoButton.SetActive(true);
        }
    }

    public void addCard()
    {
        AudioController.instance.playSfxAudio(2);
        DeckController dc = DeckController.instance;
        // Stays 0 if cardType matches none of the three types.
        int id = 0; 
        if (deckCardDrag.cardType == EnumScript.CardType.Mob)
        {
            id = deckCardDrag.mob.id;
        }
        else if (deckCardDrag.cardType == EnumScript.CardType.Block)
        {
            id = deckCardDrag.block.id; 
        }
        else if(deckCardDrag.cardType == EnumScript.CardType.CustomObject)
        {
            id = deckCardDrag.co.id;
        }

        // Asks DeckController to fill the next free slot of that type; it does nothing if the card
        // is not marked owned or the slots are full, and this popup stays open either way.
        dc.spawnEquippedCard(false, id, deckCardDrag.cardType);
    }

    public void removeCard()
    {
        AudioController.instance.playSfxAudio(2);
        DeckController dc = DeckController.instance;
        PlayerPrefsController pp = dc.saveData;
        // An empty slot is appended to that type's list before the card is removed, so once the
        // destroyed tile leaves the hierarchy the list keeps its length and the filled tiles stay
        // packed at the front.
        dc.spawnEquippedCard(true, 0, deckCardDrag.cardType);        
        if (deckCardDrag.cardType == EnumScript.CardType.Mob)
        {
            dc.equippedMobCardCount--;
            // The in-memory count and the stored equippedCardCount both drop by one;
            // totalEquippedCard is rewritten from totalEqMob, which the next Start reads as how
            // many saved ids to load.
            PlayerPrefs.SetInt(pp.equippedCardCount + pp.mob, PlayerPrefs.GetInt(pp.equippedCardCount + pp.mob) - 1);
            dc.totalEqMob--;
            PlayerPrefs.SetInt(pp.totalEquippedCard + pp.mob, dc.totalEqMob);
            
        }
        else if(deckCardDrag.cardType == EnumScript.CardType.Block)
        {
            dc.equippedBlockCardCount--;
            PlayerPrefs.SetInt(pp.equippedCardCount + pp.block, PlayerPrefs.GetInt(pp.equippedCardCount + pp.block) - 1);
            dc.totalEqBlock--;
            PlayerPrefs.SetInt(pp.totalEquippedCard + pp.block, dc.totalEqBlock);
        }
        else if(deckCardDrag.cardType == EnumScript.CardType.CustomObject)
        {
            dc.equippedCoCardCount--;
            PlayerPrefs.SetInt(pp.equippedCardCount + pp.co, PlayerPrefs.GetInt(pp.equippedCardCount + pp.co) - 1);
            dc.totalEqCo--;
            PlayerPrefs.SetInt(pp.totalEquippedCard + pp.co, dc.totalEqCo);
        }
        Destroy(deckCardDrag.gameObject);
        // Cleared before this popup destroys itself, so the next onClick does not try to destroy
        // it again.
        dc.cardOption = null; 
        Destroy(this.gameObject);
    }

    public void checkCardInfo()
    {
        AudioController.instance.playSfxAudio(2);
        if (deckCardDrag.cardType == EnumScript.CardType.Mob)
        {
            DeckController.instance.cardInfoPanel.mob = deckCardDrag.mob; 
        }
        if (deckCardDrag.cardType == EnumScript.CardType.Block)
        {
            DeckController.instance.cardInfoPanel.block = deckCardDrag.block;
        }
        if (deckCardDrag.cardType == EnumScript.CardType.CustomObject)
        {
            DeckController.instance.cardInfoPanel.co = deckCardDrag.co;
        }

        DeckController.instance.cardInfoPanel.showPanel(deckCardDrag.cardType); 
    }
    
}
