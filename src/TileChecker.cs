/*
 * Checks whether a dragged card's footprint may be placed. A CardDrag fills marks through
 * spawnMark and sets isChecking on drop. The next Update tests each mark against floor tiles and
 * the map's placement bounds, then tells the card to spawn or return. Afterwards it clears the
 * marks, resets its flags and turns itself off until the next drag.
 */
using System.Collections.Generic;
using UnityEngine;

public class TileChecker : MonoBehaviour
{
    public bool isChecking=true;
    public CardDrag cardDrag;
    public bool canBaypassLine;
    public Transform contactObj;
    public GameObject markObj;
    /// <summary>
    /// One mark per footprint cell, parented to this object, so they move with it.
    /// </summary>
    public List<GameObject> marks = new List<GameObject>();
    /// <summary>
    /// Set by any failing mark and reset after every check, so results do not carry into the next
    /// drop.
    /// </summary>
    public bool blocked;

    void Start()
    {
        
    }

    void Update()
    {
        // One full check runs per set flag; the flag is cleared below so each drop is judged once.
        if (isChecking)
        {
            checkFloorTile();
            foreach( GameObject mark in marks){
                // && binds tighter than ||, so only the limit line depends on canBaypassLine.
                // Example: with bounds 0 to 10 and limit 5, a mark at x = 7 is blocked unless the
                // card can bypass the line.
                if (mark.transform.position.x < GameController.instance.mapSetting.minPlacePosX || mark.transform.position.x > GameController.instance.mapSetting.maxPlacePosX
                || mark.transform.position.y < GameController.instance.mapSetting.minPlacePosY || mark.transform.position.y > GameController.instance.mapSetting.maxPlacePosY
                || mark.transform.position.x > GameController.instance.mapSetting.limitPlacePosX && canBaypassLine == false
                )
                {
                    blocked = true;
                }
            }
            if (blocked)
            {
                cardDrag.spawnAllowed = false;
                // returnDraggedCard sets spawnAllowed back to true after this line.
                cardDrag.returnDraggedCard();
            }
            else
            {
                cardDrag.spawnAllowed = true;
                cardDrag.spawn();
            }
            destroyMark();
            blocked = false;
            isChecking = false;
            // Deactivating stops Update until the next drag turns the checker on again.
            gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// Places one mark per tilePos offset of the dragged card's data, relative to the checker. For
    /// example, the offset (1,0) with the checker at (3,2) gives a mark at (4,2).
    /// </summary>
    public void spawnMark()
    {
        if(cardDrag.cardType == EnumScript.CardType.Mob)
        {
            for (int i = 0; i < cardDrag.mob.tilePos.Length; i++)
            {

                GameObject mark = Instantiate(markObj, new Vector2(transform.position.x + cardDrag.mob.tilePos[i].x, transform.position.y + cardDrag.mob.tilePos[i].y), transform.rotation, transform);
                marks.Add(mark);
            }
        }
        else if (cardDrag.cardType == EnumScript.CardType.Block)
        {
            for (int i = 0; i < cardDrag.block.tilePos.Length; i++)
            {

                GameObject mark = Instantiate(markObj, new Vector2(transform.position.x + cardDrag.block.tilePos[i].x, transform.position.y + cardDrag.block.tilePos[i].y), transform.rotation, transform);
                marks.Add(mark);
            }
        }
        else if (cardDrag.cardType == EnumScript.CardType.CustomObject)
        {
            for (int i = 0; i < cardDrag.customObject.tilePos.Length; i++)
            {

                GameObject mark = Instantiate(markObj, new Vector2(transform.position.x + cardDrag.customObject.tilePos[i].x, transform.position.y + cardDrag.customObject.tilePos[i].y), transform.rotation, transform);
                marks.Add(mark);
            }
        }
    }
    public void destroyMark()
    {
        if (marks != null)
        {
            foreach (GameObject mark in marks)
            {
                Destroy(mark);
            }
            // Clearing the list drops the references to the destroyed marks so the next drag
            // starts empty.
            marks.Clear();
        }   
    }
    public void checkFloorTile()
    {
        for (int i = 0; i < marks.Count; i++)
        {
            // A true result from checkFloor blocks the whole placement, even if only one mark is
            // on such a tile.
            if (GameController.instance.mapSetting.checkFloor(marks[i].transform.position))
            {
                blocked = true;
                Debug.Log("blocked by floor");
            }
        }
    }
}
