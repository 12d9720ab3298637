/*
 * Stage asset. Min(1) keeps id at 1 or more in the inspector, and getStageById matches stages on
 * this id.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "NewStage", menuName = "Stage")]
public class Stage : ScriptableObject
{
    [Min(1)]
    public int id;
    public string stageName;
    public Sprite bg;
    public Sprite artwork;
    public bool isLocked;
}
