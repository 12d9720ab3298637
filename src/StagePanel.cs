using System.Collections.Generic;
using UnityEngine;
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
    }
}
