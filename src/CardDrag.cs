/*
 * A UI card that the player drags from a slot onto the tilemap to place a mob, block or custom
 * object. On begin drag it borrows the shared tile checker from GameController and has it lay out
 * footprint marks. While dragging, the card follows the mouse and the checker snaps to the grid
 * cell under it. On drop, tileCheck arms the checker, whose next Update calls spawn or
 * returnDraggedCard. spawn charges the cost, creates the object and destroys the card, or snaps
 * the card back to its slot.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class CardDrag : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler, IPointerDownHandler, IPointerUpHandler
{
    /// <summary>
    /// Chooses which of mob, block or customObject startupCard and spawn read, so the matching
    /// field must be set.
    /// </summary>
    public EnumScript.CardType cardType;
    public Mob mob;
    public Block block;
    public CustomObject customObject;
    public Image artwork;
    public Sprite[] slotColor;
    public CardSlot slotParent;
    public bool isFaded;
    public GameObject tileChecker;
    /// <summary>
    /// Assigned only in startupCard, so the pointer handlers check hasStartUp before touching it.
    /// </summary>
    public CardDragManager cdm;

    bool hasStartUp;
    public bool spawnAllowed=true;

    void Start()
    {
    }
    public void OnPointerDown(PointerEventData eventData)
    {
        if (hasStartUp)
        {
            // Blocks card dragging in the manager while the pointer is held; OnPointerUp lifts the
            // block again.
            cdm.cardDragAllowed = false;
        }
    }
    public void OnPointerUp(PointerEventData eventData)
    {
        if (hasStartUp)
        {
            cdm.cardDragAllowed = true;
        }
    }
    public void OnBeginDrag(PointerEventData eventData)
    {
        beginDrag();
    }
    public void OnDrag(PointerEventData eventData)
    {
        onDrag();
    }
    public void OnEndDrag(PointerEventData eventData)
    {
        endDrag();
    }
    public void beginDrag()
    {
        // The checker is shared by every card, so each drag points it back at this card before
        // showing marks.
        tileChecker = GameController.instance.tileChecker;
        spawnAllowed = true;
        tileChecker.GetComponent<TileChecker>().cardDrag = this;
        tileChecker.SetActive(true);
        // Marks are made at the checker's current position and parented to it, so they follow it
        // during onDrag.
        tileChecker.GetComponent<TileChecker>().spawnMark();

    }
    public void onDrag()
    {
        // The card's screen position is kept, because spawn later turns it into the drop cell.
        transform.position = Input.mousePosition;
        // Converts the mouse from screen to world space, then to the tilemap cell under it.
        Vector3Int gridPos = GameController.instance.mapSetting.worldTilemap.WorldToCell(Camera.main.ScreenToWorldPoint(transform.position));
        // Puts the checker and its child marks at the integer cell coordinates, so the footprint
        // previews whole cells.
        tileChecker.transform.position = gridPos;
    }
    public void endDrag()
    {
        // When the game is inactive, nothing is placed: the card returns to its slot and the
        // checker's marks and link are cleared.
        if (GameController.instance.isActive)
        {
            tileCheck();
        }
        else
        {
           transform.position = slotParent.transform.position;
           tileChecker.GetComponent<TileChecker>().destroyMark();
           tileChecker.GetComponent<TileChecker>().cardDrag = null;
           tileChecker.SetActive(false);
        }
       
    }
    /// <summary>
    /// Copies the line-bypass flag from the first set field, checking mob, then block, then
    /// customObject. If none is set, the checker keeps its previous flag. Setting isChecking hands
    /// control to TileChecker.Update, which runs the check and calls back into this card.
    /// </summary>
    public void tileCheck()
    {
        if(mob != null)
        {
            if (mob.canBaypassLine)
            {
                tileChecker.GetComponent<TileChecker>().canBaypassLine = true;
            }
            else
            {
                tileChecker.GetComponent<TileChecker>().canBaypassLine = false;
            }
        }
        else if(block != null)
        {
            if (block.canBaypassLine)
            {
                tileChecker.GetComponent<TileChecker>().canBaypassLine = true;
            }
            else
            {
                tileChecker.GetComponent<TileChecker>().canBaypassLine = false;
            }
        }
        else if (customObject != null)
        {
            if (customObject.canBaypassLine)
            {
                tileChecker.GetComponent<TileChecker>().canBaypassLine = true;
            }
            else
            {
                tileChecker.GetComponent<TileChecker>().canBaypassLine = false;
            }
        }
        tileChecker.GetComponent<TileChecker>().isChecking = true;
    }
    /// <summary>
    /// Sets the artwork and slot background for the given type; slotColor index 0 must be the mob
    /// colour, 1 the block colour and 2 the custom object colour. Only after this call do the
    /// pointer handlers and selectSlot act, because cdm is assigned here.
    /// </summary>
    public void startupCard(EnumScript.CardType newCardType)
    {
        cardType = newCardType;
        Image slotImg = gameObject.GetComponent<Image>();
        if(cardType == EnumScript.CardType.Mob)
        {
            artwork.sprite = mob.artwork;
            slotImg.sprite = slotColor[0];
        }
        else if(cardType == EnumScript.CardType.Block)
        {
            artwork.sprite = block.artwork;
            slotImg.sprite = slotColor[1];
        }
        else if (cardType == EnumScript.CardType.CustomObject)
        {
            artwork.sprite = customObject.artwork;
            slotImg.sprite = slotColor[2];
        }
        cdm = GameController.instance.cardDragManager;
        hasStartUp = true;
    }
    public void spawn()
    {
        // The selection mark may be a child of this card (see selectSlot); moving it onto the slot
        // keeps it alive when the card is destroyed below.
        if(GameController.instance.spawnedSlotSelectMark != null)
        {
            GameController.instance.spawnedSlotSelectMark.transform.SetParent(slotParent.transform);
            GameController.instance.spawnedSlotSelectMark.transform.position = slotParent.transform.position;
        }
        if (spawnAllowed)
        {
            // Uses the card's last dragged position, so the object lands in the cell the checker
            // was previewing.
            Vector3Int gridPos = GameController.instance.mapSetting.worldTilemap.WorldToCell(Camera.main.ScreenToWorldPoint(transform.position));
            if (cardType == EnumScript.CardType.Mob)
            {
                // Cost equal to the juice is enough: cost 5 with 5 juice spawns and leaves 0,
                // while cost 6 returns the card.
                if(mob.cost <= GameController.instance.currentJuice)
                {
                    GameObject obj = Instantiate(mob.spawnObj, gridPos, Quaternion.identity);
                    MobScript objMS = obj.GetComponent<MobScript>();
                    objMS.mob = mob;
                    // Enemy mode flips the flag before startup, so the mob is set up as an enemy
                    // from the start.
                    if (GameController.instance.enemyMode)
                    {
                        objMS.isEnemy = true;
                    }
                    objMS.startup();
                    GameController.instance.currentJuice -= mob.cost;
                    slotParent.isSpawning = true;
                    Destroy(gameObject);
                }
                else
                {
                    transform.position = slotParent.transform.position;
                }
            }
            else if (cardType == EnumScript.CardType.Block)
            {
                if (block.cost <= GameController.instance.currentJuice)
                {
                    GameObject obj = Instantiate(block.spawnObj, gridPos, Quaternion.identity);
                    BlockScript objBS = obj.GetComponent<BlockScript>();
                    objBS.startup(block);
                    objBS.spawnTileFloor();
                    // Only the block branch lowers the slot's item count and lays floor tiles
                    // under the new object.
                    slotParent.reduceItemCount(1);
                    GameController.instance.currentJuice -= block.cost;
                    slotParent.isSpawning = true;
                    Destroy(gameObject);
                }
                else
                {
                    transform.position = slotParent.transform.position;
                }
            }           
            else if(cardType == EnumScript.CardType.CustomObject)
            {
                if (customObject.cost <= GameController.instance.currentJuice)
                {
                    // A custom object can wrap a mob or a block and spawn it like those branches;
                    // otherwise its own prefab is used.
                    if (customObject.mob != null)
                    {
                        GameObject obj = Instantiate(customObject.mob.spawnObj, gridPos, Quaternion.identity);
                        MobScript objMS = obj.GetComponent<MobScript>();
                        objMS.mob = customObject.mob;
                        if (GameController.instance.enemyMode)
                        {
                            objMS.isEnemy = true;
                        }
                        objMS.startup();
                    }
                    else if (customObject.block !=null)
                    {
                        GameObject obj = Instantiate(customObject.block.spawnObj, gridPos, Quaternion.identity);
                        BlockScript objBS = obj.GetComponent<BlockScript>();
                        objBS.startup(customObject.block);
                    }
                    else
                    {
                        GameObject obj = Instantiate(customObject.spawnObj, gridPos, Quaternion.identity);
                        CustomObjectScript objCOS = obj.GetComponent<CustomObjectScript>();
                        objCOS.customObject = customObject;
                    }
                    GameController.instance.currentJuice -= customObject.cost;
                    slotParent.isSpawning = true;
                    Destroy(gameObject);
                }
                else
                {
                    transform.position = slotParent.transform.position;
                }
            }
        }
        else
        {
            transform.position = slotParent.transform.position;
            // Re-arms spawning so the next drag starts from the allowed state.
            spawnAllowed = true;
        }
        
    }
    public void returnDraggedCard()
    {
        transform.position = slotParent.transform.position;
        spawnAllowed = true;
    }
    /// <summary>
    /// Each call toggles between a grey tint (171,171,171) and full white.
    /// </summary>
    public void setFadeImage()
    {
        if (isFaded == false)
        {
            artwork.color = new Color32(171, 171, 171, 255);
            isFaded = true;
        }
        else
        {
            artwork.color = new Color32(255, 255, 255, 255);
            isFaded = false;
        }
    }
    /// <summary>
    /// Marks this card's slot as selected in the manager and replaces any existing selection mark
    /// with a new one parented to this card.
    /// </summary>
    public void selectSlot()
    {
        if (hasStartUp)
        {
            cdm.selectedSlot = slotParent;
            if (GameController.instance.spawnedSlotSelectMark != null)
            {
                Destroy(GameController.instance.spawnedSlotSelectMark);
            }
            GameController.instance.spawnedSlotSelectMark = Instantiate(GameController.instance.slotSelectMark,transform);
        }
    }
}
