/*
 * Debug panel that adds currency and, when a GameController exists, toggles its enemy mode and AI
 * play and sets AI values from sliders.
 */
using UnityEngine;
using UnityEngine.UI;

public class DevTool : MonoBehaviour
{
    private GameController gc; 
    public GameObject mainPanel;
    public GameObject gcPanel;
    

    void Start()
    {
    }

    public void addExtraCurrency(int amount)
    {
        // The same amount goes to both arguments of toCurrency.
        CurrencyController.instance.toCurrency(amount, amount);
    }

    public void showOrHidePanel()
    {
        // gc is cached only here, so the setters below need the panel opened while
        // GameController.instance is set.
        if (hasGc())
        {
            gc = GameController.instance;
            gcPanel.SetActive(true);
        }
        else
        {
            gcPanel.SetActive(false);
        }

        // The main panel toggles whether or not a GameController is present.
        mainPanel.SetActive(!mainPanel.activeSelf);
    }

    public void setEnemyMode()
    {
        gc.enemyMode = !gc.enemyMode;
    }

    public void disableAIPlay()
    {
        gc.aiPlaySystem.isActive = !gc.aiPlaySystem.isActive; 
    }

    public void changeAIJuiceSpeed(Slider slider)
    {
        gc.aiPlaySystem.juiceSpeed = slider.value; 
    }

    public void changeAIMinSpawnDelay(Slider slider)
    {
        gc.aiPlaySystem.minSpawnDelay = slider.value; 
    }

    public void changeAIMaxSpawnDelay(Slider slider)
    {
        gc.aiPlaySystem.maxSpawnDelay = slider.value; 
    }


    public bool hasGc()
    {
        if(GameController.instance != null)
        {
            return true;
        }
        return false;
    }
}
