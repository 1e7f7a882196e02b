// Builds, in code, the scene and the prefabs the game's scripts expect.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Builds the whole game world in code with one Build call. BuildAssets first creates shared
/// sprites and registers prefabs and numbered models. Build then makes each scene root with its
/// children and components, sets the fields the game scripts read, and activates every root at the
/// end. Parentless objects go into Roots and stay inactive until that last step, so nothing under
/// them is active in the hierarchy while references are still being wired. Clicks are wired through
/// On, whose listeners run in argument order. Small helpers make labels, buttons, menu switches,
/// outfit item cells and score cards with fixed child names.
/// </summary>
public static class Scene
{
    /// <summary>
    /// Used both as the registered name of the player prefab and as CSGameManager.choose_character.
    /// </summary>
    public const string PlayerName = "Kirara";

    /// <summary>
    /// Parallel to the three arrays below: entry i of each belongs to character i, and i is also
    /// that character's Charactor_Index and Face_Index.
    /// </summary>
    static readonly string[] Characters = { "Akane", "Erisa", "Hinada", "Merina", "Mizuki", "Satsuki", "Tsubasa" };
    /// <summary>
    /// Index into the 16 hair buttons; character 1, for example, uses hairs[5].
    /// </summary>
    static readonly int[] CharacterHair = { 0, 5, 2, 3, 6, 1, 4 };
    /// <summary>
    /// Index into the 39 cloth buttons; character 0 gets cloths[37], which the naming in Build
    /// turns into item CH00BI26.
    /// </summary>
    static readonly int[] CharacterCloth = { 37, 17, 36, 35, 18, 38, 16 };
    /// <summary>
    /// Hat index, where -1 means no hat. Build adds 1 to pick from hats, whose slot 0 is the no-hat
    /// item. So -1 gives hats[0], and character 4's value 1 gives hats[2], the CH00HA02 item with
    /// Hat_index 1.
    /// </summary>
    static readonly int[] CharacterHat = { -1, -1, -1, -1, 1, -1, -1 };

    /// <summary>
    /// Every parentless object made by Obj, in creation order. The list is cleared at each Build,
    /// activated at its end and searched first by Host.FindAny.
    /// </summary>
    public static readonly List<GameObject> Roots = new List<GameObject>();

    /// <summary>
    /// One instance of each state sprite, shared by every outfit item button and by the language
    /// buttons.
    /// </summary>
    static Sprite s_Choosed, s_UnChoosed, s_Lock, s_Unlock;

    /// <summary>
    /// Parts of one outfit item cell as made by Item, copied field by field into that item's button
    /// script.
    /// </summary>
    class ItemParts
    {
        public Button Button;
        public GameObject Name, Cost, MoneyPanel, Equip, Picture;
    }

    public static void Build()
    {
        // Clearing stops a second Build from activating or searching the roots of an earlier one.
        Roots.Clear();
        s_Choosed = new Sprite { name = "Choosed" };
        s_UnChoosed = new Sprite { name = "UnChoosed" };
        s_Lock = new Sprite { name = "Lock" };
        s_Unlock = new Sprite { name = "Unlock" };
        // Assets are registered before any scene object exists.
        BuildAssets();

        var camera = Obj("Main Camera", null);
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        camera.transform.position = new Vector3(0, 1.3f, -4);

        var manager = Obj("GameManager", null);
        var game = manager.AddComponent<CSGameManager>();
        manager.AddComponent<CSDataCenterScript>();
        manager.AddComponent<CSHeartCount>();
        manager.AddComponent<CSPlayMode>();
        var panelControl = manager.AddComponent<CSUIPanelControl>();

        var audio = Obj("AudioManager", null);
        var audioManager = audio.AddComponent<CSAudioManager>();
        // Clips names these Music0..Music3 with length 120 and Sound0..Sound27 with length 1.
        audioManager.m_MusicList = Clips("Music", 4, 120);
        audioManager.m_SoundList = Clips("Sound", 28, 1);

        var uiRoot = Obj("UI Root", null);
        var anchor = Obj("Anchor", uiRoot).AddComponent<UIAnchor>();
        panelControl.AnchorRoot = anchor.gameObject;
        var fadeObj = Obj("FadePanel", uiRoot);
        var fade = fadeObj.AddComponent<CSFadeSystemScript>();
        fade.m_MyPanel = fadeObj.AddComponent<UIPanel>();
        fade.m_FadeObj = Obj("FadeSprite", fadeObj).AddComponent<UISprite>();
        fade.m_ScreenSizeObj = Obj("ScreenSize", fadeObj).AddComponent<UISprite>();
        // Takes Screen.width and Screen.height as they are at build time.
        fade.m_ScreenSizeObj.width = Screen.width;
        fade.m_ScreenSizeObj.height = Screen.height;
        var copyRight = Obj("CopyRightLabel", uiRoot);
        copyRight.AddComponent<UILabel>().text = "(C) Kirara Hammer Throw";
        var recordObj = Obj("RecordPanel", uiRoot);
        var record = recordObj.AddComponent<CSRecordPanelScript>();
        record.m_AnchorRoot = recordObj.AddComponent<UIAnchor>();
        record.m_HighScoreLabel = Obj("HighScore", recordObj).AddComponent<UILabel>();
        record.m_FirstScoreLabel = Obj("FirstScore", recordObj).AddComponent<UILabel>();
        record.m_SecondScoreLabel = Obj("SecondScore", recordObj).AddComponent<UILabel>();

        var world = Obj("World", null);
        var ground = Obj("Ground_60d", world);
        ground.transform.localScale = new Vector3(0, 145, 1);
        var backPlay = Obj("BackGround_Play", world);
        var backWin = Obj("BackGround_Win", world);
        backWin.SetActive(false);
        var backFly = Obj("Background_FlyHammer", world);
        backFly.SetActive(false);
        var hitTrigger = Obj("BallOnGroundTrigger", world);
        var groundBox = hitTrigger.AddComponent<BoxCollider>();
        // A 4000 by 1 by 4000 box centred half a unit down has its top face at y = 0 and reaches
        // 2000 units each way from the origin.
        groundBox.center = new Vector3(0, -0.5f, 0);
        groundBox.size = new Vector3(4000, 1, 4000);

        // Each dialog panel starts at anchored (1500, 5), the same spot the IAP warning close
        // button moves its panel back to.
        var dialogs = Obj("DialogCanvas", null, true);
        foreach (string dialog in new[] { "PurchasePanel", "GoToCoinMarketPanel", "GoToCharactorPanel", "HeartToCoinMarketPanel" })
        {
            var panel = Obj(dialog, dialogs, true, 1500, 5);
            // Replace removes every "Panel" in the name: PurchasePanel yields PurchaseYes and
            // PurchaseNo, and HeartToCoinMarketPanel yields HeartToCoinMarketYes and
            // HeartToCoinMarketNo.
            string prefix = dialog.Replace("Panel", "");
            if (dialog == "PurchasePanel")
            {
                // Only the purchase dialog gets name and coin labels.
                Label("PurchasePanelName", panel, "");
                Label("PurchaseCoin", panel, "");
            }
            Button(prefix + "Yes", panel);
            Button(prefix + "No", panel);
        }
        var iapWarningObj = Obj("IAPWarningPanel", dialogs, true, 1500, 5);
        var iapWarning = iapWarningObj.AddComponent<IAPWarningPanel>();
        Label("IAPWarningText", iapWarningObj, "In-app purchase is not available on this device.");
        // The close button leaves the panel active and only moves it back to (1500, 5).
        On(Button("IAPWarningCloseButton", iapWarningObj), () => ((RectTransform)iapWarningObj.transform).anchoredPosition = new Vector2(1500, 5));

        var locCanvas = Obj("LocaliztionCanvas", null, true, 0, 2000);
        Label("StartText", locCanvas, "", true);
        var langButton = Button("LanguageButton", locCanvas);
        var goToLanguage = langButton.gameObject.AddComponent<GoToLanguage>();
        // The language panel is itself a button whose click closes the language area, as the close
        // button does; it starts inactive.
        goToLanguage.Panel = Button("LanguagePanel", locCanvas).gameObject;
        goToLanguage.Panel.SetActive(false);
        goToLanguage.BtnArea = Obj("LanguageBtnArea", locCanvas, true, 15, 2000);
        var chinese = Button("ChineseButton", goToLanguage.BtnArea);
        var english = Button("EnglishButton", goToLanguage.BtnArea);
        var simplified = Button("SimplifiedChineseButton", goToLanguage.BtnArea);
        var langClose = Button("LanguageCloseButton", goToLanguage.BtnArea);
        On(langButton, goToLanguage.showBtnArea);
        On(goToLanguage.Panel.GetComponent<Button>(), goToLanguage.closeBtnArea);
        On(langClose, goToLanguage.closeBtnArea);
        var warningObj = Obj("WarningPanel", locCanvas, true);
        var warning = warningObj.AddComponent<WarningPanel>();
        Label("WarningText", warningObj, "", true);
        On(Button("WarningConfirmButton", warningObj), warning.Confirm);

        var topCanvas = Obj("TopUICanvas", null, true, 0, 2000);
        var topPanel = Obj("TopPanel", topCanvas, true, 8, 578.6f);
        var money = Label("MoneyCount", topPanel, "0").gameObject;
        money.AddComponent<Animator>();
        var storeButton = Button("CoinStoreButton", topPanel);
        var life = Label("Life", topPanel, "").gameObject;
        life.AddComponent<Animator>();
        life.AddComponent<LifeShow>();
        // Two LifeShow labels: Life keeps the default settings, and LifeTime has time set to true.
        Label("LifeTime", topPanel, "").gameObject.AddComponent<LifeShow>().time = true;
        var buyHeartButton = Button("BuyHeartButton", topPanel);
        var buyHeart = buyHeartButton.gameObject.AddComponent<BuyHeart>();
        buyHeart.m_IAPWarningPanel = iapWarning;
        On(buyHeartButton, buyHeart.AskBuy);
        Label("RecoverHeartText", topPanel, "", true);
        var soundButton = Button("SoundButton", topPanel);
        var soundOption = soundButton.gameObject.AddComponent<SoundOption>();
        soundOption.TurnOff = Obj("SoundOff", soundButton.gameObject, true);
        soundOption.TurnOff.SetActive(false);
        // Listeners run in argument order, so ControlSound acts before ButtonSound plays.
        On(soundButton, soundOption.ControlSound, soundButton.gameObject.AddComponent<CSButtonSound>().ButtonSound);

        // Menu and the outfit, character and store menus start at anchored x 1500, while HomeMenu
        // sits at the origin of Menu.
        var menu = Obj("Menu", null, true, 1500, 0);
        var home = Obj("HomeMenu", menu, true);
        var outfitMenu = Obj("OutfitMenu", menu, true, 1500, 0);
        var charMenu = Obj("CharactorMenu", menu, true, 1500, 0);
        var storeMenu = Obj("CoinStoreMenu", menu, true, 1500, 0);

        var playButton = Button("PlayButton", home);
        var play = playButton.gameObject.AddComponent<PlayButton>();
        play.MenuUI = menu;
        play.m_IAPWarningPanel = iapWarning;
        On(playButton, play.StartGame);

        var infoButton = Button("InfoButton", home);
        var infoObj = Obj("InfoPanel", home, true);
        infoObj.AddComponent<Animator>();
        var info = infoObj.AddComponent<InfoPanel>();
        On(infoButton, info.InfoPanelIn);
        On(Button("InfoCloseButton", infoObj), info.InfoPanelOut);

        var dressButton = Button("DressButton", home);
        dressButton.gameObject.AddComponent<Animator>();
        // DressingPanel is a separate root outside Menu. Both dress scripts get the same panel,
        // room and play button, so entering and leaving the dressing room switch the same objects.
        // The room and the back button start inactive.
        var dressingPanel = Obj("DressingPanel", null, true);
        var dressingRoom = Obj("DressingRoom", home, true);
        dressingRoom.SetActive(false);
        var dressBackButton = Button("DressingBackButton", home);
        var goToDress = dressButton.gameObject.AddComponent<GoToDressButton>();
        goToDress.DressingPanel = dressingPanel;
        goToDress.DressingRoom = dressingRoom;
        goToDress.playButton = playButton.gameObject;
        goToDress.backButton = dressBackButton.gameObject;
        var dressBack = dressBackButton.gameObject.AddComponent<DressingPanelBack>();
        dressBack.DressingPanel = dressingPanel;
        dressBack.DressingRoom = dressingRoom;
        dressBack.playButton = playButton.gameObject;
        dressBack.GoToDressButton = dressButton.gameObject;
        dressBackButton.gameObject.SetActive(false);
        // Each click of the dress button runs ShowDressing before ChangeCloth.
        On(dressButton, goToDress.ShowDressing, goToDress.ChangeCloth);
        On(dressBackButton, dressBack.Back);

        var downObj = Obj("DownButtonArea", outfitMenu, true);
        downObj.AddComponent<Animator>();
        var down = downObj.AddComponent<DownButtonArea>();
        var scrollObj = Obj("ScrollMenu", outfitMenu, true, 400, 0);
        scrollObj.AddComponent<Animator>();
        var scroll = scrollObj.AddComponent<ScrollMenu>();
        var popUp = scrollObj.AddComponent<PoPupMenu>();
        popUp.ScrollMenuBG = Obj("ScrollMenuBG", scrollObj, true);
        popUp.ScrollMenuBG.AddComponent<Image>();
        popUp.HairMenu = Obj("HairMenu", scrollObj, true);
        popUp.ClothMenu = Obj("ClothMenu", scrollObj, true);
        popUp.AccessoryMenu = Obj("AccessoryMenu", scrollObj, true);
        // Each tab focuses itself, opens its own category list through the matching PoPupMenu
        // method, then slides the scroll menu in.
        down.Hair = Tab("Hair", downObj, popUp.HairMenuPopUp, scroll);
        down.Clothes = Tab("Cloth", downObj, popUp.ClothMenuPopUp, scroll);
        down.Hats = Tab("Accessory", downObj, popUp.AccessoryMenuPopUp, scroll);

        // Hair buttons are named CH00H001 to CH00H016 and get Hair_index 0 to 15.
        var hairs = new ChangeHairButton[16];
        for (int i = 0; i < hairs.Length; i++)
        {
            var p = Item("CH00H0" + (i + 1).ToString("00"), popUp.HairMenu, "Hair");
            var h = p.Button.gameObject.AddComponent<ChangeHairButton>();
            h.Hair_index = i;
            h.NameText = p.Name;
            h.CostText = p.Cost;
            h.MoneyPanel = p.MoneyPanel;
            h.Equip = p.Equip;
            h.OutfitPicture = p.Picture;
            h.ChoosedSprite = s_Choosed;
            h.UnChoosedSprite = s_UnChoosed;
            h.LockSprite = s_Lock;
            h.UnlockSprite = s_Unlock;
            On(p.Button, h.ChangeHairIndex);
            hairs[i] = h;
        }
        var cloths = new ChangeClothButton[39];
        for (int i = 0; i < cloths.Length; i++)
        {
            // The index is rotated by 11 for the name: Cloth_index 0..10 get CH00BI28..CH00BI38,
            // and 11..38 get CH00BI00..CH00BI27, so each of the 39 numbers is used once.
            var p = Item("CH00BI" + (i >= 11 ? i - 11 : i + 28).ToString("00"), popUp.ClothMenu, "Cloth");
            var c = p.Button.gameObject.AddComponent<ChangeClothButton>();
            c.Cloth_index = i;
            c.NameText = p.Name;
            c.CostText = p.Cost;
            c.MoneyPanel = p.MoneyPanel;
            c.Equip = p.Equip;
            c.OutfitPicture = p.Picture;
            c.ChoosedSprite = s_Choosed;
            c.UnChoosedSprite = s_UnChoosed;
            c.LockSprite = s_Lock;
            c.UnlockSprite = s_Unlock;
            On(p.Button, c.ChangeClothIndex);
            cloths[i] = c;
        }
        var hats = new ChangeHatButton[15];
        for (int i = 0; i < hats.Length; i++)
        {
            // Slot 0 is the no-hat item with Hat_index 99, wired to NoEquip. Slots 1..14 are
            // CH00HA01..CH00HA14 with Hat_index 0..13, wired to ChangeHatIndex.
            int index = i == 0 ? 99 : i - 1;
            var p = Item(i == 0 ? "Nohat" : "CH00HA" + i.ToString("00"), popUp.AccessoryMenu, "Hat");
            var h = p.Button.gameObject.AddComponent<ChangeHatButton>();
            h.Hat_index = index;
            h.NameText = p.Name;
            h.CostText = p.Cost;
            h.MoneyPanel = p.MoneyPanel;
            h.Equip = p.Equip;
            h.OutfitPicture = p.Picture;
            h.ChoosedSprite = s_Choosed;
            h.UnChoosedSprite = s_UnChoosed;
            h.LockSprite = s_Lock;
            h.UnlockSprite = s_Unlock;
            On(p.Button, index == 99 ? h.NoEquip : h.ChangeHatIndex);
            hats[i] = h;
        }

        var outfitBackButton = Button("OutfitBackButton", outfitMenu);
        outfitBackButton.gameObject.AddComponent<Animator>();
        var outfitBack = outfitBackButton.gameObject.AddComponent<BackButton>();
        var outfitBackUi = MenuSwitch(outfitBackButton, outfitMenu, home);
        // Leaving the outfit menu first switches back to home, then hides the back button, the tab
        // row and the scroll menu.
        On(outfitBackButton, outfitBackUi.currentMenuOut, outfitBackUi.nextMenuIn, outfitBackUi.MenuPosition,
            outfitBack.BackButtonOut, down.DownButtonAreaOut, scroll.ScrollMenuOut);

        var outfitButton = Button("OutfitButton", home);
        var outfitUi = MenuSwitch(outfitButton, home, outfitMenu);
        // The outfit menu is activated before the switch runs. Entering also focuses the Hair tab,
        // closes every category list and reopens the hair list, so each visit starts on hair.
        On(outfitButton, () => outfitMenu.SetActive(true), outfitUi.currentMenuOut, outfitUi.nextMenuIn, outfitUi.OutfitPosition,
            down.DownButtonAreaIn, down.Hair.GetComponent<OutfitMenuBtn>().FocusButton, outfitBack.BackButtonIn, popUp.CloseAll, popUp.HairMenuPopUp, scroll.ScrollMenuIn);

        var characters = new GameObject[Characters.Length];
        for (int i = 0; i < Characters.Length; i++)
        {
            string name = Characters[i];
            var b = Button(name, charMenu);
            var go = b.gameObject;
            go.tag = "Charactor";
            go.AddComponent<Animator>();
            var c = go.AddComponent<ChangeCharactorButton>();
            c.Charactor_Index = i;
            c.Face_Index = i;
            c.Charactor_Name = Label(name + "Name", go, name, true).gameObject;
            c.Charactor_Panel = Label(name + "Panel", go, "").gameObject;
            c.CoinIcon = Obj(name + "Coin", go, true);
            // Default outfit references point at the item buttons chosen through the index tables;
            // the hat lookup uses the +1 offset described at CharacterHat.
            c.Charactor_Hair = hairs[CharacterHair[i]].gameObject;
            c.Charactor_Clothes = cloths[CharacterCloth[i]].gameObject;
            c.Charactor_hat = hats[CharacterHat[i] + 1].gameObject;
            // Five voice clips of length 1.5 for each character, named after the character.
            c.Charactor_Voice = Clips(name + "Voice", 5, 1.5f);
            On(b, c.ChoosedThis);
            characters[i] = go;
        }
        var charBackButton = Button("CharBackButton", charMenu);
        var charBackUi = MenuSwitch(charBackButton, charMenu, home);
        On(charBackButton, charBackUi.currentMenuOut, charBackUi.nextMenuIn, charBackUi.MenuPosition);

        var charButton = Button("CharButton", home);
        // CharButton receives every character button, in Characters order.
        charButton.gameObject.AddComponent<CharButton>().Charactors = characters;
        var charUi = MenuSwitch(charButton, home, charMenu);
        On(charButton, charUi.currentMenuOut, charUi.nextMenuIn, charUi.CharPosition, charButton.GetComponent<CharButton>().ChangeToCurrentChar);

        var buyCoinButton = Button("BuyCoinButton", storeMenu);
        var buyCoin = buyCoinButton.gameObject.AddComponent<IAPBuyCoinBtn>();
        buyCoin.PurchaseItemID = "coin_10000";
        buyCoinButton.gameObject.AddComponent<CSCheckIAPSupported>().m_IAPWarningPanel = iapWarning;
        On(buyCoinButton, buyCoin.purchaseItem);
        var storeBackButton = Button("CoinStoreBackButton", storeMenu);
        var storeBackUi = MenuSwitch(storeBackButton, storeMenu, home);
        On(storeBackButton, storeBackUi.currentMenuOut, storeBackUi.nextMenuIn, storeBackUi.MenuPosition);

        var toStore = storeButton.gameObject.AddComponent<GoToCoinMarket>();
        toStore.CharactorMenu = charMenu;
        toStore.OutfitMenu = outfitMenu;
        toStore.CoinStoreMenu = storeMenu;
        var toStoreUi = MenuSwitch(storeButton, home, storeMenu);
        // Only currentMenuOut of this MenuUI is wired; GoToCoinMarket then runs its own out and in
        // steps, having also been given the character and outfit menus.
        On(storeButton, toStoreUi.currentMenuOut, toStore.currentMenuOut, toStore.nextMenuIn);

        var resultCanvas = Obj("ResultCanvas", null, true);
        var recordPanel = Obj("RecordPanel4.6", resultCanvas, true);
        recordPanel.AddComponent<Animator>();
        // The CSRecordPanelScript made on RecordPanel earlier also gets these Text objects, so it
        // holds both UILabel and Text references.
        record.HighScoreLabel = Label("HighScoreLabel", recordPanel, "").gameObject;
        record.FirstScoreLabel = Label("FirstScoreLabel", recordPanel, "").gameObject;
        record.SecondScoreLabel = Label("SecondScoreLabel", recordPanel, "").gameObject;
        var rewardPanel = Obj("RewardPanel4.6", resultCanvas, true);
        rewardPanel.tag = "RewardPanel";
        rewardPanel.AddComponent<Animator>();
        Label("StageCountLabel", rewardPanel, "");
        Label("StageNumLabel", rewardPanel, "");
        Label("StageScoreLabel", rewardPanel, "");
        // StageTexts starts at anchored (1500, 0) and holds nine localized stage labels plus
        // ThrowText.
        var stageTexts = Obj("StageTexts", resultCanvas, true, 1500, 0);
        foreach (string key in new[] { "1st", "2nd", "3rd" })
        {
            Label(key + "StageThrow", stageTexts, "", true);
            Label(key + "StageCountLabel", stageTexts, "", true);
            Label(key + "StageNumLabel", stageTexts, "", true);
        }
        Label("ThrowText", stageTexts, "", true);
        var finalPanel = Obj("FinalRewardPanel4.6", resultCanvas, true);
        finalPanel.AddComponent<Animator>();
        var showStar = finalPanel.AddComponent<ShowStar>();
        showStar.Star = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            showStar.Star[i] = Obj("Star" + (i + 1), finalPanel, true);
            // Stars and the star effect start inactive.
            showStar.Star[i].SetActive(false);
        }
        showStar.StarEffect = Obj("StarEffect", finalPanel, true);
        showStar.StarEffect.SetActive(false);
        foreach (string key in new[] { "1st", "2nd", "3rd" })
        {
            Label(key + "StageScoreLabel", finalPanel, "").gameObject.AddComponent<Animator>();
        }
        Label("TotalMoney", finalPanel, "0");
        // The retry button sits at anchored (1500, -366) inside the final panel.
        var retry = Button("RetryButton", finalPanel, 1500, -366);
        On(retry, retry.gameObject.AddComponent<ReplayButton>().Replay);
        var videoObj = Obj("WatchVideo", finalPanel, true);
        videoObj.AddComponent<Animator>();
        var video = videoObj.AddComponent<WatchVideoButton>();
        var videoButton = Button("WatchVideoButton", videoObj);
        video.WatchVideoBtn = videoButton.gameObject;
        video.MoneyPanel = Obj("VideoMoneyPanel", videoObj, true);
        video.EarnMoney = Label("EarnMoney", video.MoneyPanel, "0").gameObject;
        On(videoButton, video.WatchVd, video.ShowPanel);
        On(Button("VideoMoneyCloseButton", video.MoneyPanel), video.ClosePanel);
        // The money panel is deactivated only after its label and close button are attached.
        video.MoneyPanel.SetActive(false);

        game.m_CopyRightLabel = copyRight;
        game.m_UIAnchor = anchor;
        game.m_PlayerCam = camera;
        game.m_Ground_60d = ground;
        game.m_BallHitTrigger = hitTrigger;
        game.choose_character = PlayerName;
        game.m_BackGround_Play = backPlay;
        game.m_BackGround_Win = backWin;
        game.m_Background_FlyHammer = backFly;
        game.MenuUi = menu;
        // Four sizes, all zero.
        game.Charactor_Size = new float[4];

        var data = Obj("DataManager", null);
        var dataManager = data.AddComponent<DataManager>();
        // Resources.Load followed by "as TextAsset" yields null when there is no text asset at the
        // path, so any of these fields can be null.
        dataManager.HairDataTextFile = Text("HairData");
        dataManager.ClothDataTextFile = Text("ClothData");
        dataManager.HatDataTextFile = Text("HatData");
        dataManager.CharDataTextFile = Text("CharData");
        dataManager.MoneyDataTextFile = Text("MoneyData");
        // DataManager receives the MoneyCount label made in the top panel.
        dataManager.Money = money;
        var localize = data.AddComponent<uGUILocalize>();
        localize.LanguageTextFile = Text("Language");
        // The button order chinese, english, simplified matches the three listeners below.
        localize.BtnObject = new[] { chinese.gameObject, english.gameObject, simplified.gameObject };
        localize.ChoosedSprite = s_Choosed;
        localize.UnChoosedSprite = s_UnChoosed;
        On(chinese, localize.ToChinese);
        On(english, localize.ToEnglish);
        On(simplified, localize.TosimplifiedChinese);

        var control = Obj("ModuleControl", null);
        control.AddComponent<CSModuleControlScript>();

        // Activating the roots last, in creation order, makes each hierarchy active only after
        // every field and listener above has been set.
        foreach (GameObject root in Roots)
        {
            root.SetActive(true);
        }
    }

    /// <summary>
    /// Asset roots come from Engine.NewAsset instead of Obj, so they are not in Roots and Build
    /// does not activate them; their children come from Obj with a parent.
    /// </summary>
    static void BuildAssets()
    {
        Prefab("LogoPanel");

        var startMenu = Prefab("StartMenu");
        var start = startMenu.AddComponent<CSStartMenu>();
        start.m_Title = Obj("Title", startMenu);
        start.m_Title.AddComponent<UITexture>();
        start.m_Title_CN = new Texture { name = "TitleCN" };
        start.m_Title_EN = new Texture { name = "TitleEN" };
        start.m_Title_CNS = new Texture { name = "TitleCNS" };
        start.Cateye = Obj("Cateye", startMenu);
        start.m_BackGround = Obj("StartBackGround", startMenu);
        start.m_StartButton = Obj("StartButton", startMenu);
        // The start button begins at zero scale.
        start.m_StartButton.transform.localScale = Vector3.zero;
        start.m_StartButton.AddComponent<BoxCollider>();
        start.m_StartButton.AddComponent<StartMenuButton>().ButtonType = StartMenuButton.BUTTON_TYPE.START_GAME;
        start.m_StartText = Obj("StartLabel", start.m_StartButton).AddComponent<UILabel>();

        var fingerMove = Prefab("UIFingerMove");
        var finger = fingerMove.AddComponent<CSFingerMove>();
        // Host.Deliver sends gesture events only while this FingerGesture child is active in the
        // hierarchy.
        finger.m_FingerGesture = Obj("FingerGesture", fingerMove);
        finger.m_EngrySlider = Obj("EnergySlider", fingerMove);
        finger.m_EngrySlider.AddComponent<UISlider>().value = 0;
        var energy = finger.m_EngrySlider.AddComponent<CSEnergyScript>();
        energy.m_EnergyLabel = Obj("EnergyLabel", finger.m_EngrySlider).AddComponent<UILabel>();
        finger.m_UICircleBarPanel = Obj("CircleBarPanel", fingerMove);
        finger.m_UICircleBarPanel.AddComponent<UIAnchor>();
        var circle = Obj("PowerCircle", finger.m_UICircleBarPanel);
        circle.AddComponent<BoxCollider>();
        circle.AddComponent<CSPowerCircle>();
        var roll = Obj("Roll", finger.m_UICircleBarPanel);
        // The roll object is given itself as RollSprite.
        roll.AddComponent<CSRollAnimation>().RollSprite = roll;
        finger.m_InfoBackground = Obj("InfoBackground", fingerMove).AddComponent<UISprite>();
        finger.m_InfoLabelRoot = Obj("InfoLabelRoot", fingerMove);
        finger.m_RoundLabel = Obj("RoundLabel", finger.m_InfoLabelRoot).AddComponent<UILabel>();
        finger.m_RoundLabelNum = Obj("RoundLabelNum", finger.m_InfoLabelRoot).AddComponent<UILabel>();
        finger.m_RoundThrow = Obj("RoundThrow", finger.m_InfoLabelRoot).AddComponent<UILabel>();

        var rewardRoot = Prefab("RewardPanel");
        var reward = rewardRoot.AddComponent<CSRewardPanel>();
        reward.m_ButtonRoot = Obj("ButtonRoot", rewardRoot);
        reward.m_HideButton = Obj("NextButton", rewardRoot);
        reward.m_HideButton.AddComponent<BoxCollider>();
        reward.m_HideButton.AddComponent<CSRewardButton>();
        reward.m_FinalRewardRoot = Obj("FinalRewardRoot", rewardRoot);
        // One normal card, three final-stage cards and one total card, all built by ScoreCard
        // under FinalRewardRoot.
        reward.m_NormalStageReward = ScoreCard("NormalStageReward", reward.m_FinalRewardRoot);
        reward.m_FinalStageReward = new CSRewardStageScoreScript[3];
        for (int i = 0; i < 3; i++)
        {
            reward.m_FinalStageReward[i] = ScoreCard("FinalStage" + (i + 1), reward.m_FinalRewardRoot);
        }
        reward.m_TotalTitle = Obj("TotalTitle", reward.m_FinalRewardRoot);
        reward.m_TotalReward = ScoreCard("TotalReward", reward.m_FinalRewardRoot);
        reward.m_TotalScoreLabel = Obj("TotalScoreLabel", reward.m_FinalRewardRoot).AddComponent<UILabel>();
        reward.m_Stars = new CSRewardShineStarScript[3];
        for (int i = 0; i < 3; i++)
        {
            var star = Obj("RewardStar" + (i + 1), reward.m_FinalRewardRoot);
            var shine = star.AddComponent<CSRewardShineStarScript>();
            shine.m_StarShine = Obj("Shine", star).AddComponent<UISprite>();
            shine.m_Star = Obj("Star", star).AddComponent<UISprite>();
            reward.m_Stars[i] = shine;
        }

        // The Body model is created but not registered; only the player's PartAvatar refers to it.
        var body = Model("Body");
        var player = Prefab(PlayerName);
        player.tag = "Player";
        // Bip001 and Bip001 Head repeat the bone names that Model creates, and the head bone is
        // the one AttachHat gets.
        var hip = Obj("Bip001", player);
        var head = Obj("Bip001 Head", hip);
        var ball = Obj("Ball", player);
        var effect = Obj("RotateEffect", player).AddComponent<ParticleSystem>();
        var effectMax = Obj("RotateEffectMax", player);
        var spline = Obj("EffectSpline", player).AddComponent<UniSplineComponent>();
        spline.points = new[] { new Vector3(0, 1, 0), new Vector3(0.5f, 2, 0), new Vector3(1, 3, 0) };
        var box = player.AddComponent<BoxCollider>();
        // A 0.6 by 1.8 by 0.6 box centred at y 0.9 spans y 0 to 1.8, so it stands on the prefab's
        // origin.
        box.center = new Vector3(0, 0.9f, 0);
        box.size = new Vector3(0.6f, 1.8f, 0.6f);
        player.AddComponent<Animator>();
        var controller = player.AddComponent<CSPlayerControllerScript>();
        controller.m_Ball = ball;
        controller.m_RotateEffect = effect;
        controller.m_RotateEffect_Max = effectMax;
        controller.m_EffectSpline = new[] { spline };
        controller.m_ShowEffectDuration = 0.5f;
        player.AddComponent<PartAvatar>().m_body = new[] { body };
        player.AddComponent<AttachHat>().Hat_Bone = head;

        var hitEffect = Prefab("EffectBallHit");
        var throwBall = Prefab("KiraraThrowball");
        throwBall.AddComponent<Rigidbody>();
        throwBall.AddComponent<BoxCollider>().size = new Vector3(0.3f, 0.3f, 0.3f);
        throwBall.AddComponent<CSHammerEvent>().EffectBallHit = hitEffect;
        var failBall = Prefab("KiraraFailBall");
        failBall.AddComponent<Rigidbody>();
        var failBox = failBall.AddComponent<BoxCollider>();
        failBox.size = new Vector3(0.4f, 0.4f, 0.4f);
        // The fail ball's collider is a trigger, while the thrown ball's collider is solid.
        failBox.isTrigger = true;
        failBall.AddComponent<CSFailHammerEventScript>();
        var flyRoot = Prefab("KiraraFlyHammer");
        var fly = flyRoot.AddComponent<CSFlyHammerScript>();
        fly.m_Hammer = Obj("Hammer", flyRoot);
        fly.m_MaxEffect = Obj("MaxEffect", flyRoot);
        fly.m_MidEffect = Obj("MidEffect", flyRoot);
        fly.m_MinEffect = Obj("MinEffect", flyRoot);
        Prefab("FailHammerHitEffect");
        Prefab("ResultHeart").AddComponent<CSResultEffectSplineScript>();
        Prefab("ResultStar").AddComponent<CSResultEffectSplineScript>();
        Prefab("JumpHeart");

        // Registers H00..H15, B00..B38, F00..F06 and A00..A13 under their folder paths. These
        // counts match the 16 hair buttons, the 39 cloth buttons, the seven characters and the 14
        // hat buttons other than no-hat.
        Models("001_Hair/H", 16);
        Models("004_Body/B", 39);
        Models("03_Face/F", 7);
        Models("002_Hat/A", 14);
    }

    /// <summary>
    /// A parentless object is created inactive and added to Roots, while a child inherits its
    /// activity from its root. x and y apply only when ui is true.
    /// </summary>
    static GameObject Obj(string name, GameObject parent, bool ui = false, float x = 0, float y = 0)
    {
        var go = new GameObject(name);
        if (ui)
        {
            // The RectTransform is added before parenting so that the anchored position set below
            // lands on it.
            go.AddComponent<RectTransform>();
        }
        if (parent == null)
        {
            go.SetActive(false);
            Roots.Add(go);
        }
        else
        {
            // Passing false keeps the new object's zero local position, so it sits at its parent's
            // origin.
            go.transform.SetParent(parent.transform, false);
        }
        if (ui)
        {
            ((RectTransform)go.transform).anchoredPosition = new Vector2(x, y);
        }
        return go;
    }

    static GameObject Prefab(string name)
    {
        var root = Engine.NewAsset(name);
        // The asset is registered under the same name it is created with.
        Engine.RegisterAsset(name, root);
        return root;
    }

    /// <summary>
    /// Builds a root with the bone chain Bip001 then Bip001 Head, a skinned mesh over those two
    /// bones, and a mesh and material named after the model. The caller decides whether to register
    /// it.
    /// </summary>
    static GameObject Model(string name)
    {
        var root = Engine.NewAsset(name);
        var hip = Obj("Bip001", root);
        var head = Obj("Bip001 Head", hip);
        var skin = root.AddComponent<SkinnedMeshRenderer>();
        skin.bones = new[] { hip.transform, head.transform };
        skin.sharedMesh = new Mesh { name = name };
        skin.materials = new[] { new Material { name = name } };
        return root;
    }

    static void Models(string prefix, int count)
    {
        for (int i = 0; i < count; i++)
        {
            // Numbers are two digits: prefix "001_Hair/H" with i = 5 gives "001_Hair/H05". The
            // model is named H05, the part after the last slash, while the full path is the
            // registration key.
            string path = prefix + i.ToString("00");
            Engine.RegisterAsset(path, Model(path.Substring(path.LastIndexOf('/') + 1)));
        }
    }

    static AudioClip[] Clips(string prefix, int count, float length)
    {
        var clips = new AudioClip[count];
        for (int i = 0; i < count; i++)
        {
            // Names have no padding: Clips("Sound", 28, 1) gives Sound0 to Sound27.
            clips[i] = AudioClip.Create(prefix + i, length);
        }
        return clips;
    }

    static TextAsset Text(string path)
    {
        return Resources.Load(path, typeof(TextAsset)) as TextAsset;
    }

    static Text Label(string name, GameObject parent, string text, bool localized = false)
    {
        var go = Obj(name, parent, true);
        var label = go.AddComponent<Text>();
        label.text = text;
        if (localized)
        {
            // Localized labels are tagged Text and get a uGUILocalization component; other labels
            // keep the text given here.
            go.tag = "Text";
            go.AddComponent<uGUILocalization>();
        }
        return label;
    }

    static Button Button(string name, GameObject parent, float x = 0, float y = 0)
    {
        var go = Obj(name, parent, true, x, y);
        // Every button also gets an Image.
        go.AddComponent<Image>();
        return go.AddComponent<Button>();
    }

    static void On(Button button, params UnityAction[] calls)
    {
        // Listeners are added in argument order and onClick calls them in that order, which the
        // multi-step clicks in Build depend on.
        foreach (UnityAction call in calls)
        {
            button.onClick.AddListener(call);
        }
    }

    static MenuUI MenuSwitch(Button button, GameObject current, GameObject next)
    {
        // Each call adds a separate MenuUI to the button's object and points it from current to
        // next.
        var menu = button.gameObject.AddComponent<MenuUI>();
        menu.currentMenu = current;
        menu.nextMenu = next;
        return menu;
    }

    static GameObject Tab(string name, GameObject parent, UnityAction popUp, ScrollMenu scroll)
    {
        var button = Button(name, parent);
        button.gameObject.AddComponent<Animator>();
        var tab = button.gameObject.AddComponent<OutfitMenuBtn>();
        // Clicking a tab focuses the tab, opens its list, then slides the scroll menu in.
        On(button, tab.FocusButton, popUp, scroll.ScrollMenuIn);
        return button.gameObject;
    }

    static ItemParts Item(string name, GameObject parent, string tag)
    {
        // Every item cell has children named MoneyPanel, Equip and Picture, so these names repeat
        // and are unique only under their item button. The Name and Cost labels are prefixed with
        // the item name, and the Cost label sits inside MoneyPanel.
        var p = new ItemParts { Button = Button(name, parent) };
        var go = p.Button.gameObject;
        go.tag = tag;
        p.Name = Label(name + "Name", go, "").gameObject;
        p.MoneyPanel = Obj("MoneyPanel", go, true);
        p.Cost = Label(name + "Cost", p.MoneyPanel, "").gameObject;
        p.Equip = Obj("Equip", go, true);
        p.Picture = Obj("Picture", go, true);
        p.Picture.AddComponent<Image>();
        return p;
    }

    static CSRewardStageScoreScript ScoreCard(string name, GameObject parent)
    {
        // Score cards are non-UI objects holding four UILabels under fixed child names.
        var go = Obj(name, parent);
        var card = go.AddComponent<CSRewardStageScoreScript>();
        card.m_StageCountLabel = Obj("CountLabel", go).AddComponent<UILabel>();
        card.m_StageNumLabel = Obj("NumLabel", go).AddComponent<UILabel>();
        card.m_StageScoreLabel = Obj("ScoreLabel", go).AddComponent<UILabel>();
        card.m_MeterLabel = Obj("MeterLabel", go).AddComponent<UILabel>();
        return card;
    }
}
