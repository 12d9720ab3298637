/*
 * Shows one prize card. startUp picks the frame sprite by card type (index 0 for mob, 1 for block,
 * 2 for custom object) and takes the artwork from the matching asset field. Only that field is
 * read, and any other type leaves both images unchanged.
 */
using UnityEngine;
using UnityEngine.UI;

public class PrizeShowUI : MonoBehaviour
{
    public Mob mob;
    public Block block;
    public CustomObject co;

    public Image frame;
    public Sprite[] frameSprites;
    public Image artwork;

    public void startUp(EnumScript.CardType cardType)
    {
        if (cardType == EnumScript.CardType.Mob)
        {
            frame.sprite = frameSprites[0];
            artwork.sprite = mob.artwork;
        }
        else if (cardType == EnumScript.CardType.Block)
        {
            frame.sprite = frameSprites[1];
            artwork.sprite = block.artwork;
        }
        else if (cardType == EnumScript.CardType.CustomObject)
        {
            frame.sprite = frameSprites[2];
            artwork.sprite = co.artwork;
        }
    }
}
