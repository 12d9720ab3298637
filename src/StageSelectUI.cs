/*
 * Shows one stage as a selectable card: startUp copies the stage's id, name and sprites into the
 * UI and shows the lock image when asked, and onClick then opens level selection for that stage.
 */
using UnityEngine;
using UnityEngine.UI;

public class StageSelectUI : MonoBehaviour
{
    public Stage stage;
    public int stageId;
    public string stageName;
    public Image bg;
    public Image artwork;
    public Text titleText;
    public GameObject lockImg;

    public bool hasStartup;


    void Start()
    {
        
    }

    void Update()
    {
        
    }

    public void startUp(Stage newStage, bool isLocked)
    {
        stage = newStage;
        stageId = stage.id;
        stageName = stage.stageName;
        bg.sprite = stage.bg;
        artwork.sprite = stage.artwork;
        titleText.text = stageName;
        // False leaves lockImg as it was.
        if (isLocked)
        {
            lockImg.SetActive(true);
        }
        hasStartup = true;
    }

    public void onClick()
    {
        if (hasStartup)
        {
            LevelController.instance.openLvlSelectP(stage);
        }
    }
}
