/*
 * Fills and shows a card detail panel from the data of the given card type. Callers must assign
 * mob, block or co before calling showPanel.
 */
using UnityEngine;
using UnityEngine.UI;

public class CardInfoPanel : MonoBehaviour
{
    public GameObject mainPanel;

    public Image frameImg;
    public Sprite[] frameSprites;

    public Image artworkImg;
    public Text cardNameText;
    public Text descText;

    public Mob mob;
    public Block block;
    public CustomObject co;

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void showPanel(EnumScript.CardType cardType)
    {
        // frameSprites index 0, 1 and 2 map to Mob, Block and CustomObject frames, so the array
        // needs at least three entries.
        if(cardType == EnumScript.CardType.Mob)
        {
            frameImg.sprite = frameSprites[0];
            artworkImg.sprite = mob.artwork;
            cardNameText.text = mob.cardName;
            descText.text = mob.description;
        }
        else if(cardType == EnumScript.CardType.Block)
        {
            frameImg.sprite = frameSprites[1];
            artworkImg.sprite = block.artwork;
            cardNameText.text = block.cardName;
            descText.text = block.description;
        }
        else if(cardType == EnumScript.CardType.CustomObject)
        {
            frameImg.sprite = frameSprites[2];
            artworkImg.sprite = co.artwork;
            cardNameText.text = co.cardName;
            descText.text = co.description;
        }

        // For any other card type the panel still opens, with whatever content it showed last.
        mainPanel.SetActive(true);
    }

    public void hidePanel()
    {
        mainPanel.SetActive(false);
    }
}
