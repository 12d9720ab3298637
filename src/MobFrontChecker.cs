/*
 * Trigger on a child of a mob. For each physics step it overlaps something, it sets the parent
 * MobScript's targetMob to a mob of the opposite side, or sets its targetBlock to a block.
 */
using UnityEngine;

public class MobFrontChecker : MonoBehaviour
{
    //tell the mob what stands in front of it
    private void OnTriggerStay2D(Collider2D collision)
    {
        MobScript mob = transform.parent.GetComponent<MobScript>();
        if (collision.GetComponent<MobShape>() != null)
        {
            MobScript otherMob = collision.GetComponent<MobScript>();
            if (otherMob.isEnemy != mob.isEnemy)
            {
                mob.targetMob = otherMob;
            }
        }
        else if (collision.GetComponent<BlockShape>() != null)
        {
            mob.targetBlock = collision.GetComponent<BlockScript>();
        }
    }
}
