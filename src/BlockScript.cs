/*
 * Gives a placed block its health, damage, optional lifetime decay and optional repeated damage.
 * startup copies stats from a Block asset. Start then pushes the per-addon stats onto the child
 * addon blocks and spawns a floor tile under each one. Health falls through takeDamage, which hits
 * back at the attacker and plays effects, or through the quieter reduceHealth. Reaching zero leads
 * to death, which removes the floor tiles and destroys mainParent.
 */
using System.Collections.Generic;
using UnityEngine;

public class BlockScript : MonoBehaviour
{
    public Block block;

    public GameObject mainParent;
    public GameObject[] partyObj;

    public int maxHealth;
    public int currentHealth;
    public int moveSpeed;
    public int damage;

    public bool onDmgRepeat;
    public int dmgRepeatDmg;
    public float dmgRepeatSpeed;
    public float dmgRepeatTimer;

    public GameObject damager;

    public bool useLifetime;
    public float lifetime;
    public float reduceHealthTimer;

    public bool knocking;
    public int knockDisX;
    public int knockDisY;
    public float knockForce;

    public float reactRange;
    public float rangeX;
    public float rangeY;
    public float knockDelay;

    public bool flipX;

    public BlockScript[] blockAddons;
    public List<BlockAddonStat> blockAddonStats = new List<BlockAddonStat>();

    public Animator anim;

    public bool hasStartup;

    // Start is called before the first frame update
    void Start()
    {
        // mainParent is what death destroys, so a block with no parent assigned destroys itself.
        if(mainParent == null)
        {
            mainParent = gameObject;
        }

        // The animator is looked up only when none is assigned, and only that path plays the Spawn
        // trigger.
        if (anim == null && gameObject.GetComponent<Animator>() != null)
        {
            anim = gameObject.GetComponent<Animator>();
            anim.SetTrigger("Spawn");
            anim.SetBool("Idle", true);
        }

        if (flipX)
        {
            transform.GetChild(0).localScale = new Vector2(transform.GetChild(0).localScale.x * -1, transform.GetChild(0).localScale.y);
        }

        // Addons take their stats by index, so blockAddonStats needs at least as many entries as
        // blockAddons. Those stats come from the Block asset only if startup ran first.
        for (int i = 0; i < blockAddons.Length; i++)
        {
            blockAddons[i].maxHealth = blockAddonStats[i].maxHealth;
            blockAddons[i].currentHealth = blockAddonStats[i].maxHealth;
            blockAddons[i].moveSpeed = blockAddonStats[i].moveSpeed;
            blockAddons[i].damage = blockAddonStats[i].damage;
            blockAddons[i].spawnTileFloor();
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (onDmgRepeat)
        {
            // A timer of 0 when the repeat starts makes the first hit land at once; after that
            // hits come every dmgRepeatSpeed seconds.
            if (dmgRepeatTimer > 0)
            {
                dmgRepeatTimer -= Time.deltaTime;
            }
            else
            {
                takeDamage(dmgRepeatDmg);
                dmgRepeatTimer = dmgRepeatSpeed;
            }
        }

        if (hasStartup && useLifetime)
        {
            reduceHealthTimer -= Time.deltaTime;
            if (reduceHealthTimer <= 0)
            {
                // Decay removes maxHealth/lifetime each second, rounded to the nearest even number
                // on a tie. With 100 health and a lifetime of 8, 12.5 becomes 12, so the block
                // lasts 9 ticks instead of 8.
                reduceHealth(Mathf.RoundToInt(maxHealth / lifetime));
                reduceHealthTimer = 1; //per second
            }
        }
    }

    public void takeDamage(int amount, MobScript mob = null)
    {
        currentHealth -= amount;

        // A block with positive damage hurts the mob that hit it.
        if (mob != null && damage > 0)
        {
            mob.takeDamage(damage);
        }

        if(anim != null)
        {
            anim.SetTrigger("Hurt");
        }

        //effect
        Instantiate(block.hitExplosion, transform.position, Quaternion.identity);

        if (currentHealth <= 0)
        {
            death();
        }
    }

    /// <summary>
    /// Unlike takeDamage, this plays no animation, spawns no effect and does not strike back.
    /// </summary>
    public void reduceHealth(int amount)
    {
        currentHealth -= amount;

        if(currentHealth <= 0)
        {
            death();
        }
    }

    public void startDamageRepeat(int dmg, float atkSpeed)
    {
        dmgRepeatDmg = dmg;
        dmgRepeatSpeed = atkSpeed;
        onDmgRepeat = true;
    }
    public void stopDamageRepeat()
    {
        onDmgRepeat = false;
    }

    public void death()
    {
        //effect
        Instantiate(block.hitExplosion, transform.position, Quaternion.identity);

        // Objects in partyObj are destroyed together with the block.
        foreach (var obj in partyObj)
        {
            Destroy(obj);
        }

        removeTileFloor();

        // Addon tiles are removed here because destroying mainParent does not clear the map floor.
        for (int i = 0; i < blockAddons.Length; i++)
        {
            blockAddons[i].removeTileFloor();
        }

        Destroy(mainParent);
    }

    public void startup(Block newBlock)
    {
        block = newBlock;

        maxHealth = block.maxHealth;
        moveSpeed = block.moveSpeed;
        damage = block.damage;
        blockAddonStats = block.blockAddonStats;
        useLifetime = block.useLifetime;
        lifetime = block.lifetime;
        currentHealth = maxHealth;

        hasStartup = true;
    }

    public void spawnTileFloor()
    {
        GameController.instance.mapSetting.spawnFloor(transform.position);
    }

    public void removeTileFloor()
    {
        GameController.instance.mapSetting.removeFloor(transform.position);
    }
}

[System.Serializable]
public class BlockAddonStat
{
    public int maxHealth;
    public int moveSpeed;
    public int damage;
}
