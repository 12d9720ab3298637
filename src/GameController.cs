/*
 * Runs the player's side of a battle. Start reads the saved deck from PlayerPrefs, starts every
 * card slot with its index and type, and sizes the juice and health sliders; Update then refills
 * juice each frame while the game runs. Damage and bananas arrive through reduceHealth and
 * addBanana, which end the game through setFinishGame when health reaches zero or bananas reach
 * maxBanana. isFinish lets the end happen only once. It pays the result's currency from the AI
 * system's bonuses, shows the result, and returns to the lobby after finishDelay seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameController : MonoBehaviour
{
    public static GameController instance;

    [Header("Card Databases")]
    public MobDatabase mobDatabase;
    public BlockDatabase blockDatabase;
    public CustomObjectDatabase customObjectDatabase;

    [Header("Deck")]
    public List<int> pickedCardMobs = new List<int>();
    public List<int> pickedCardBlocks = new List<int>();
    public List<int> pickedCardCustomObjects = new List<int>();
    public CardSlot[] mobCardSlots;
    public CardSlot[] blockCardSlots;
    public CardSlot[] coCardSlots;
    public int blockOrder;

    [Header("Card Placing")]
    public GameObject cardObj;
    public GameObject slotSelectMark;
    public GameObject spawnedSlotSelectMark;
    public CardDragManager cardDragManager;
    public GameObject tileChecker;
    public MapSetting mapSetting;
    public bool enemyMode;

    [Header("Juice Setting")]
    public int maxJuice;
    public float juiceSpeed = 0.5f;
    public float currentJuice;
    public Slider juiceSlider;

    [Header("Health Setting")]
    public int maxHealth;
    public int currentHealth;
    public Slider healthSlider;

    [Header("Banana Setting")]
    public BananaImage bananaImage;
    public int maxBanana;
    public int bananaCount;

    [Header("Game")]
    public AIPlaySystem aiPlaySystem;
    public bool isActive = true;
    public bool isFinish;
    public GameObject resultPanel;
    public Text resultText;
    public float finishDelay = 3;
    PlayerPrefsController saveData;

    private void Awake()
    {
        // Every new instance overwrites this, so the latest controller wins.
        instance = this;
    }

    void Start()
    {
        // PlayerPrefsController.instance must exist by now, or the reads below throw on a null
        // saveData.
        saveData = PlayerPrefsController.instance;

        loadPickedCards(pickedCardMobs, saveData.mob);
        loadPickedCards(pickedCardBlocks, saveData.block);
        loadPickedCards(pickedCardCustomObjects, saveData.co);

        for (int i = 0; i < mobCardSlots.Length; i++)
        {
            mobCardSlots[i].startUp(i, EnumScript.CardType.Mob);
        }
        for (int i = 0; i < blockCardSlots.Length; i++)
        {
            blockCardSlots[i].startUp(i, EnumScript.CardType.Block);
        }
        for (int i = 0; i < coCardSlots.Length; i++)
        {
            coCardSlots[i].startUp(i, EnumScript.CardType.CustomObject);
        }

        juiceSlider.maxValue = maxJuice;
        healthSlider.maxValue = maxHealth;
        currentHealth = maxHealth;
        refreshHealth();
        bananaImage.refresh();
    }

    //read the deck that DeckController saved
    public void loadPickedCards(List<int> pickedCards, string cardType)
    {
        // Keys join a prefix from PlayerPrefsController with the card type, plus the index for
        // each card, so a count of 2 reads indices 0 and 1. A missing count key reads as 0, so no
        // cards are added.
        int totalCount = PlayerPrefs.GetInt(saveData.totalEquippedCard + cardType);
        for (int i = 0; i < totalCount; i++)
        {
            pickedCards.Add(PlayerPrefs.GetInt(saveData.equippedCard + cardType + i.ToString()));
        }
    }

    void Update()
    {
        if (isActive && !isFinish)
        {
            // With juiceSpeed 1 and maxJuice 10, an empty bar fills in 10 seconds. Nothing refills
            // once the game is finished or inactive.
            if (currentJuice < maxJuice)
            {
                currentJuice += juiceSpeed * Time.deltaTime;
            }
            juiceSlider.value = currentJuice;
        }
    }

    public void reduceHealth(int amount)
    {
        // Clamping keeps health from going below 0: 3 health hit for 5 ends at 0.
        if (amount > currentHealth)
        {
            amount = currentHealth;
        }

        currentHealth -= amount;
        refreshHealth();

        // This check, together with the guard in setFinishGame, stops a second lethal hit from
        // ending the game again.
        if (currentHealth <= 0 && !isFinish)
        {
            StartCoroutine(setFinishGame(false, false));
        }
    }

    public void refreshHealth()
    {
        healthSlider.value = currentHealth;
    }

    public void addBanana(int amount)
    {
        bananaCount += amount;
        bananaImage.refresh();

        // Reaching maxBanana, 3 in the battle scene, wins.
        if (bananaCount >= maxBanana)
        {
            StartCoroutine(setFinishGame(true, false));
        }
    }

    public IEnumerator setFinishGame(bool isWin, bool isDraw)
    {
        // StartCoroutine runs the body up to its first yield at once, so isFinish is set before
        // any later call could start a second finish.
        if (isFinish)
        {
            yield break;
        }
        isFinish = true;
        isActive = false;

        // In the battle scene a win adds 100 coins and 2 rubies, and a loss adds 20 coins and 0
        // rubies.
        if (isWin)
        {
            CurrencyController.instance.addCurrency(aiPlaySystem.winCoinBonus, aiPlaySystem.winRubyBonus);
            resultText.text = "You Win!";
        }
        else
        {
            CurrencyController.instance.addCurrency(aiPlaySystem.lostCoinBonus, aiPlaySystem.lostRubyBonus);
            resultText.text = "You Lose!";
        }
        resultPanel.SetActive(true);

        yield return new WaitForSeconds(finishDelay);
        // After the delay, loads the build index held in SceneController.lobby.
        SceneManager.LoadScene(SceneController.instance.lobby);
    }
}
