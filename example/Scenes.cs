/*
 * Builds each of the four scenes in code. register gives SceneManager one builder per build index.
 * Each builder makes a fresh Assets, then calls common() for the camera, controller and audio
 * objects, then adds its own canvas UI and components with their inspector fields wired. Prefabs
 * come from World.Prefab and are filled in place, then handed to the components that use them.
 * Objects made with active false start hidden.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Tilemaps;
using UnityEngine.UI;
using static Make;

// the four scenes by build index, as their Unity scene and prefab files would hold them
public static class Scenes
{
    public static void register()
    {
        SceneManager.AddScene(0, lobby);
        SceneManager.AddScene(1, battle);
        SceneManager.AddScene(2, deck);
        SceneManager.AddScene(3, shop);
    }

    // every scene: the camera, the spawner of the persistent controllers, sound, and the canvas
    static GameObject common(Assets assets, bool playMusic)
    {
        // The camera is a root object pulled back to z -10, in front of the 2D scene.
        add<Camera>("Main Camera", null).transform.position = new Vector3(0, 0, -10);
        // The Controller prefab is not placed in the scene. It is only passed to the
        // ControllerSpawner below, carrying DontDestroy, the PlayerPrefs, scene and audio-scene
        // controllers, and two AudioSources.
        GameObject controller = World.Prefab("Controller");
        controller.AddComponent<DontDestroy>();
        controller.AddComponent<PlayerPrefsController>();
        controller.AddComponent<SceneController>();
        AudioSceneController audio = controller.AddComponent<AudioSceneController>();
        (audio.bgmSource, audio.sfxSource, audio.bgm) = (controller.AddComponent<AudioSource>(), controller.AddComponent<AudioSource>(), clip("Bgm"));
        add<ControllerSpawner>("ControllerSpawner", null).controllerObj = controller;
        add<AudioController>("AudioController", null).audioClips = assets.sounds;
        // playMusic is true for the lobby, deck and shop scenes, and false for battle.
        add<BgmPlayer>("BgmPlayer", null).playOnStart = playMusic;
        // The returned root Canvas is the parent of every UI object the scene builders add.
        return obj("Canvas");
    }

    static void currency(GameObject canvas)
    {
        // Lobby, shop and battle add these currency texts; deck does not.
        CurrencyController currency = add<CurrencyController>("Currency", canvas);
        (currency.coinText, currency.rubyText) = (text("CoinText", canvas), text("RubyText", canvas));
    }

    static void devTool(GameObject canvas)
    {
        DevTool dev = add<DevTool>("DevTool", canvas);
        // The dev button toggles the panel and is made draggable through UIDrag with isButton set.
        button("DevButton", canvas, dev.showOrHidePanel).gameObject.AddComponent<UIDrag>().isButton = true;
        // Both dev panels start hidden. The battle panel sits inside the main panel, so it can
        // only show while the main panel is active.
        dev.mainPanel = obj("DevPanel", canvas, false);
        button("AddCurrencyButton", dev.mainPanel, () => dev.addExtraCurrency(10000));
        dev.gcPanel = obj("DevBattlePanel", dev.mainPanel, false);
        button("EnemyModeButton", dev.gcPanel, dev.setEnemyMode);
        button("AIPlayButton", dev.gcPanel, dev.disableAIPlay);
        // The juice speed slider goes up to 5 and both spawn delay sliders up to 10. Each passes
        // the slider itself to its DevTool handler.
        slider("AIJuiceSpeedSlider", dev.gcPanel, 5, dev.changeAIJuiceSpeed);
        slider("AIMinSpawnDelaySlider", dev.gcPanel, 10, dev.changeAIMinSpawnDelay);
        slider("AIMaxSpawnDelaySlider", dev.gcPanel, 10, dev.changeAIMaxSpawnDelay);
    }

    static void lobby()
    {
        var assets = new Assets();
        GameObject canvas = common(assets, true);
        currency(canvas);
        devTool(canvas);
        // Scene moves in the lobby go through a ShopController named SceneMover: 2 is the deck
        // scene and 3 the shop, as registered above.
        ShopController mover = add<ShopController>("SceneMover", canvas);
        button("DeckButton", canvas, () => mover.moveScene(2));
        button("ShopButton", canvas, () => mover.moveScene(3));
        // The help panel starts hidden; HelpButton calls its setActive.
        SetActive help = add<SetActive>("HelpPanel", canvas, false);
        text("HelpText", help.gameObject, "Buy cards in the shop, equip them in the deck, then pick a stage and a level.");
        button("HelpButton", canvas, help.setActive);

        LevelController levels = add<LevelController>("LevelController", canvas);
        (levels.stageDatabase, levels.stageList) = (assets.stages, obj("StageList", canvas).transform);
        // The StageSelect prefab has a background, artwork and title, a Lock image hidden at
        // first, and a Button that calls its onClick.
        levels.stageSelectObj = World.Prefab("StageSelect");
        StageSelectUI stageUI = levels.stageSelectObj.AddComponent<StageSelectUI>();
        (stageUI.bg, stageUI.artwork, stageUI.titleText) = (image("Bg", stageUI.gameObject), image("Artwork", stageUI.gameObject), text("Title", stageUI.gameObject));
        stageUI.lockImg = image("Lock", stageUI.gameObject, sprite("Lock"), false).gameObject;
        stageUI.gameObject.AddComponent<Button>().onClick.AddListener(stageUI.onClick);
        // StagePanel starts hidden and receives the stageData array that Assets built, one entry
        // per stage.
        StagePanel panel = levels.stagePanel = add<StagePanel>("StagePanel", canvas, false);
        (panel.stageData, panel.stageNameText) = (assets.stageData, text("StageName", panel.gameObject));
        for (int level = 1; level <= 3; level++)
        {
            // chosen copies the loop variable. A for loop's variable is shared by all iterations,
            // so capturing level itself would make every button pass 4 once the loop ends.
            int chosen = level;
            panel.allLevelSelectUI.Add(button("Level" + level + "Button", panel.gameObject, () => panel.selectLevel(chosen)).gameObject);
        }
        button("CloseStageButton", panel.gameObject, panel.closePanel);
    }

    static void deck()
    {
        var assets = new Assets();
        GameObject canvas = common(assets, true);
        // The deck controller gets the three card databases, equip limits of 4 mob, 4 block and 3
        // custom object cards, and a list parent for each group.
        DeckController dc = add<DeckController>("DeckController", canvas);
        (dc.mobDatabase, dc.blockDatabase, dc.coDatabase) = (assets.mobs, assets.blocks, assets.customObjects);
        (dc.maxEquippedMobCard, dc.maxEquippedBlockCard, dc.maxEquippedCoCard) = (4, 4, 3);
        (dc.ownedCardList, dc.equippedMobCardList) = (obj("OwnedCards", canvas).transform, obj("EquippedMobs", canvas).transform);
        (dc.equippedBlockCardList, dc.equippedCoCardList) = (obj("EquippedBlocks", canvas).transform, obj("EquippedCustomObjects", canvas).transform);
        dc.cardOptionParent = obj("CardOptionParent", canvas).transform;

        // The DeckCard prefab's own Image is its frame, switched among assets.frames. Its cost and
        // amount parents and its fade overlay start hidden, and a click calls onClick.
        dc.cardObj = World.Prefab("DeckCard");
        DeckCardDrag card = dc.cardObj.AddComponent<DeckCardDrag>();
        (card.frame, card.frameSprites, card.artwork) = (dc.cardObj.AddComponent<Image>(), assets.frames, image("Artwork", dc.cardObj));
        (card.costText, card.amountText) = (text("Cost", obj("CostParent", dc.cardObj, false)), text("Amount", obj("AmountParent", dc.cardObj, false)));
        card.fadeImg = image("Fade", dc.cardObj, sprite("Fade"), false).gameObject;
        dc.cardObj.AddComponent<Button>().onClick.AddListener(card.onClick);

        dc.cardOptionObj = World.Prefab("CardOption");
        DeckCardOption option = dc.cardOptionObj.AddComponent<DeckCardOption>();
        option.selectButton = button("SelectButton", dc.cardOptionObj, option.addCard).gameObject;
        option.infoButton = button("InfoButton", dc.cardOptionObj, option.checkCardInfo).gameObject;
        option.removeButton = button("RemoveButton", dc.cardOptionObj, option.removeCard).gameObject;
        // The CardOption prefab's three buttons all start hidden.
        foreach (GameObject b in new[] { option.selectButton, option.infoButton, option.removeButton }) b.SetActive(false);

        // CardInfoPanel keeps its content in a hidden CardInfo child, closed by CloseInfoButton,
        // and gets the same frame sprites as the cards.
        CardInfoPanel info = dc.cardInfoPanel = add<CardInfoPanel>("CardInfoPanel", canvas);
        info.mainPanel = obj("CardInfo", info.gameObject, false);
        (info.frameImg, info.frameSprites, info.artworkImg) = (image("Frame", info.mainPanel), assets.frames, image("Artwork", info.mainPanel));
        (info.cardNameText, info.descText) = (text("CardName", info.mainPanel), text("Description", info.mainPanel));
        button("CloseInfoButton", info.mainPanel, info.hidePanel);
        button("SaveButton", canvas, dc.goToLobby);
    }

    static void shop()
    {
        var assets = new Assets();
        GameObject canvas = common(assets, true);
        currency(canvas);
        // The shop's ShopController serves both the lobby and deck buttons, and holds the
        // description and notice panels set below.
        ShopController shop = add<ShopController>("ShopController", canvas);
        button("LobbyButton", canvas, shop.goToLobby);
        button("DeckButton", canvas, () => shop.moveScene(2));

        // One PrizeShow prefab, whose own Image is the frame and which has an Artwork child, is
        // given to both the description panel and the prize panel.
        GameObject prizeShow = World.Prefab("PrizeShow");
        PrizeShowUI prizeUI = prizeShow.AddComponent<PrizeShowUI>();
        (prizeUI.frame, prizeUI.frameSprites, prizeUI.artwork) = (prizeShow.AddComponent<Image>(), assets.frames, image("Artwork", prizeShow));

        // ShopItems gets the item database and the ShopItemList parent, a child of MainInfo. The
        // ShopItem prefab has one image and a button that calls checkItem.
        ShopItems items = add<ShopItems>("MainInfo", canvas);
        (items.shopItemDatabase, items.shopItemList) = (assets.shopItems, obj("ShopItemList", items.gameObject).transform);
        items.shopItemObj = World.Prefab("ShopItem");
        ShopItemUI itemUI = items.shopItemObj.AddComponent<ShopItemUI>();
        itemUI.images = new[] { image("ItemImage", items.shopItemObj) };
        items.shopItemObj.AddComponent<Button>().onClick.AddListener(itemUI.checkItem);

        // ShopDescPanel gets MainInfo as mainInfoParent. Its own content, with name, text, prices,
        // prize list and the Buy and Back buttons, sits in a hidden Description child.
        ShopDescPanel desc = shop.shopDescPanel = add<ShopDescPanel>("ShopDescPanel", canvas);
        (desc.mainInfoParent, desc.descParent, desc.prizeShowObj) = (items.gameObject, obj("Description", desc.gameObject, false), prizeShow);
        (desc.itemImages, desc.itemName, desc.description) = (new[] { image("DescImage", desc.descParent) }, text("ItemName", desc.descParent), text("ItemDescription", desc.descParent));
        (desc.priceCoinText, desc.priceRubyText) = (text("PriceCoin", desc.descParent), text("PriceRuby", desc.descParent));
        desc.prizeShowList = obj("PrizeShowList", desc.descParent).transform;
        button("BuyButton", desc.descParent, desc.showPopup);
        button("BackButton", desc.descParent, desc.hideDescription);

        ShopPopup popup = desc.popup = add<ShopPopup>("ShopPopup", canvas);
        popup.mainPanel = obj("Popup", popup.gameObject, false);
        (popup.titleText, popup.descriptionText) = (text("PopupTitle", popup.mainPanel), text("PopupDescription", popup.mainPanel));
        ShopPrizePanel prizePanel = desc.prizePanel = add<ShopPrizePanel>("ShopPrizePanel", canvas);
        // Yes runs popupYes and then the prize panel's showPanel, in that order.
        button("YesButton", popup.mainPanel, popup.popupYes, prizePanel.showPanel);
        button("NoButton", popup.mainPanel, popup.popupNo);
        prizePanel.mainPanel = obj("PrizePanel", prizePanel.gameObject, false);
        (prizePanel.prizeList, prizePanel.prizeShowObj) = (obj("PrizeList", prizePanel.mainPanel).transform, prizeShow);
        button("ClosePrizeButton", prizePanel.mainPanel, prizePanel.hidePanel);

        // The notice panel's text lives in a hidden Notice child.
        ShopNoticePanel notice = shop.shopNoticePanel = add<ShopNoticePanel>("ShopNoticePanel", canvas);
        notice.mainPanel = obj("Notice", notice.gameObject, false);
        notice.noticeText = text("NoticeText", notice.mainPanel);
    }

    static void battle()
    {
        var assets = new Assets();
        // Battle passes false, so BgmPlayer is not set to play on start here.
        GameObject canvas = common(assets, false);
        currency(canvas);
        devTool(canvas);

        // The grid holds two tilemaps and the placement bounds: x from -6 to 6, y from -3 to 3,
        // and limitPlacePosX 0.
        MapSetting map = add<MapSetting>("Grid", null);
        (map.worldTilemap, map.floorTilemap, map.worldTile) = (add<Tilemap>("WorldTilemap", map.gameObject), add<Tilemap>("FloorTilemap", map.gameObject), assets.worldTile);
        (map.minPlacePosX, map.maxPlacePosX, map.minPlacePosY, map.maxPlacePosY, map.limitPlacePosX) = (-6, 6, -3, 3, 0);

        // The battle numbers are maxJuice 10 filled at juiceSpeed 1, maxHealth 10 and maxBanana 3.
        GameController gc = add<GameController>("GameController", null);
        (gc.mobDatabase, gc.blockDatabase, gc.customObjectDatabase, gc.mapSetting) = (assets.mobs, assets.blocks, assets.customObjects, map);
        (gc.maxJuice, gc.juiceSpeed, gc.maxHealth, gc.maxBanana) = (10, 1, 10, 3);
        (gc.juiceSlider, gc.healthSlider) = (slider("JuiceSlider", canvas, 1), slider("HealthSlider", canvas, 1));
        gc.bananaImage = add<BananaImage>("BananaImage", canvas);
        // Three banana images, matching maxBanana 3.
        for (int i = 0; i < 3; i++) gc.bananaImage.bananaImg.Add(image("BananaImg" + i, gc.bananaImage.gameObject, sprite("Banana")));
        gc.resultPanel = obj("Result", canvas, false);
        gc.resultText = text("ResultText", gc.resultPanel);
        gc.cardDragManager = add<CardDragManager>("CardDragManager", canvas);

        // The Card prefab gets an Artwork child and three slot sprites in mob, block, custom
        // object order. A click calls selectSlot.
        gc.cardObj = World.Prefab("Card");
        CardDrag card = gc.cardObj.AddComponent<CardDrag>();
        gc.cardObj.AddComponent<Image>();
        (card.artwork, card.slotColor) = (image("Artwork", gc.cardObj), new[] { sprite("MobSlot"), sprite("BlockSlot"), sprite("CoSlot") });
        gc.cardObj.AddComponent<Button>().onClick.AddListener(card.selectSlot);
        gc.slotSelectMark = World.Prefab("SlotMark");
        // Next come four mob, two block and three custom object slots. Each group's first offset
        // places it after the one before.
        gc.slotSelectMark.AddComponent<Image>().sprite = sprite("SlotMark");
        (gc.mobCardSlots, gc.blockCardSlots, gc.coCardSlots) = (slots("MobSlot", 4, canvas, 0), slots("BlockSlot", 2, canvas, 4), slots("CoSlot", 3, canvas, 6));

        // TileChecker starts inactive and not checking, with the Mark prefab to show.
        // GameController holds its GameObject.
        TileChecker checker = add<TileChecker>("TileChecker", null, false);
        (checker.isChecking, checker.markObj, gc.tileChecker) = (false, World.Prefab("Mark"), checker.gameObject);

        // The AI side fills juice at 0.5 and spawns every 3 to 6, placing mobs at x 2 to 4 and y
        // -3 to 3. Its bonuses are what GameController pays the player at the end: 100 coins and 2
        // rubies on a win, 20 coins on a loss.
        AIPlaySystem ai = gc.aiPlaySystem = add<AIPlaySystem>("AIPlaySystem", null);
        (ai.stageDatabase, ai.stageData, ai.bananaObj, ai.maxBanana) = (assets.stages, assets.stageData, assets.banana, 3);
        // The AI banana spawn points are root objects at x 7 on rows -2, 0 and 2, facing the
        // player's bananas placed at x -7 on the same rows.
        ai.bananaSpawnPos = new[] { -2, 0, 2 }.Select(y => obj("AIBananaPos", null, true, 7, y).transform).ToArray();
        (ai.maxJuice, ai.juiceSpeed, ai.minSpawnDelay, ai.maxSpawnDelay) = (10, 0.5f, 3, 6);
        (ai.minMobPlaceX, ai.maxMobPlaceX, ai.minMobPlaceY, ai.maxMobPlaceY) = (2, 4, -3, 3);
        (ai.maxHealth, ai.healthSlider) = (10, slider("AIHealthSlider", canvas, 1));
        (ai.winCoinBonus, ai.winRubyBonus, ai.lostCoinBonus, ai.lostRubyBonus) = (100, 2, 20, 0);

        foreach (int y in new[] { -2, 0, 2 }) Object.Instantiate(assets.banana, new Vector3(-7, y), Quaternion.identity).name = "PlayerBanana";
        // A tall 1 by 20 trigger zone stands at each end: x -8 for the player, with playerZone
        // true, and x 8 for the AI.
        foreach (var (name, x) in new[] { ("PlayerZone", -8), ("AIZone", 8) })
        {
            DestroyZone zone = add<DestroyZone>(name, null);
            (zone.playerZone, zone.transform.position) = (x < 0, new Vector3(x, 0));
            box(zone.gameObject, 1, 20, true);
        }
    }

    // a card slot: its placeholder image with the fill child, and the cost and item-count texts under their parents
    static CardSlot[] slots(string name, int count, GameObject canvas, int first) => Enumerable.Range(0, count).Select(i =>
    {
        CardSlot slot = add<CardSlot>(name + i, canvas);
        // Slots sit in one row, 150 apart from 200 and all at y 100. Mob slots fall at 200 to 650,
        // block slots at 800 and 950, and custom object slots at 1100, 1250 and 1400.
        slot.transform.position = new Vector3(200 + 150 * (first + i), 100);
        // The placeholder image starts hidden with an empty Fill image under it; the cost and
        // count parents also start hidden.
        slot.placeholderImg = image("Placeholder", slot.gameObject, null, false);
        image("Fill", slot.placeholderImg.gameObject);
        (slot.costText, slot.itemCountText) = (text("Cost", obj("CostParent", slot.gameObject, false)), text("Count", obj("CountParent", slot.gameObject, false)));
        return slot;
    }).ToArray();
}
