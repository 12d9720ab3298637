using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// jobs 14 to 23 and the dev tool's battle part
public class BattleTests : Play
{
    /// <summary>
    /// every test builds a fresh scene, so the controller and its AI are looked up on each use
    /// rather than cached
    /// </summary>
    static GameController gc => GameController.instance;
    static AIPlaySystem ai => gc.aiPlaySystem;

    // a battle with the AI switched off, as the dev tool does it, after the cards are dealt
    static void quietBattle(float wait = 2.1f)
    {
        battle();
        // switched off after the battle starts, so no enemy mob appears while a test places its
        // own
        ai.isActive = false;
        run("wait " + wait);
    }

    // the host's drag command on the card of that slot
    static void drop(string slot, int x, int y)
    {
        // the drop is judged on the step that follows, so asserts made right after it see the
        // result
        Program.drag(get<CardSlot>(slot).spawnedCard.gameObject, x, y);
        World.Step();
    }

    /// <summary>
    /// objects without a MobScript, such as blocks, bananas and effects, are skipped
    /// </summary>
    static MobScript[] mobs(bool isEnemy) => World.Active().Select(o => o.obj.GetComponent<MobScript>()).Where(m => m != null && m.isEnemy == isEnemy).ToArray();
    static Vector3 at(string name) => find(name).transform.position;

    [Fact]
    public void the_battle_reads_the_deck_deals_cards_and_sets_up_the_ai_bananas_and_health()
    {
        deck("mob", 0, 3);
        deck("block", 1);
        // stage 1, level 2; the AI's card list is checked against this level below
        battle(1, 2);
        Assert.Equal(new[] { 0, 3 }, gc.pickedCardMobs);
        Assert.Equal(("Scout", "2"), (get<CardSlot>("MobSlot1").mob.cardName, find("BlockSlot0").transform.GetChild(2).GetChild(0).GetComponent<Text>().text));
        // only two mob ids are in the deck, so the third slot never starts up
        Assert.False(get<CardSlot>("MobSlot2").hasStartUp);
        run("wait 1");
        Assert.Equal(0.5f, get<Image>("Fill").fillAmount, 1);
        run("wait 1.1");
        Assert.Equal(new[] { "Warrior", "Scout" }, new[] { "MobSlot0", "MobSlot1" }.Select(s => get<CardSlot>(s).spawnedCard.mob.cardName));
        Assert.Equal("HardMobs", ai.pickedCards.name);
        Assert.Equal(3, World.Active().Count(o => o.obj.name == "Banana(Clone)"));
        Assert.Equal((10f, 10f), (get<Slider>("HealthSlider").value, get<Slider>("AIHealthSlider").value));
    }

    [Fact]
    public void a_dragged_mob_appears_at_its_cell_and_spends_juice()
    {
        deck("mob", 0);
        quietBattle(3);
        float juice = gc.currentJuice;
        drop("MobSlot0", -3, 1);
        Assert.Equal(new Vector3(-3, 1).ToString(), at("Warrior(Clone)").ToString());
        // the warrior costs 2, and the one step taken by drop adds juiceSpeed times that step's
        // deltaTime back
        Assert.Equal(juice - 2 + gc.juiceSpeed * Time.deltaTime, gc.currentJuice, 3);
        Assert.True(get<CardSlot>("MobSlot0").spawnedCard == null);
        Assert.Null(find("TileChecker"));
    }

    [Fact]
    public void cards_go_back_outside_the_map_past_the_limit_line_on_a_floor_or_without_juice()
    {
        deck("mob", 0, 3, 2);
        deck("block", 0);
        quietBattle(5);
        drop("BlockSlot0", -2, 0);
        CardSlot warrior = get<CardSlot>("MobSlot0");
        // each of these cells sends the warrior card back to its slot's position instead of
        // placing it
        foreach (var (x, y) in new[] { (-7, 0), (1, 0), (-2, 0), (-4, 4) })
        {
            drop("MobSlot0", x, y);
            Assert.Equal(warrior.transform.position.ToString(), warrior.spawnedCard.transform.position.ToString());
        }
        // the card of slot 2 is refused here too and stays in its slot
        drop("MobSlot2", -4, 3);
        Assert.NotNull(get<CardSlot>("MobSlot2").spawnedCard);
        // the cell that refused the warrior takes the scout
        drop("MobSlot1", 1, 0);
        Assert.Equal(new Vector3(1, 0).ToString(), at("Scout(Clone)").ToString());
        // with 1 juice the warrior is refused, so the scout stays the only player mob
        gc.currentJuice = 1;
        drop("MobSlot0", -4, 0);
        Assert.Equal(new[] { "Scout" }, mobs(false).Select(m => m.mob.cardName));
    }

    [Fact]
    public void a_block_takes_its_floor_counts_down_then_deals_the_next_picked_block_and_stops()
    {
        foreach (int id in new[] { 0, 1, 2 }) PlayerPrefs.SetInt("ownedCardblock" + id, 1);
        Program.start(2);
        // these three clicks pick the owned blocks into the deck before it is saved
        run("click DeckCard(Clone)#5", "click SelectButton", "click DeckCard(Clone)#6", "click SelectButton", "click DeckCard(Clone)#7", "click SelectButton", "click SaveButton");
        quietBattle();
        for (int i = 0; i < 3; i++)
        {
            drop("BlockSlot0", -5 + i, 1);
            Assert.True(gc.mapSetting.checkFloor(new Vector3(-5 + i, 1)));
            // the wait between drops lets the slot count down before the next card is dealt
            run("wait 2.1");
        }
        CardSlot slot = get<CardSlot>("BlockSlot0");
        // after three drops the slot shows the bush with 2 left
        Assert.Equal(("Bush", "2", "BushArt"), (slot.spawnedCard.block.cardName, slot.itemCountText.text, slot.placeholderImg.sprite.name));
        drop("BlockSlot0", -5, 2);
        run("wait 2.1");
        drop("BlockSlot0", -4, 2);
        run("wait 3");
        // once the bush's count runs out the slot stays empty and its count text is hidden
        Assert.True(slot.spawnedCard == null);
        Assert.False(slot.itemCountText.gameObject.activeSelf);
        Assert.Equal("Cactus", get<CardSlot>("BlockSlot1").spawnedCard.block.cardName);
    }

    [Fact]
    public void custom_objects_place_their_mob_their_block_or_their_pieces()
    {
        deck("co", 0, 1, 2);
        quietBattle(10);
        drop("CoSlot0", -5, 0);
        drop("CoSlot1", -5, 2);
        drop("CoSlot2", -2, -2);
        // the pieces appear one step or more after the drop, so the checks wait 0.1 s
        run("wait 0.1");
        Assert.Equal(gc.mobDatabase.mobs[2], find("Giant(Clone)").GetComponent<MobScript>().mob);
        Assert.Equal((20, -5f), (get<BlockScript>("Wall(Clone)").currentHealth, at("Wall(Clone)").x));
        // dropped at (-2, -2), the spikes split into three pieces at y -3, -2 and -1, and the
        // parent object is gone
        Assert.Equal(new[] { -3f, -2f, -1f }, World.Active().Where(o => o.obj.name == "Spike(Clone)").Select(o => o.obj.transform.position.y).OrderBy(y => y));
        Assert.Null(find("Spikes(Clone)"));
    }

    [Fact]
    public void a_selected_slot_places_its_card_where_the_map_is_clicked()
    {
        deck("mob", 0);
        quietBattle(3);
        run("click Card(Clone)");
        Assert.Same(get<CardSlot>("MobSlot0"), gc.cardDragManager.selectedSlot);
        // the selection mark moves onto the clicked card and goes back to its slot once the card
        // is placed
        Assert.Same(find("Card(Clone)").transform, find("SlotMark(Clone)").transform.parent);
        run("tap -2 1");
        Assert.Equal(new Vector3(-2, 1).ToString(), at("Warrior(Clone)").ToString());
        Assert.Same(find("MobSlot0").transform, find("SlotMark(Clone)").transform.parent);
    }

    [Fact]
    public void the_ai_grows_juice_and_places_mobs_of_its_picked_cards_in_its_area()
    {
        battle(1, 1);
        // at most 600 steps for the AI to place its first mob; Single then fails if none came or
        // more than one
        for (int frame = 0; frame < 600 && mobs(true).Length == 0; frame++) World.Step();
        MobScript placed = mobs(true).Single();
        // one more step before the checks read the placed mob
        World.Step();
        Assert.Contains(placed.mob, ai.pickedCards.mobs);
        Assert.Equal(ai.mobPlaceY, placed.transform.position.y);
        Assert.InRange(placed.transform.position.x, 1.9f, 4);
        // an x scale of -1 marks an enemy mob
        Assert.Equal(-1f, placed.transform.localScale.x);
        Assert.InRange(ai.currentJuice, 0, 6 - placed.mob.cost);
    }

    [Fact]
    public void the_level_picks_the_ai_cards_and_speeds_up_its_juice()
    {
        float juiceAfterASecond(int level)
        {
            battle(1, level);
            run("wait 1");
            return ai.currentJuice;
        }
        Assert.Equal(51 * 0.012f, juiceAfterASecond(1), 3);
        Assert.Equal("EasyMobs", ai.pickedCards.name);
        Assert.Equal(51 * 0.016f, juiceAfterASecond(3), 3);
        Assert.Equal("HardMobs", ai.pickedCards.name);
        juiceAfterASecond(4);
        Assert.Equal("EasyMobs", ai.pickedCards.name);
    }

    [Fact]
    public void the_dev_tool_in_battle_sets_enemy_mode_and_the_ai()
    {
        deck("mob", 0);
        battle();
        run("click DevButton", "click AIPlayButton", "click EnemyModeButton");
        // AIPlayButton stops the AI, so its juice must stay at this value through the wait
        float stopped = ai.currentJuice;
        run("wait 3");
        Assert.NotNull(find("DevBattlePanel"));
        Assert.Equal(stopped, ai.currentJuice);
        drop("MobSlot0", -3, 1);
        // in enemy mode the player's drop becomes an enemy mob
        Assert.True(find("Warrior(Clone)").GetComponent<MobScript>().isEnemy);
        // the second click turns the AI back on, so the slider values take effect in the next wait
        run("click AIPlayButton", "slide AIJuiceSpeedSlider 2.5", "slide AIMinSpawnDelaySlider 7", "slide AIMaxSpawnDelaySlider 9");
        Assert.Equal((2.5f, 7f, 9f), (ai.juiceSpeed, ai.minSpawnDelay, ai.maxSpawnDelay));
        float juice = ai.currentJuice;
        run("wait 0.02");
        Assert.Equal(juice + 0.052f, ai.currentJuice, 4);
    }

    [Fact]
    public void opposing_mobs_stop_and_fight_until_one_dies()
    {
        deck("mob", 0, 1);
        quietBattle(6);
        gc.enemyMode = true;
        drop("MobSlot1", 0, 1);
        gc.enemyMode = false;
        drop("MobSlot0", -4, 1);
        // by 1.5 s the warrior has reached the archer and stopped
        run("wait 1.5");
        float x = at("Warrior(Clone)").x;
        run("wait 1");
        // the warrior holds its place for the next second while the two trade hits
        Assert.Equal((x, 2, 4), (at("Warrior(Clone)").x, get<MobScript>("Archer(Clone)").currentHealth, get<MobScript>("Warrior(Clone)").currentHealth));
        run("wait 1.5");
        Assert.Null(find("Archer(Clone)"));
        // with the archer dead the warrior walks on
        Assert.True(at("Warrior(Clone)").x > x);
    }

    [Fact]
    public void blocks_strike_back_burn_out_over_their_lifetime_and_free_their_floor()
    {
        deck("mob", 0);
        deck("block", 1, 2);
        quietBattle(6);
        drop("BlockSlot0", -2, 1);
        drop("BlockSlot1", -5, -1);
        drop("MobSlot0", -4, 1);
        // the warrior runs into the cactus, which strikes back, so both drop from 10 to 8
        run("wait 1.2");
        Assert.Equal((8, 8), (get<BlockScript>("Cactus(Clone)").currentHealth, get<MobScript>("Warrior(Clone)").currentHealth));
        Assert.NotNull(find("HitExplosion(Clone)"));
        run("wait 0.5");
        Assert.Null(find("HitExplosion(Clone)"));
        // in 4 more seconds the blocks' lifetime runs out and their floors are freed
        run("wait 4");
        Assert.Null(find("Cactus(Clone)"));
        Assert.Null(find("Warrior(Clone)"));
        Assert.Null(find("Bush(Clone)"));
        Assert.False(gc.mapSetting.checkFloor(new Vector3(-2, 1)) || gc.mapSetting.checkFloor(new Vector3(-5, -1)));
    }

    [Fact]
    public void a_barrel_cap_opens_and_closes_when_a_mob_comes_near()
    {
        deck("mob", 3);
        deck("block", 3);
        quietBattle(3.1f);
        drop("BlockSlot0", -2, 2);
        drop("MobSlot0", -5, 2);
        BarrelCapDetector detector = get<BarrelCapDetector>("CapDetector");
        // the cap angle is read on each of 50 steps while the scout passes
        float[] angles = Enumerable.Range(0, 50).Select(frame => { World.Step(); return detector.cap.localEulerAngles.z; }).ToArray();
        Assert.Equal(-45f, angles.Min());
        // after the cap reaches -45 it must come back to 0
        Assert.Contains(0f, angles.SkipWhile(z => z > -45));
    }

    [Fact]
    public void bananas_are_taken_by_the_other_side_and_the_last_one_wins()
    {
        deck("mob", 0, 0, 0);
        quietBattle(6);
        gc.enemyMode = true;
        drop("MobSlot0", -3, 0);
        gc.enemyMode = false;
        drop("MobSlot1", -3, -2);
        drop("MobSlot2", -3, 2);
        run("wait 4");
        // the enemy warrior takes one banana while the two player bananas are still there
        Assert.Equal((1, 2), (ai.bananaCount, World.Active().Count(o => o.obj.name == "PlayerBanana")));
        run("wait 6");
        // the two player warriors take two of the AI's three bananas, and the third image is
        // dimmed
        Assert.Equal(2, gc.bananaCount);
        Assert.Equal(new[] { false, false, true }, gc.bananaImage.bananaImg.Select(i => i.color.r < 1));
        Assert.NotNull(find("BananaExplosion(Clone)"));
        run("wait 1");
        Assert.Null(find("BananaExplosion(Clone)"));
        Assert.False(gc.isFinish);
        // the last banana ends the battle with a win
        drop("MobSlot0", -3, 0);
        run("wait 9.1");
        Assert.True(gc.isFinish);
        Assert.Equal("You Win!", get<Text>("ResultText").text);
    }

    [Fact]
    public void a_mob_at_the_end_of_the_map_is_removed_and_hurts_that_side()
    {
        deck("mob", 0, 0);
        quietBattle(6);
        gc.enemyMode = true;
        drop("MobSlot0", -3, 1);
        gc.enemyMode = false;
        drop("MobSlot1", -3, -1);
        run("wait 12");
        Assert.Empty(mobs(true).Concat(mobs(false)));
        // each warrior crossing the map takes 2 from the other side's health: 10 to 8
        Assert.Equal((8f, 8f), (get<Slider>("HealthSlider").value, get<Slider>("AIHealthSlider").value));
    }

    [Fact]
    public void the_finish_shows_the_result_adds_the_bonus_once_and_goes_to_the_lobby()
    {
        quietBattle();
        ai.addBanana(3);
        gc.reduceHealth(20);
        ai.reduceHealth(20);
        // the lose bonus gives 20 coins and no rubies
        Assert.Equal(("You Lose!", 20, 0), (get<Text>("ResultText").text, PlayerPrefs.GetInt("coin"), PlayerPrefs.GetInt("ruby")));
        run("wait 3.1");
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);

        // PlayerPrefs are not cleared between the two battles, so the coins add up: 20 + 100 = 120
        quietBattle();
        ai.reduceHealth(20);
        // the result is read again after 0.1 s, so a bonus added twice would show here
        run("wait 0.1");
        Assert.Equal(("You Win!", 120, 2), (get<Text>("ResultText").text, PlayerPrefs.GetInt("coin"), PlayerPrefs.GetInt("ruby")));
        Assert.False(gc.isActive);
    }
}
