/*
 * Runs the computer opponent for one battle. Start reads the stage id and level saved in
 * PlayerPrefs, scales spawn delay and juice gain by the level, picks the card set for that level
 * and places the opponent's bananas. Update then fills juice over time and, each time a random
 * delay runs out, draws a card and places it if the juice covers its cost. Other code calls
 * reduceHealth and addBanana, and either one can end the game through the GameController finish
 * coroutine once.
 */
using System.Linq;
using Random = UnityEngine.Random;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System;

public class AIPlaySystem : MonoBehaviour
{
    GameController gc;

    [Header("AI Level")]
    public StageDatabase stageDatabase;
    public Stage stage;
    public int stageId;
    int stageIndex;
    public int level;

    [Header("Growth")]
    public StageData[] stageData;
    float tJuiceSpeedRed;
    float tJuiceSpeed;
    float tSpawnDelayRed;
    public int blockOrder;
    public MobDatabase pickedCards;

    [Header("Card Data Setting")]
    public int cardBlockAmount = 4;
    Mob selectedMob;
    public int minMobPlaceX = 2;
    public int maxMobPlaceX = 4;
    public int minMobPlaceY = -4;
    public int maxMobPlaceY = 4;
    public int mobPlaceX;
    public int mobPlaceY;
    public float minSpawnDelay;
    public float maxSpawnDelay;
    float spawnDelayTimer;

    [Header("Juice Setting")]
    public int maxJuice;
    public float juiceSpeed = 0.5f;
    public float currentJuice;

    [Header("Health Setting")]
    public int maxHealth;
    public int currentHealth;
    public Slider healthSlider;

    [Header("Banana Setting")]
    public GameObject bananaObj;
    public Transform[] bananaSpawnPos;
    public int maxBanana;
    public int bananaCount;

    [Header("Game")]
    public int winCoinBonus;
    public int lostCoinBonus;
    public int winRubyBonus;
    public int lostRubyBonus;
    public PlayerPrefsController saveData;
    

    private void Start()
    {
        gc = GameController.instance;
        saveData = PlayerPrefsController.instance;

        stageId = PlayerPrefs.GetInt(saveData.stageToLoad);
        stage = stageDatabase.getStageById(stageId);
        // stageData is read by position, so stage id 1 uses element 0.
        stageIndex = stageId - 1;

        level = PlayerPrefs.GetInt(saveData.levelToLoad);
        Debug.Log("Play on Level : " + level);
        // The cuts grow with the level. For example, spawnDelayRed 0.2 at level 5 takes 1 second
        // off every spawn delay.
        tSpawnDelayRed = stageData[stageIndex].spawnDelayRed * level;
        tJuiceSpeedRed = stageData[stageIndex].juiceSpeedRed * level;
        tJuiceSpeed = Mathf.Min(maxJuice, juiceSpeed + tJuiceSpeedRed);

        // Each levelData entry covers totalLevel levels in turn. With totals [3,5], level 4 gives
        // 3 after entry 0 and 8 after entry 1, so entry 1's cards are used. Past the last entry
        // the walk starts again at entry 0, and a level of 0 keeps the inspector's pickedCards.
        int levelTotal = 0;

        if (stageData[stageIndex].levelData.Length > 0)
        {
            for (int i = 0; i < level; i++)
            {
                if (i >= stageData[stageIndex].levelData.Length)
                {
                    i = 0;
                }

                levelTotal += stageData[stageIndex].levelData[i].totalLevel;
                if (level <= levelTotal)
                {
                    pickedCards = stageData[stageIndex].levelData[i].pickedCard;
                    Debug.Log(pickedCards.name);
                    break;
                }
            }
        }

        spawnBanana();

        // The floor of 0 lets the first spawn happen on the first frame. Later delays are floored
        // at 1 second.
        spawnDelayTimer = Mathf.Max(0, Random.Range(minSpawnDelay, maxSpawnDelay) - tSpawnDelayRed);

        healthSlider.maxValue = maxHealth;
        currentHealth = maxHealth;
        refreshHealth();
    }
    public bool isActive = true;

    // Update is called once per frame
    void Update()
    {
        if (isActive && !gc.isFinish)
        {
            if (currentJuice < maxJuice)
            {
                // Juice rises only while it is below maxJuice, so one frame can push it slightly
                // past the cap.
                tJuiceSpeed = Mathf.Min(maxJuice, juiceSpeed + tJuiceSpeedRed);
                currentJuice += tJuiceSpeed * Time.deltaTime;
            }

            spawnDelayTimer -= Time.deltaTime;
            if (spawnDelayTimer <= 0)
            {
                //select Card to spawn
                spawnMob();

                spawnDelayTimer = Mathf.Max(1, Random.Range(minSpawnDelay, maxSpawnDelay) - tSpawnDelayRed);
            }
        }
    }

    public void spawnBanana()
    {
        foreach (var item in bananaSpawnPos)
        {
            Banana tBanana = Instantiate(bananaObj, item.position, Quaternion.identity).GetComponent<Banana>();
            tBanana.isEnemy = true;
        }
    }

    public void selectMobToSpawn()
    {
        int selectIndex = Random.Range(0, pickedCards.mobs.Count);
        selectedMob = pickedCards.mobs[selectIndex];
    }

    public void spawnMob()
    {
        // If the drawn mob costs more than the juice on hand, nothing is placed and Update still
        // restarts the timer.
        selectMobToSpawn();
        if (selectedMob.cost <= currentJuice)
        {
            // Random.Range with ints excludes its upper bound, so the +1 makes both ends possible.
            // The defaults give x from 2 to 4 and y from -4 to 4.
            mobPlaceX = Random.Range(minMobPlaceX, maxMobPlaceX + 1);
            mobPlaceY = Random.Range(minMobPlaceY, maxMobPlaceY + 1);

            Debug.Log(mobPlaceY);

            MobScript tMob = Instantiate(selectedMob.spawnObj, new Vector2(mobPlaceX, mobPlaceY),
                Quaternion.identity).GetComponent<MobScript>();
            tMob.mob = selectedMob;
            tMob.startup();
            tMob.isEnemy = true;

            currentJuice -= selectedMob.cost;
        }
    }

    public void reduceHealth(int amount)
    {
        // Clamping keeps currentHealth at 0 at the lowest, so the slider never shows a negative
        // value.
        if(amount > currentHealth)
        {
            amount = currentHealth;
        }

        currentHealth -= amount;
        refreshHealth();

        // The isFinish check stops a second finish coroutine from starting when more hits land
        // after death.
        if(currentHealth <= 0 && !gc.isFinish)
        {
            StartCoroutine(gc.setFinishGame(true, false));
        }
    }

    public void refreshHealth()
    {
        healthSlider.value = currentHealth;
    }

    public void addBanana(int amount)
    {
        bananaCount += amount;

        // Reaching maxBanana ends the game with different flags from a health loss.
        if (bananaCount >= maxBanana)
        {
            StartCoroutine(gc.setFinishGame(false, false));
        }
    }
}

[Serializable]
public class AILevelData
{
    public MobDatabase pickedCard;
    /// <summary>
    /// Unity clamps this value to at least 1 in the inspector, so each entry moves the level walk
    /// forward.
    /// </summary>
    [Min(1)]
    public int totalLevel;
}

[Serializable]
public class StageData
{
    public AILevelData[] levelData;
    public float juiceSpeedRed;
    public float spawnDelayRed;
}
