using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// jobs 8 to 13: the deck screen and the shop
public class DeckShopTests : Play
{
    /// <summary>
    /// slots with no artwork sprite, which are the empty ones, give null
    /// </summary>
    static string[] cards(string list) => find(list).transform.Cast<Transform>().Select(c => c.GetComponent<DeckCardDrag>().artwork.sprite?.name).ToArray();

    [Fact]
    public void the_deck_shows_every_card_fading_unowned_ones_and_fills_empty_slots_with_the_saved_deck()
    {
        deck("mob", 2);
        PlayerPrefs.SetInt("ownedCardblock1", 1);
        Program.start(2);
        // 11 cards are listed, and 9 of them are faded since only the giant and block 1 are owned
        Assert.Equal(11, find("OwnedCards").transform.childCount);
        Assert.Equal(9, World.Active().Count(o => o.obj.name == "Fade"));
        Assert.Equal(new[] { "GiantArt", null, null, null }, cards("EquippedMobs"));
        Assert.Equal(4, find("EquippedBlocks").transform.childCount);
        // empty slots still exist; the saved deck only fills the first one
        Assert.Equal(3, find("EquippedCustomObjects").transform.childCount);
    }

    [Fact]
    public void owned_cards_are_selected_into_free_slots_up_to_the_maximum_removed_and_shown()
    {
        PlayerPrefs.SetInt("ownedCardmob0", 1);
        PlayerPrefs.SetInt("ownedCardmob1", 1);
        Program.start(2);
        // card 3 is not owned, so clicking it opens no options
        run("click DeckCard(Clone)#3");
        Assert.Null(find("CardOption(Clone)"));
        run("click DeckCard(Clone)", "click SelectButton", "click DeckCard(Clone)#2");
        // four selects try to add the archer four times, but the deck holds four mobs, so only
        // three archers fit beside the warrior
        for (int i = 0; i < 4; i++) run("click SelectButton");
        Assert.Equal(new[] { "WarriorArt", "ArcherArt", "ArcherArt", "ArcherArt" }, cards("EquippedMobs"));

        // the first equipped card is removed and the rest move one slot left
        run("click DeckCard(Clone)#12", "click RemoveButton");
        Assert.Equal(new[] { "ArcherArt", "ArcherArt", "ArcherArt", null }, cards("EquippedMobs"));
        Assert.Equal(3, PlayerPrefs.GetInt("totalEquippedCardmob"));

        run("click DeckCard(Clone)#12", "click InfoButton");
        Assert.Equal(("Archer", "MobFrame", "ArcherArt"), (get<Text>("CardName").text, get<Image>("Frame").sprite.name, find("CardInfo").transform.GetChild(1).GetComponent<Image>().sprite.name));
        run("click CloseInfoButton");
        Assert.Null(find("CardInfo"));
    }

    [Fact]
    public void saving_stores_the_equipped_cards_after_a_removal_and_goes_to_the_lobby()
    {
        deck("mob", 0, 1);
        Program.start(2);
        // removing the warrior leaves mob 1 in slot 0 with a total of 1
        run("click DeckCard(Clone)#12", "click RemoveButton", "click SaveButton");
        Assert.Equal((1, 1), (PlayerPrefs.GetInt("totalEquippedCardmob"), PlayerPrefs.GetInt("equippedCardmob0")));
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
    }

    [Fact]
    public void an_item_shows_its_price_and_every_prize_once_and_back_hides_it()
    {
        Program.start(3);
        // opening, closing and reopening must not list the prizes twice
        run("click ShopItem(Clone)#2", "click BackButton", "click ShopItem(Clone)#2");
        Assert.Equal(("MysteryPack", "300", "5"), (get<Text>("ItemName").text, get<Text>("PriceCoin").text, get<Text>("PriceRuby").text));
        Assert.Equal(10, find("PrizeShowList").transform.childCount);
        Assert.Equal("CoFrame", find("PrizeShowList").transform.GetChild(9).GetComponent<Image>().sprite.name);
        run("click BackButton");
        Assert.Null(find("Description"));
        Assert.NotNull(find("MainInfo"));
    }

    [Fact]
    public void buying_draws_the_prizes_marks_them_owned_and_takes_the_price_and_closing_clears_them()
    {
        PlayerPrefs.SetInt("coin", 1000);
        PlayerPrefs.SetInt("ruby", 10);
        Program.start(3);
        run("click ShopItem(Clone)#2", "click BuyButton");
        Assert.Equal("Buying Confirmation", get<Text>("PopupTitle").text);
        run("click YesButton");
        Assert.Null(find("Popup"));
        PrizeShowUI[] prizes = find("PrizeList").transform.Cast<Transform>().Select(t => t.GetComponent<PrizeShowUI>()).ToArray();
        Assert.Equal(3, prizes.Length);
        foreach (PrizeShowUI prize in prizes)
        {
            string key = prize.mob != null ? "mob" + prize.mob.id : prize.block != null ? "block" + prize.block.id : "co" + prize.co.id;
            Assert.Equal(1, PlayerPrefs.GetInt("ownedCard" + key));
        }
        // the price is taken once: 1000 - 300 coins and 10 - 5 rubies
        Assert.Equal((700, 5), (PlayerPrefs.GetInt("coin"), PlayerPrefs.GetInt("ruby")));
        run("click ClosePrizeButton");
        // closing empties the prize list
        Assert.Equal(0, find("ShopPrizePanel").transform.GetChild(0).GetChild(0).childCount);
    }

    [Fact]
    public void prizes_are_drawn_by_drop_rate()
    {
        PlayerPrefs.SetInt("coin", 1000);
        PlayerPrefs.SetInt("ruby", 10);
        Program.start(3);
        // the second item of the database is the one clicked as ShopItem(Clone)#2
        ShopItem mystery = get<ShopItems>("MainInfo").shopItemDatabase.shopItems[1];
        (mystery.blockPrize, mystery.coPrize) = (new ShopPrize<Block>[0], new ShopPrize<CustomObject>[0]);
        (mystery.mobPrize[0].dropRate, mystery.mobPrize[1].dropRate, mystery.mobPrize[2].dropRate) = (0, 5, 0);
        run("click ShopItem(Clone)#2", "click BuyButton", "click YesButton");
        Assert.All(find("PrizeList").transform.Cast<Transform>(), t => Assert.Equal("Giant", t.GetComponent<PrizeShowUI>().mob.cardName));
    }

    [Fact]
    public void without_enough_currency_nothing_is_bought_and_the_notice_shows_for_a_while()
    {
        // 1000 coins cover the price but no rubies are owned, so the purchase fails
        PlayerPrefs.SetInt("coin", 1000);
        Program.start(3);
        run("click ShopItem(Clone)#2", "click BuyButton", "click YesButton");
        Assert.Null(find("PrizePanel"));
        Assert.Equal("Not enought currency!", get<Text>("NoticeText").text);
        Assert.Equal(1000, PlayerPrefs.GetInt("coin"));
        // the notice hides itself after about 3 s
        run("wait 3");
        Assert.Null(find("Notice"));
    }

    [Fact]
    public void the_shop_goes_back_to_the_lobby_or_to_a_scene_by_index()
    {
        Program.start(3);
        run("click LobbyButton");
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
        Assert.Equal("Click", AudioSceneController.instance.sfxSource.played.Last().name);
        Program.start(3);
        run("click DeckButton");
        Assert.Equal(2, SceneManager.GetActiveScene().buildIndex);
    }
}
