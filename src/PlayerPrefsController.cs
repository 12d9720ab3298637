/*
 * Holds inspector-editable key strings and card-type tags, grouped under the Keys and Card Types
 * headers, and exposes them through a static instance.
 */
using UnityEngine;

public class PlayerPrefsController : MonoBehaviour
{
    public static PlayerPrefsController instance;

    [Header("Keys")]
    public string stageToLoad = "stageToLoad";
    public string levelToLoad = "levelToLoad";
    public string coin = "coin";
    public string ruby = "ruby";
    public string ownedCard = "ownedCard";
    public string equippedCard = "equippedCard";
    public string equippedCardCount = "equippedCardCount";
    public string totalEquippedCard = "totalEquippedCard";

    [Header("Card Types")]
    public string mob = "mob";
    public string block = "block";
    public string co = "co";

    private void Awake()
    {
        // Only the first holder to run Awake claims instance. A destroyed holder compares equal to
        // null, so a later holder's Awake can take over the slot.
        if (instance == null)
        {
            instance = this;
        }
    }
}
