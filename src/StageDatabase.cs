/*
 * Asset that lists Stage assets. getStageById scans them in order and returns the first one whose
 * id matches, or null when none matches.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "NewStageDatabase", menuName = "Database/Stage")]
public class StageDatabase : ScriptableObject
{
    public List<Stage> stages = new List<Stage>();

    public Stage getStageById(int id)
    {
        foreach (Stage stage in stages)
        {
            if (stage.id == id)
            {
                return stage;
            }
        }
        return null;
    }
}
