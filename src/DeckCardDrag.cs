/*
 * Drives one card tile in the deck screen, either in the owned grid or in an equipped slot.
 * DeckController creates each tile and calls startUp to fill its artwork, badge and frame from the
 * assigned mob, block or co data. Clicking an owned tile makes DeckController's single option
 * popup point at that tile. saveEquipped stores the tile's card id in PlayerPrefs under its slot
 * index.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class DeckCardDrag : MonoBehaviour
{
    public EnumScript.CardType cardType;
    public EnumScript.DeckCardType deckCardType;
    /// <summary>
    /// True for a slot with no card; startUp then skips the data fields and only sets the frame.
    /// </summary>
    public bool isEmpety = true;
    public bool isEquipped = false;
    public bool isOwned = false;

    public Mob mob; 
    public Block block; 
    public CustomObject co; 

    public int cost;
    public int amount; 

    public Image frame;
    public Sprite[] frameSprites; 
    public Image artwork;
    public Text costText;
    public Text amountText;

    public GameObject fadeImg; 


    void Start()
    {
        frame = gameObject.GetComponent<Image>();
    }

    void Update()
    {
        
    }

    public void startUp(bool isEmpety, EnumScript.CardType cardType, EnumScript.DeckCardType newDeckCardType)
    {
        this.isEmpety = isEmpety;
        this.cardType = cardType;
        // Mob and co tiles show a cost badge and block tiles an amount badge, each only when the
        // value is nonzero; nothing here hides a badge again.
        if (this.isEmpety == false)
        {
            if(cardType == EnumScript.CardType.Mob)
            {
                artwork.sprite = mob.artwork;
                cost = mob.cost;
                if (cost != 0)
                {
                    costText.transform.parent.gameObject.SetActive(true);
                    costText.text = cost.ToString();
                }
            }
            else if (cardType == EnumScript.CardType.Block)
            {
                artwork.sprite = block.artwork;
                amount = block.amount;
                if (amount != 0)
                {
                    amountText.transform.parent.gameObject.SetActive(true);
                    amountText.text = amount.ToString();
                }

            }
            else if(cardType == EnumScript.CardType.CustomObject)
            {
                artwork.sprite = co.artwork;
                cost = co.cost;
                if (cost != 0)
                {
                    costText.transform.parent.gameObject.SetActive(true);
                    costText.text = cost.ToString();
                }
            }
            


            
        }

        // This runs for empty slots too, so an empty slot still gets its type's frame;
        // frameSprites needs at least three entries, in mob, block, co order.
        switch (cardType)
        {
            case EnumScript.CardType.Mob:
                frame.sprite = frameSprites[0]; 
                break;
            case EnumScript.CardType.Block:
                frame.sprite = frameSprites[1];
                break;
            case EnumScript.CardType.CustomObject:
                frame.sprite = frameSprites[2];
                break;
        }
        deckCardType = newDeckCardType;
        // Equipped slots, empty or filled, are marked owned so that onClick opens a popup for
        // them.
        if(deckCardType == EnumScript.DeckCardType.Equipped)
        {
            isOwned = true;
        }
    }

    public void onClick()
    {
        AudioController.instance.playSfxAudio(1);
        if (isOwned)
        {
            DeckController dc;
            dc = DeckController.instance;
            // Only one popup exists at a time: the previous one is destroyed before a new one is
            // made.
            if (dc.cardOption != null)
            {
                Destroy(dc.cardOption.gameObject);
                dc.cardOption = null;
            }

            dc.cardOption = Instantiate(dc.cardOptionObj, dc.cardOptionParent).GetComponent<DeckCardOption>();
            dc.cardOption.deckCardDrag = this; 
            dc.cardOption.transform.position = this.transform.position;

            // For an empty slot startUp is not called, so no button on the popup is switched on
            // here.
            if (isEmpety == false)
            {
                dc.cardOption.startUp(isEquipped, this.gameObject);
            }
        }


      
    }

    public void setFadeImg()
    {
        // Called after startUp for unowned cards, so it overrides any badge that startUp turned
        // on.
        fadeImg.SetActive(true);
        costText.transform.parent.gameObject.SetActive(false);
        amountText.transform.parent.gameObject.SetActive(false);
    }




    public void saveEquipped(int slotIndex)
    {
        DeckController dc; 
        dc = DeckController.instance;
        if (cardType == EnumScript.CardType.Mob)
        {
            // The key is equippedCard + type segment + slot, e.g. slot 2 of the mob list stores
            // mob.id under equippedCard+mob+"2"; spawnEquippedCards later uses this value as an
            // index into the database list.
            PlayerPrefs.SetInt(dc.saveData.equippedCard + dc.saveData.mob + slotIndex.ToString(), mob.id);
        }
        else if (cardType == EnumScript.CardType.Block)
        {
            PlayerPrefs.SetInt(dc.saveData.equippedCard + dc.saveData.block + slotIndex.ToString(), block.id);
        }
        else if (cardType == EnumScript.CardType.CustomObject)
        {
            PlayerPrefs.SetInt(dc.saveData.equippedCard + dc.saveData.co + slotIndex.ToString(), co.id);
        }
    }

}
