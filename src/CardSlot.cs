/*
 * A hand slot that regularly produces a draggable card. startUp binds the slot to the picked card
 * of its type at slotIndex. After that, Update counts down the cooldown while showing the card art
 * as a placeholder with a draining fill. When the countdown ends it instantiates
 * GameController.cardObj as a child and clears isSpawning. No further card appears until
 * isSpawning is set true again. Block slots also track an itemCount of uses that reduceItemCount
 * spends. When a block runs out, the slot takes the next block from the shared
 * GameController.blockOrder sequence, or stops spawning once none remain.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class CardSlot : MonoBehaviour
{
    public bool spawnAllowed = true;
    public bool isSpawning = true;

    public int slotIndex;
    public Mob mob;
    public Block block;
    public CustomObject customObject;
    public CardDrag spawnedCard;
    public EnumScript.CardType cardType;

    public Image placeholderImg;
    Image placeholderFill;
    public float cooldown;
    public float fillCooldown;
    public bool selected;
    public Text costText;

    [Header("Block Option")]
    [Space(2)]
    public int itemCount;
    public Text itemCountText;

    public bool hasStartUp;
    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        // Nothing runs until startUp has bound a card. spawnAllowed turns false for good once the
        // block supply is used up.
        if(hasStartUp && spawnAllowed && isSpawning)
        {
            // The placeholder is hidden after each spawn, so this shows it again at full fill at
            // the start of every new cycle.
            if (!placeholderImg.gameObject.activeSelf)
            {
                placeholderFill.fillAmount = 1;
                placeholderImg.gameObject.SetActive(true);
            }

            if (cooldown > 0)
            {
                cooldown -= Time.deltaTime;
            }

            if(placeholderFill.fillAmount > 0)
            {
                // The fill drains by 1/fillCooldown per second, so it empties in fillCooldown
                // seconds. Example: fillCooldown 4 gives 0.25 per second.
                placeholderFill.fillAmount -= (1 / fillCooldown) * Time.deltaTime;
            }
        
            if(cooldown <= 0)
            {
                spawnedCard = Instantiate(GameController.instance.cardObj, transform).GetComponent<CardDrag>();
                // Sibling index 1 puts the card after the slot's first child, so in UI order it
                // draws above that child and below later ones.
                spawnedCard.transform.SetSiblingIndex(1);

                if (cardType == EnumScript.CardType.Mob)
                {
                    spawnedCard.mob = mob;
                    spawnedCard.startupCard(cardType);
                    // Resetting here makes the next cycle wait the full cooldown from the card
                    // data.
                    cooldown = mob.cooldown;
                }
                else if (cardType == EnumScript.CardType.Block)
                {
                    spawnedCard.block = block;
                    spawnedCard.startupCard(cardType);
                    cooldown = block.cooldown;
                }
                else if (cardType == EnumScript.CardType.CustomObject)
                {
                    spawnedCard.customObject = customObject;
                    spawnedCard.startupCard(cardType);
                    cooldown = customObject.cooldown;
                }

                // This gives the new card a reference back to the slot that made it.
                spawnedCard.slotParent = this;

                placeholderFill.fillAmount = 1;
                placeholderImg.gameObject.SetActive(false);

                isSpawning = false;
            }
        }
    }

    public void startUp(int newSlotIndex, EnumScript.CardType newCardType)
    {
        slotIndex = newSlotIndex;
        cardType = newCardType;

        int tempPickedCardCount = 0;

        if(cardType == EnumScript.CardType.Mob)
        {
            tempPickedCardCount = GameController.instance.pickedCardMobs.Count;
        }
        else if(cardType == EnumScript.CardType.Block)
        {
            tempPickedCardCount = GameController.instance.pickedCardBlocks.Count;
        }
        else if (cardType == EnumScript.CardType.CustomObject)
        {
            tempPickedCardCount = GameController.instance.pickedCardCustomObjects.Count;
        }

        // A slot is bound only if the picked list for its type has an entry at slotIndex. Example:
        // with 3 picked mobs, slots 0 to 2 bind and slot 3 never sets hasStartUp, so it never
        // spawns.
        if (tempPickedCardCount > slotIndex)
        {
            if (cardType == EnumScript.CardType.Mob)
            {
                mob = GameController.instance.mobDatabase.mobs[GameController.instance.pickedCardMobs[slotIndex]];
                cooldown = mob.cooldown;
                placeholderImg.sprite = mob.artwork;
                fillCooldown = mob.cooldown;
                // The cost badge is shown only for a nonzero cost, but the text is set either way.
                if (mob.cost != 0)
                {
                    costText.transform.parent.gameObject.SetActive(true);
                }
                costText.text = mob.cost.ToString();
            }
            else if (cardType == EnumScript.CardType.Block)
            {
                block = GameController.instance.blockDatabase.blocks[GameController.instance.pickedCardBlocks[slotIndex]];
                cooldown = block.cooldown;
                itemCount = block.amount;
                placeholderImg.sprite = block.artwork;
                fillCooldown = block.cooldown;
                if (itemCount != 0)
                {
                    itemCountText.transform.parent.gameObject.SetActive(true);
                }
                itemCountText.text = block.amount.ToString();
                // blockOrder counts the picked blocks already handed out. With 2 block slots and 4
                // picked blocks it ends at 2, so later refills take blocks 2 and then 3.
                GameController.instance.blockOrder++;
            }
            else if (cardType == EnumScript.CardType.CustomObject)
            {
                customObject = GameController.instance.customObjectDatabase.customObjects[GameController.instance.pickedCardCustomObjects[slotIndex]];
                cooldown = customObject.cooldown;
                placeholderImg.sprite = customObject.artwork;
                fillCooldown = customObject.cooldown;
                if (customObject.cost != 0)
                {
                    costText.transform.parent.gameObject.SetActive(true);
                }
                costText.text = customObject.cost.ToString();
            }

            placeholderImg.gameObject.SetActive(false);
            if(placeholderImg.transform.GetChild(0) != null)
            {
                // The placeholder's first child is the fill image that Update drains.
                placeholderFill = placeholderImg.transform.GetChild(0).GetComponent<Image>();
            }
            hasStartUp = true;
        }
    }

    public void reduceItemCount(int amount)
    {
        // Only a strictly larger count is reduced. Example: itemCount 3 and amount 3 fall to the
        // else branch and switch blocks. Any leftover count is dropped, not carried over.
        if(itemCount > amount)
        {
            itemCount -= amount;
            itemCountText.text = itemCount.ToString();
        }
        else
        {
            if(GameController.instance.blockOrder < GameController.instance.pickedCardBlocks.Count)
            {
                // The next picked block replaces the current one with its own full amount.
                block = GameController.instance.blockDatabase.blocks[GameController.instance.pickedCardBlocks[GameController.instance.blockOrder]];
                itemCount = block.amount;
                GameController.instance.blockOrder++;
                placeholderImg.sprite = block.artwork;
                itemCountText.text = itemCount.ToString();
            }
            else
            {
                spawnAllowed = false;
                itemCountText.gameObject.SetActive(false);
            }
        }
    }
}
