/*
 * Runs a spawned mob. startup copies the base stats from its Mob asset. Each frame Update either
 * walks the mob along x (right for player mobs, left for enemies) or, while MobFrontChecker has
 * set a target, counts atkTimer down and hits that target. The mob destroys itself when its health
 * reaches zero.
 */
using UnityEngine;

public class MobScript : MonoBehaviour
{
    public Mob mob;
    public bool isEnemy;

    public int maxHealth;
    public int currentHealth;
    public float moveSpeed;
    public int atkDmg;
    public float atkSpeed;
    public float atkTimer;

    public MobScript targetMob;
    public BlockScript targetBlock;

    void Start()
    {
        if (isEnemy)
        {
            // Negating the x scale mirrors an enemy so it faces left, the way it walks.
            transform.localScale = new Vector3(-transform.localScale.x, transform.localScale.y, transform.localScale.z);
        }
    }

    void Update()
    {
        // Once a target MobScript is destroyed it compares equal to null here, so the mob walks
        // again.
        if (targetMob != null || targetBlock != null)
        {
            atkTimer -= Time.deltaTime;
            if (atkTimer <= 0)
            {
                attack();
                // atkTimer starts at 0, so the first hit lands on the first frame a target is set.
                // With atkSpeed 1.5, later hits come about 1.5 s apart.
                atkTimer = atkSpeed;
            }
        }
        else
        {
            float direction = isEnemy ? -1 : 1;
            transform.position += new Vector3(direction * moveSpeed * Time.deltaTime, 0);
        }
    }

    public void attack()
    {
        if (targetMob != null)
        {
            targetMob.takeDamage(atkDmg);
        }
        else
        {
            // targetMob wins when both targets are set.
            targetBlock.takeDamage(atkDmg, this);
        }
    }

    public void startup()
    {
        maxHealth = mob.health;
        currentHealth = maxHealth;
        moveSpeed = mob.moveSpeed;
        atkDmg = mob.atkDmg;
        atkSpeed = mob.atkSpeed;
    }

    public void takeDamage(int amount)
    {
        currentHealth -= amount;

        if (currentHealth <= 0)
        {
            death();
        }
    }

    public void death()
    {
        Destroy(gameObject);
    }
}
