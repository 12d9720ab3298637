/*
 * Stage panel in level selection: openPanel records the stage, shows its name and opens the panel.
 * selectLevel saves the stage and level to PlayerPrefs under keys from PlayerPrefsController, then
 * loads the battle scene.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class StagePanel : MonoBehaviour
{
    public int stage;
    public StageData[] stageData;
    public List<GameObject> allLevelSelectUI = new List<GameObject>();
    public Text stageNameText;

    void Start()
    {
        
    }

    void Update()
    {
        
    }

    public void openPanel(int newStage)
    {
        // Set before refresh, which looks up the name by this stage id.
        stage = newStage;
        refresh();
        this.gameObject.SetActive(true);
    }
    public void closePanel()
    {
        this.gameObject.SetActive(false);
    }
    public void refresh()
    {
        stageNameText.text = LevelController.instance.stageDatabase.getStageById(stage).stageName;
    }

    public void selectLevel(int level)
    {
        PlayerPrefs.SetInt(PlayerPrefsController.instance.stageToLoad, stage);
        PlayerPrefs.SetInt(PlayerPrefsController.instance.levelToLoad, level);
        // The preferences are written before the scene loads, so the chosen stage and level are
        // stored first.
        SceneManager.LoadScene(SceneController.instance.battle);
    }
}
