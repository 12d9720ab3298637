/*
 * Builds the stage-select list. On Start it spawns one stageSelectObj copy under stageList for
 * each Stage in stageDatabase and passes that copy the Stage and its lock flag. openLvlSelectP
 * forwards a chosen Stage's id to stagePanel.
 */
using UnityEngine;

public class LevelController : MonoBehaviour
{
    public static LevelController instance;

    public StageDatabase stageDatabase;
    public GameObject stageSelectObj;
    public Transform stageList;
    public StagePanel stagePanel;

    private void Awake()
    {
        // Awake runs before any Start, so other scripts can use instance from their Start methods;
        // a second LevelController would overwrite it.
        instance = this;
    }

    void Start()
    {
        spawnStages();
    }

    public void spawnStages()
    {
        foreach (Stage stage in stageDatabase.stages)
        {
            StageSelectUI stageUI = Instantiate(stageSelectObj, stageList).GetComponent<StageSelectUI>();
            stageUI.startUp(stage, stage.isLocked);
        }
    }

    public void openLvlSelectP(Stage stage)
    {
        stagePanel.openPanel(stage.id);
    }
}
