/*
 * Builds a full, fresh set of card and shop data from Make's blank objects in its constructor:
 * four mobs, four listed blocks plus one extra spike block, three custom objects, two stages with
 * matching AI stage data, two shop items and the banana prefab. The same Mob and Block instances
 * are shared across the databases, the custom objects and the shop prizes, so one object stands
 * for a card everywhere it appears. Field initializers run before the constructor body, so the
 * databases and hitExplosion already exist when the helper methods fill them. Each scene builder
 * creates its own Assets, so every load gets new instances.
 */
using UnityEngine;
using UnityEngine.Tilemaps;
using static Make;

// the game's assets: cards with their prefabs, databases, stages, the AI's stage data and the shop
public class Assets
{
    /// <summary>
    /// Frame sprites in card-type order: mob, block, custom object. The deck card, the info panel
    /// and the prize display all receive this same array.
    /// </summary>
    public Sprite[] frames = { sprite("MobFrame"), sprite("BlockFrame"), sprite("CoFrame") };
    /// <summary>
    /// Handed to AudioController.audioClips in every scene.
    /// </summary>
    public AudioClip[] sounds = { clip("Click"), clip("Card"), clip("Option") };
    /// <summary>
    /// easyMobs and hardMobs are filled with subsets of the same Mob objects as mobs. They become
    /// the pickedCard of the AI's level 1 and level 2.
    /// </summary>
    public MobDatabase mobs = asset<MobDatabase>("Mobs"), easyMobs = asset<MobDatabase>("EasyMobs"), hardMobs = asset<MobDatabase>("HardMobs");
    public BlockDatabase blocks = asset<BlockDatabase>("Blocks");
    public CustomObjectDatabase customObjects = asset<CustomObjectDatabase>("CustomObjects");
    public StageDatabase stages = asset<StageDatabase>("Stages");
    public ShopItemDatabase shopItems = asset<ShopItemDatabase>("ShopItems");
    /// <summary>
    /// Filled in the constructor with one entry per stage, in the same order the stages are added.
    /// </summary>
    public StageData[] stageData;
    public WorldTile worldTile = asset<WorldTile>("WorldTile");
    public GameObject banana = World.Prefab("Banana");
    /// <summary>
    /// Every block built by block() points its hitExplosion at this one prefab.
    /// </summary>
    GameObject hitExplosion = World.Prefab("HitExplosion");

    public Assets()
    {
        hitExplosion.AddComponent<Explosion>().lifetime = 0.5f;
        // Index 0 is Ground and index 1 is Floor, so floorTileId 1 names the Floor tile.
        worldTile.tiles = new TileBase[] { asset<Tile>("Ground"), asset<Tile>("Floor") };
        worldTile.floorTileId = 1;

        // The arguments are id, name, cost, health, moveSpeed and atkDmg. The archer, for example,
        // costs 3, has 6 health, moves at 1.2 and hits for 3.
        Mob warrior = mob(0, "Warrior", 2, 10, 1, 2), archer = mob(1, "Archer", 3, 6, 1.2f, 3);
        // The giant passes two tile offsets, (0,0) and (0,1), so it covers its own cell and the
        // one above. The other mobs take the single default cell.
        Mob giant = mob(2, "Giant", 5, 25, 0.6f, 4, new Vector2(0, 0), new Vector2(0, 1)), scout = mob(3, "Scout", 1, 4, 2, 1);
        scout.canBaypassLine = true;
        // The same four Mob objects appear here and again in easyMobs (warrior, scout) and
        // hardMobs (warrior, archer, giant).
        mobs.mobs.AddRange(new[] { warrior, archer, giant, scout });
        easyMobs.mobs.AddRange(new[] { warrior, scout });
        hardMobs.mobs.AddRange(new[] { warrior, archer, giant });

        // The arguments are id, name, cost, amount, health and damage. Only the cactus has a
        // damage above zero.
        Block wall = block(0, "Wall", 1, 3, 20, 0), cactus = block(1, "Cactus", 2, 2, 10, 2), bush = block(2, "Bush", 1, 2, 10, 0), barrel = block(3, "Barrel", 2, 1, 15, 0);
        // Only the bush uses a lifetime, set to 5.
        bush.useLifetime = true;
        bush.lifetime = 5;
        // The barrel prefab gets a Cap child and a separate CapDetector child that turns that cap
        // at speed 5, up to 45. The detector's 3 by 0.8 trigger box is wider than the barrel's own
        // 0.8 collider.
        GameObject cap = obj("Cap", barrel.spawnObj);
        BarrelCapDetector detector = add<BarrelCapDetector>("CapDetector", barrel.spawnObj);
        detector.cap = cap.transform;
        detector.rotationSpeed = 5;
        detector.maxRotation = 45;
        box(detector.gameObject, 3, 0.8f, true);
        blocks.blocks.AddRange(new[] { wall, cactus, bush, barrel });

        // The arguments are id, name and cost. Custom objects get cooldown 3 from customObject().
        CustomObject knight = customObject(0, "Knight", 4), fortress = customObject(1, "Fortress", 3), spikes = customObject(2, "Spikes", 3);
        // The knight and the fortress get no prefab of their own. Instead they reference existing
        // cards, the giant mob and the wall block.
        knight.mob = giant;
        fortress.block = wall;
        // Spikes covers three cells in a vertical column, from one below its cell to one above.
        spikes.tilePos = new[] { new Vector2(0, -1), new Vector2(0, 0), new Vector2(0, 1) };
        spikes.spawnObj = World.Prefab("Spikes");
        spikes.spawnObj.AddComponent<CustomObjectScript>();
        // A spike block with id -1 is built only for its prefab. It never enters the blocks
        // database, and its object becomes what the Spikes spawner creates.
        BlockScript spike = block(-1, "Spike", 0, 0, 8, 1).spawnObj.GetComponent<BlockScript>();
        spikes.spawnObj.AddComponent<CustomObjectSpawner>().spawnObj = spike.gameObject;
        customObjects.customObjects.AddRange(new[] { knight, fortress, spikes });

        // Stage ids start at 1, and only Desert starts locked.
        stages.stages.Add(stage(1, "Forest", false));
        stages.stages.Add(stage(2, "Desert", true));
        // The per-stage AI reductions are larger for the second stage: 0.2 and 1, against 0.1 and
        // 0.5.
        stageData = new[] { stageLevels(0.1f, 0.5f), stageLevels(0.2f, 1) };

        // The arguments are name, coin price, ruby price and prize count. The warrior pack costs
        // 100 coins and no rubies, and gives one card.
        ShopItem warriorPack = shopItem("WarriorPack", 100, 0, 1);
        warriorPack.mobPrize = new[] { prize(warrior, 1) };
        // The mystery pack gives 3 cards drawn from three prize lists. The number in each prize()
        // call is that card's drop rate.
        ShopItem mysteryPack = shopItem("MysteryPack", 300, 5, 3);
        mysteryPack.mobPrize = new[] { prize(archer, 3), prize(giant, 1), prize(scout, 3) };
        mysteryPack.blockPrize = new[] { prize(wall, 3), prize(cactus, 2), prize(bush, 2), prize(barrel, 1) };
        mysteryPack.coPrize = new[] { prize(knight, 1), prize(fortress, 1), prize(spikes, 1) };
        shopItems.shopItems.AddRange(new[] { warriorPack, mysteryPack });

        // The banana prefab gets its behaviour, an explosion prefab removed after 1, an audio
        // child and a 0.8 trigger box. The battle scene places copies of this one prefab for both
        // sides.
        Banana b = banana.AddComponent<Banana>();
        b.explosion = World.Prefab("BananaExplosion");
        b.explosion.AddComponent<DestroyScript>().destroyTime = 1;
        b.audioObj = add<AudioSource>("BananaAudio", banana);
        b.explodeSound = clip("Explode");
        box(banana, 0.8f, 0.8f, true);
    }

    /// <summary>
    /// Makes a mob card and a prefab of the same name. Every mob gets cooldown 2 and attack speed
    /// 1, and an empty tilePos argument falls back to the single cell (0,0).
    /// </summary>
    Mob mob(int id, string name, int cost, int health, float moveSpeed, int atkDmg, params Vector2[] tilePos)
    {
        Mob m = asset<Mob>(name);
        (m.id, m.cardName, m.description, m.artwork, m.cost, m.cooldown) = (id, name, "A mob that walks and fights.", sprite(name + "Art"), cost, 2);
        (m.health, m.moveSpeed, m.atkDmg, m.atkSpeed) = (health, moveSpeed, atkDmg, 1);
        m.tilePos = tilePos.Length > 0 ? tilePos : new[] { new Vector2(0, 0) };
        m.spawnObj = World.Prefab(name);
        m.spawnObj.AddComponent<MobScript>();
        // The 0.8 body box is a solid collider. The FrontChecker child, half a unit ahead at x
        // 0.5, carries a narrow 0.2 by 0.6 trigger.
        box(m.spawnObj, 0.8f, 0.8f, false);
        m.spawnObj.AddComponent<MobShape>();
        box(obj("FrontChecker", m.spawnObj, true, 0.5f), 0.2f, 0.6f, true).gameObject.AddComponent<MobFrontChecker>();
        return m;
    }

    /// <summary>
    /// Builds a block card and its prefab. The card and its BlockScript get the same health and
    /// damage, and currentHealth starts equal to maxHealth.
    /// </summary>
    Block block(int id, string name, int cost, int amount, int health, int damage)
    {
        Block b = asset<Block>(name);
        (b.id, b.cardName, b.description, b.artwork, b.cost, b.cooldown) = (id, name, "A block that holds its tile.", sprite(name + "Art"), cost, 2);
        (b.amount, b.maxHealth, b.damage, b.hitExplosion) = (amount, health, damage, hitExplosion);
        b.tilePos = new[] { new Vector2(0, 0) };
        b.spawnObj = World.Prefab(name);
        BlockScript script = b.spawnObj.AddComponent<BlockScript>();
        (script.block, script.maxHealth, script.currentHealth, script.damage) = (b, health, health, damage);
        box(b.spawnObj, 0.8f, 0.8f, false);
        b.spawnObj.AddComponent<BlockShape>();
        // Every block prefab also gets an empty Sprite child.
        obj("Sprite", b.spawnObj);
        return b;
    }

    /// <summary>
    /// Sets only the card fields and a single default cell. Callers set the prefab, or the mob or
    /// block, themselves.
    /// </summary>
    CustomObject customObject(int id, string name, int cost)
    {
        CustomObject c = asset<CustomObject>(name);
        (c.id, c.cardName, c.description, c.artwork, c.cost, c.cooldown) = (id, name, "A custom object.", sprite(name + "Art"), cost, 3);
        c.tilePos = new[] { new Vector2(0, 0) };
        return c;
    }

    Stage stage(int id, string name, bool isLocked)
    {
        Stage s = asset<Stage>(name);
        (s.id, s.stageName, s.bg, s.artwork, s.isLocked) = (id, name, sprite(name + "Bg"), sprite(name + "Art"), isLocked);
        return s;
    }

    /// <summary>
    /// Each stage gets the same two AI levels: total level 1 picks from easyMobs and total level 2
    /// from hardMobs. Only the two reductions differ between stages.
    /// </summary>
    StageData stageLevels(float juiceSpeedRed, float spawnDelayRed) => new StageData
    {
        levelData = new[] { new AILevelData { pickedCard = easyMobs, totalLevel = 1 }, new AILevelData { pickedCard = hardMobs, totalLevel = 2 } },
        juiceSpeedRed = juiceSpeedRed,
        spawnDelayRed = spawnDelayRed
    };

    ShopItem shopItem(string name, int priceCoin, int priceRuby, int prizeCount)
    {
        ShopItem item = asset<ShopItem>(name);
        (item.itemName, item.description, item.imageSprites) = (name, "Gives " + prizeCount + " random card(s).", new[] { sprite(name + "Art") });
        (item.priceCoin, item.priceRuby, item.prizeCount) = (priceCoin, priceRuby, prizeCount);
        (item.mobPrize, item.blockPrize, item.coPrize) = (new ShopPrize<Mob>[0], new ShopPrize<Block>[0], new ShopPrize<CustomObject>[0]);
        return item;
    }

    /// <summary>
    /// Pairs a card with its drop rate.
    /// </summary>
    static ShopPrize<T> prize<T>(T card, int dropRate) => new ShopPrize<T> { prize = card, dropRate = dropRate };
}
