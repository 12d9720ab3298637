/*
 * Shared enums, referenced through this class as EnumScript.CardType and so on.
 */
using UnityEngine;

public class EnumScript : MonoBehaviour
{
    public enum CardType
    {
        Mob,
        Block,
        CustomObject
    }

    public enum CurrencyType
    {
        Coin,
        Ruby
    }

    public enum DeckCardType
    {
        Owned,
        Equipped
    }
}
