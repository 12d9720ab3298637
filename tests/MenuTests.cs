using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// jobs 1 to 7: every scene and the lobby
public class MenuTests : Play
{
    [Fact]
    public void the_first_controller_object_is_kept_and_later_copies_destroyed()
    {
        Program.start(0);
        PlayerPrefsController first = PlayerPrefsController.instance;
        // lobby to deck screen, back to lobby, then to the shop: three scene loads
        run("click DeckButton", "click SaveButton", "click ShopButton");
        Assert.Equal(3, SceneManager.GetActiveScene().buildIndex);
        Assert.Same(first, PlayerPrefsController.instance);
        Assert.Same(first.gameObject, AudioSceneController.instance.gameObject);
        // the copies made by later scene loads are destroyed, leaving one kept object
        Assert.Single(World.Active(), o => o.obj.GetComponent<DontDestroy>() != null);
    }

    [Fact]
    public void music_plays_on_across_scenes_stops_in_battle_and_sound_effects_play_once()
    {
        Program.start(0);
        AudioSource music = AudioSceneController.instance.bgmSource;
        run("click DeckButton");
        Assert.True(music.isPlaying);
        Assert.Equal(new[] { "Bgm" }, music.played.Select(c => c.name));
        // index 2 plays the clip named Option
        AudioController.instance.playSfxAudio(2);
        Assert.Equal("Option", AudioSceneController.instance.sfxSource.played.Single().name);
        run("click SaveButton", "click StageSelect(Clone)", "click Level1Button");
        // the music stops only when the battle scene loads
        Assert.False(music.isPlaying);
    }

    [Fact]
    public void currency_loads_from_prefs_adds_sets_shows_and_saves()
    {
        PlayerPrefs.SetInt("coin", 50);
        PlayerPrefs.SetInt("ruby", 5);
        Program.start(0);
        Assert.Equal("50", get<Text>("CoinText").text);
        // amounts add to the saved ones: 50 + 25 coins, 5 - 2 rubies
        CurrencyController.instance.addCurrency(25, -2);
        Assert.Equal((75, 3), (PlayerPrefs.GetInt("coin"), PlayerPrefs.GetInt("ruby")));
        Assert.Equal("3", get<Text>("RubyText").text);
        // toCurrency replaces the amounts instead of adding
        CurrencyController.instance.toCurrency(7, 8);
        Assert.Equal((7, 8), (PlayerPrefs.GetInt("coin"), PlayerPrefs.GetInt("ruby")));
        Assert.Equal("7", get<Text>("CoinText").text);
    }

    [Fact]
    public void set_active_toggles_and_a_dragged_button_follows_the_pointer_disabled()
    {
        Program.start(0);
        run("click HelpButton");
        Assert.NotNull(find("HelpPanel"));
        run("click HelpButton");
        Assert.Null(find("HelpPanel"));

        UIDrag drag = get<UIDrag>("DevButton");
        var pointer = new PointerEventData { position = new Vector2(300, 200) };
        drag.OnBeginDrag(pointer);
        drag.OnDrag(pointer);
        // the button is disabled while dragged so that releasing it does not count as a click
        Assert.False(get<Button>("DevButton").enabled);
        Assert.Equal((300f, 200f), (drag.transform.position.x, drag.transform.position.y));
        drag.OnEndDrag(pointer);
        Assert.True(get<Button>("DevButton").enabled);

        // an object with no Button still follows the pointer
        UIDrag panel = new GameObject("Panel").AddComponent<UIDrag>();
        panel.OnBeginDrag(pointer);
        panel.OnDrag(pointer);
        panel.OnEndDrag(pointer);
        Assert.Equal(300f, panel.transform.position.x);
    }

    [Fact]
    public void stage_select_lists_the_stages_with_locks_and_opens_the_panel_on_one()
    {
        Program.start(0);
        Assert.Equal(new[] { "Forest", "Desert" }, World.Active().Select(o => o.obj.GetComponent<StageSelectUI>()).Where(s => s != null).Select(s => s.stageName));
        Assert.Equal("Desert", find("Lock").transform.parent.GetComponent<StageSelectUI>().stageName);
        // only the desert stage has a lock
        Assert.Null(find("Lock#2"));
        run("click StageSelect(Clone)#2");
        Assert.Equal("Desert", get<Text>("StageName").text);
        Assert.Equal(2, get<StagePanel>("StagePanel").stage);
        run("click CloseStageButton");
        Assert.Null(find("StagePanel"));
    }

    [Fact]
    public void choosing_a_level_saves_stage_and_level_and_starts_that_battle()
    {
        Program.start(0);
        run("click StageSelect(Clone)#2", "click Level3Button");
        Assert.Equal((2, 3), (PlayerPrefs.GetInt("stageToLoad"), PlayerPrefs.GetInt("levelToLoad")));
        // the battle loads as scene 1 with the saved stage and level
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
        AIPlaySystem ai = GameController.instance.aiPlaySystem;
        Assert.Equal(("Desert", 3), (ai.stage.stageName, ai.level));
    }

    [Fact]
    public void the_dev_tool_opens_and_closes_its_panel_without_the_battle_part_and_sets_currency()
    {
        Program.start(0);
        run("click DevButton");
        Assert.NotNull(find("DevPanel"));
        Assert.Null(find("DevBattlePanel"));
        run("click AddCurrencyButton", "click DevButton");
        Assert.Null(find("DevPanel"));
        Assert.Equal((10000, 10000), (PlayerPrefs.GetInt("coin"), PlayerPrefs.GetInt("ruby")));
    }
}
