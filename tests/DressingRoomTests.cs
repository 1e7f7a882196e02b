/*
 * End-to-end tests that run the whole game through Host and drive it with scripted clicks and
 * waits. They cover the dressing room: item tables and unlock states, buying and equipping,
 * characters, menu moves, hearts over time and the coin store. Fresh.Start or StartWith boots the
 * game, and ToDressingRoom walks past the logo and warning into the room. Checks read state back
 * through Host: "show" returns a text description of one named object, and "pref" returns one
 * saved key as "key = value". Saved strings hold one digit per item, and the assertions show 0 for
 * a priced item, 1 for an owned one and 2 for one tied to a character.
 */
using System;
using System.Linq;
using System.Threading;
using UnityEngine;
using Xunit;

public class DressingRoomTests
{
    /// <summary>
    /// Four seconds clear the logo, then the warning is confirmed and Start pressed, and two
    /// seconds let the room settle before any check.
    /// </summary>
    static readonly string[] ToDressingRoom = { "wait 4", "click WarningConfirmButton", "click StartButton", "wait 2" };

    static string Show(string name)
    {
        return Host.Run("show " + name);
    }

    static void Shows(string name, params string[] parts)
    {
        string answer = Show(name);
        foreach (string part in parts)
        {
            Assert.Contains(part, answer);
        }
    }

    static string Pref(string key)
    {
        return Host.Run("pref " + key);
    }

    /// <summary>
    /// Prefs are written after Reset and before Restart, so the restarted game reads them during
    /// start-up. With toRoom false the run stops before the room, which the timed heart check uses.
    /// </summary>
    static void StartWith(Action prefs, bool toRoom = true)
    {
        Fresh.Reset();
        prefs();
        Fresh.Restart();
        if (toRoom)
        {
            Fresh.Run(ToDressingRoom);
        }
    }

    /// <summary>
    /// lastTime is stored as local DateTime text secondsAway in the past, so a negative value puts
    /// it in the future; passTime holds seconds already counted toward the next heart.
    /// </summary>
    static void SetAway(int heart, double secondsAway, int passTime)
    {
        PlayerPrefs.SetInt("Heart", heart);
        PlayerPrefs.SetString("lastTime", DateTime.Now.AddSeconds(-secondsAway).ToString());
        PlayerPrefs.SetInt("passTime", passTime);
    }

    /// <summary>
    /// Finds the player by tag, and Part looks up a named child on it, so both need the player to
    /// exist.
    /// </summary>
    static PartAvatar Player()
    {
        return GameObject.FindWithTag("Player").GetComponent<PartAvatar>();
    }

    static SkinnedMeshRenderer Part(string part)
    {
        return Player().transform.Find(part).GetComponent<SkinnedMeshRenderer>();
    }

    [Fact]
    public void WardrobeShowsTheItemTablesTheSavedUnlocksAndTheCoins()
    {
        Fresh.Start();
        Fresh.Run(ToDressingRoom);
        // A fresh save starts with 2000 coins and the default strings below. In HairData
        // "2221222000000000", H001 has 2 and shows "LOCK", and H004 has 1, so its cost label is
        // hidden and it is equipped. H008 has 0 and shows its price of 200. Merina, slot 3 of
        // CharactorData, is owned and shows her name, while Akane shows her price of 1200.
        Shows("MoneyCount", "text \"2000\"");
        Shows("CH00H008Name", "text \"Hair 08\"");
        Shows("CH00H008Cost", "active, text \"200\"");
        Shows("CH00H004Cost", "inactive, text \"\"");
        Shows("CH00H001Cost", "text \"LOCK\"");
        Shows("CH00BI00Name", "text \"Clothes 12\"");
        Shows("CH00BI00Cost", "text \"300\"");
        Shows("CH00BI05Cost", "text \"Lock\"");
        Shows("CH00HA01Cost", "text \"150\"");
        Shows("AkanePanel", "text \"1200\"");
        Shows("MerinaPanel", "text \"Merina\"");
        Shows("CH00H004/Equip", "active");
        Assert.Equal("HairData = \"2221222000000000\"", Pref("HairData"));
        Assert.Equal("ClothesData = \"000000000000000022200000000000000001222\"", Pref("ClothesData"));
        Assert.Equal("HatData = \"02000000000000\"", Pref("HatData"));
        Assert.Equal("CharactorData = \"0001000\"", Pref("CharactorData"));
        Assert.Equal("PlayerMoney = \"2000\"", Pref("PlayerMoney"));
        Assert.Empty(Debug.Errors);
    }

    [Fact]
    public void OwnedAndBoughtItemsGoOnThePlayer()
    {
        Fresh.Start();
        Fresh.Run(ToDressingRoom);
        // The first click on an unowned item slides the purchase panel on screen at (2, 5). Yes
        // buys the item and moves the panel back to (1500, 5), and a second click equips it. 2000
        // - 200 leaves 1800, and H008's digit turns from 0 to 1.
        Fresh.Run("click OutfitButton", "click CH00H008");
        Shows("PurchasePanel", "anchoredPosition (2, 5)");
        Shows("PurchasePanelName", "text \"Hair 08\"");
        Shows("PurchaseCoin", "text \"200\"");
        Fresh.Run("click PurchaseYes", "click CH00H008");
        Shows("PurchasePanel", "anchoredPosition (1500, 5)");
        Shows("MoneyCount", "text \"1800\"");
        Assert.Equal("HairData = \"2221222100000000\"", Pref("HairData"));
        // The saved hair index is zero-based: item H008 is index 7 and puts mesh H07 on the HAIR
        // part.
        Assert.Equal("m_hairIndex = 7", Pref("m_hairIndex"));
        Assert.Equal("H07", Part("HAIR").sharedMesh.name);
        Shows("CH00H008/Equip", ": active");
        Shows("CH00H004/Equip", "inactive");
        Fresh.Run("click Cloth", "click CH00BI24");
        Assert.Equal("B35", Part("CLOTHES").sharedMesh.name);
        // A hat is not swapped in as a mesh: it is instantiated as its own object, A00, under the
        // "Bip001 Head" bone. 1800 - 150 leaves 1650.
        Fresh.Run("click Accessory", "click CH00HA01", "click PurchaseYes", "click CH00HA01");
        GameObject hat = GameObject.Find("A00(Clone)");
        Assert.Equal("Bip001 Head", hat.transform.parent.name);
        Assert.Equal("m_hatIndex = 0", Pref("m_hatIndex"));
        Shows("MoneyCount", "text \"1650\"");
        // Nohat destroys the hat instance and saves index 99.
        Fresh.Run("click Nohat");
        Assert.True(hat == null);
        Assert.Equal("m_hatIndex = 99", Pref("m_hatIndex"));
        Shows("Nohat/Equip", ": active");
        Shows("CH00HA01/Equip", "inactive");
        Assert.Empty(Debug.Errors);
    }

    [Fact]
    public void ChoosingACharacterDressesThePlayerInItsLook()
    {
        Fresh.Start();
        Fresh.Run(ToDressingRoom);
        Fresh.Run("click CharButton", "click Mizuki");
        Shows("PurchasePanelName", "text \"Mizuki\"");
        Shows("PurchaseCoin", "text \"1200\"");
        // Saying No to Mizuki's 1200-coin prompt leaves Merina chosen and CharactorButtonIndex at
        // 3, Merina's slot.
        Fresh.Run("click PurchaseNo", "wait 0.1");
        Shows("Merina", "Choosed=True");
        Shows("Mizuki", "Choosed=False");
        Assert.Equal("CharactorButtonIndex = 3", Pref("CharactorButtonIndex"));
        // Buying Mizuki (2000 - 1200 = 800) also turns her own items from 2 to 1: hair slot 6,
        // clothes slot 18 and hat slot 1.
        Fresh.Run("click Mizuki", "click PurchaseYes");
        Shows("MoneyCount", "text \"800\"");
        Shows("MizukiPanel", "text \"Mizuki\"");
        Assert.Equal("CharactorData = \"0001100\"", Pref("CharactorData"));
        Assert.Equal("HairData = \"2221221000000000\"", Pref("HairData"));
        Assert.Equal("ClothesData = \"000000000000000022100000000000000001222\"", Pref("ClothesData"));
        Assert.Equal("HatData = \"01000000000000\"", Pref("HatData"));
        Assert.Equal("F04", Part("FACE").sharedMesh.name);
        Assert.Equal("H06", Part("HAIR").sharedMesh.name);
        Assert.Equal("B18", Part("CLOTHES").sharedMesh.name);
        Assert.Equal("Bip001 Head", GameObject.Find("A01(Clone)").transform.parent.name);
        // Besides meshes, a character sets the skin and face tints, the first four BODY
        // blend-shape weights, the start voice clip and Current_Charactor.
        Assert.Equal(245f / 255f, Part("BODY").material.color.g, 4);
        Assert.Equal(240f / 255f, Part("FACE").material.color.b, 4);
        Assert.Equal(new[] { 30f, 0f, 20f, 0f }, new[] { 0, 1, 2, 3 }.Select(i => Part("BODY").GetBlendShapeWeight(i)));
        Assert.Equal("MizukiVoice0", CSAudioManager.Instance.m_SoundList[(int)CSAudioManager.AUDIO_INDEX.VOICE_START].name);
        Assert.Equal("Current_Charactor = \"Mizuki\"", Pref("Current_Charactor"));
        // Switching back to Merina restores her meshes and removes Mizuki's hat, and the tint and
        // voice return as well. Reopening the character menu keeps Merina chosen, and the outfit
        // menu marks her hair H004 as equipped again.
        Fresh.Run("click Merina", "wait 0.1");
        Assert.Equal("F03", Part("FACE").sharedMesh.name);
        Assert.Equal("H03", Part("HAIR").sharedMesh.name);
        Assert.Equal("B35", Part("CLOTHES").sharedMesh.name);
        Assert.Null(GameObject.Find("A01(Clone)"));
        Assert.Equal(1f, Part("BODY").material.color.g);
        Assert.Equal("MerinaVoice0", CSAudioManager.Instance.m_SoundList[(int)CSAudioManager.AUDIO_INDEX.VOICE_START].name);
        Shows("Merina", "Choosed=True");
        Shows("Mizuki", "Choosed=False");
        Fresh.Run("click CharBackButton", "click CharButton", "wait 0.1");
        Shows("Merina", "Choosed=True");
        Fresh.Run("click CharBackButton", "click OutfitButton");
        Shows("CH00H004/Equip", ": active");
        Shows("CH00H007/Equip", "inactive");
        Assert.Empty(Debug.Errors);
    }

    [Fact]
    public void MenusMoveOnAndOffScreenAndPlaceThePlayer()
    {
        Fresh.Start();
        Fresh.Run(ToDressingRoom);
        Shows("Kirara(Clone)", "position (0, 0.2, -1.1), rotation (0, 180, 0)");
        // Off-screen menus sit at x 1500 and on-screen ones at 0. The player moves to a posed spot
        // for the outfit menu and back to the home spot after it, and to x 100, out of view, for
        // the character and coin store menus.
        Fresh.Run("click OutfitButton", "wait 0.2");
        Shows("HomeMenu", "anchoredPosition (1500, 0)");
        Shows("OutfitMenu", "anchoredPosition (0, 0)");
        Shows("Kirara(Clone)", "position (-0.4, 0.4, -1.5), rotation (0, 163, 0)");
        Shows("DownButtonArea", "DownButtonArea=True");
        Shows("OutfitBackButton", "BackButtonIn=True");
        Shows("ScrollMenu", "ScrollMenu=True");
        // The selected tab is shown big and not interactable, and only its item list is active.
        Shows("Hair", "not interactable", "BigBtn=True");
        Shows("HairMenu", ": active");
        Fresh.Run("click Cloth");
        Shows("Cloth", "not interactable", "BigBtn=True");
        Shows("Hair", "BigBtn=False");
        Shows("HairMenu", "inactive");
        Shows("ClothMenu", ": active");
        Fresh.Run("click OutfitBackButton");
        Shows("OutfitMenu", "anchoredPosition (1500, 0)");
        Shows("HomeMenu", "anchoredPosition (0, 0)");
        Shows("DownButtonArea", "DownButtonArea=False");
        Shows("Kirara(Clone)", "position (0, 0.2, -1.1), rotation (0, 180, 0)");
        Fresh.Run("click CharButton");
        Shows("CharactorMenu", "anchoredPosition (0, 0)");
        Shows("Kirara(Clone)", "position (100, 0.4, -1.1)");
        Fresh.Run("click CharBackButton", "click CoinStoreButton");
        Shows("CoinStoreMenu", "anchoredPosition (0, 0)");
        Shows("HomeMenu", "anchoredPosition (1500, 0)");
        Shows("Kirara(Clone)", "position (100, 0.4, -1.1)");
        Fresh.Run("click CoinStoreBackButton", "click InfoButton");
        Shows("InfoPanel", "InfoPanelIn=True");
        // Opening the dressing room hides the play button and moves the reward panel to x 1000,
        // and its back button reverses these changes.
        Fresh.Run("click InfoCloseButton", "click DressButton");
        Shows("InfoPanel", "InfoPanelIn=False");
        Shows("DressButton", "DressButtonShow=False");
        Shows("DressingRoom", ": active");
        Shows("DressingPanel", "anchoredPosition (0, 0)");
        Shows("PlayButton", "inactive");
        Shows("RewardPanel4.6", "anchoredPosition (1000, 0)");
        Shows("Kirara(Clone)", "position (0, 0.2, -1.1)", "ChangeCloth=0");
        Fresh.Run("click DressingBackButton");
        Shows("DressButton", "DressButtonShow=True");
        Shows("DressingRoom", "inactive");
        Shows("DressingPanel", "anchoredPosition (1000, 0)");
        Shows("DressingBackButton", "inactive");
        Shows("PlayButton", ": active");
        Shows("RewardPanel4.6", "anchoredPosition (0, 0)");
        Assert.Empty(Debug.Errors);
    }

    [Fact]
    public void APlayCostsAHeartAndTheTopBarCountsDown()
    {
        Fresh.Start();
        Fresh.Run(ToDressingRoom);
        Shows("Life", "text \"10/10\"");
        Shows("LifeTime", "text \"FULL\"");
        // Starting a play spends one heart, 10 to 9, and starts a refill countdown just under 20
        // minutes; the menu hides and the top bar moves off screen.
        Fresh.Run("click PlayButton", "wait 0.5");
        Assert.Equal("Heart = 9", Pref("Heart"));
        Shows("Life", "text \"9/10\"");
        Shows("LifeTime", "text \"19:5");
        Shows("Menu", "inactive");
        Shows("TopPanel", "anchoredPosition (1500, 578.6)");
        Assert.Empty(Debug.Errors);
    }

    [Fact]
    public void CoinStoreBuyButtonAsksTheStoreAndAddsNoCoins()
    {
        Fresh.Start();
        // With billing reported as supported, the buy button sends SKU "coin_10000" to the store,
        // while the coins and the saved money stay at 2000 and no IAP warning shows.
        GoogleIABDelegate.isBillSupported = true;
        Fresh.Run(ToDressingRoom);
        Fresh.Run("click CoinStoreButton", "click BuyCoinButton");
        Shows("CoinStoreMenu", "anchoredPosition (0, 0)");
        Shows("Kirara(Clone)", "position (100, 0.4, -1.1)");
        Assert.Equal("coin_10000", GoogleIAB.lastSku);
        Shows("MoneyCount", "text \"2000\"");
        Assert.Equal("PlayerMoney = \"2000\"", Pref("PlayerMoney"));
        Shows("IAPWarningPanel", "anchoredPosition (1500, 5)");
        Assert.Empty(Debug.Errors);
    }

    [Fact]
    public void UnlockStatesComeFromTheSavedStrings()
    {
        StartWith(() =>
        {
            // Non-default strings change the unlock states: H001 becomes owned (1), H004 priced
            // (0) and H008 locked (2), and Akane is owned while Merina has a price.
            PlayerPrefs.SetString("HairData", "1220222200000000");
            PlayerPrefs.SetString("ClothesData", "100000000000000012200000000000000000222");
            PlayerPrefs.SetString("HatData", "00000000000000");
            PlayerPrefs.SetString("CharactorData", "1000000");
        });
        Shows("CH00H001Cost", "inactive, text \"\"");
        Shows("CH00H008Cost", "text \"LOCK\"");
        Shows("CH00H004Cost", ": active, text \"200\"");
        Shows("CH00BI28Cost", "inactive, text \"\"");
        Shows("CH00BI05Cost", "inactive, text \"\"");
        Shows("CH00BI24Cost", "text \"300\"");
        Shows("CH00HA02Cost", "text \"150\"");
        Shows("AkanePanel", "text \"Akane\"");
        Shows("MerinaPanel", "text \"1200\"");
        // Owned H001 equips at once as mesh H00, and H004 opens the purchase prompt. Locked H008
        // opens the go-to-character prompt instead, and No closes it.
        Fresh.Run("click OutfitButton", "click CH00H001");
        Assert.Equal("H00", Part("HAIR").sharedMesh.name);
        Fresh.Run("click CH00H004");
        Shows("PurchasePanel", "anchoredPosition (2, 5)");
        Fresh.Run("click PurchaseNo", "click CH00H008");
        Shows("GoToCharactorPanel", "anchoredPosition (2, 5)");
        Fresh.Run("click GoToCharactorNo");
        Shows("GoToCharactorPanel", "anchoredPosition (1500, 5)");

        StartWith(() =>
        {
            // After restart with all-ones strings and no CharactorData, HairData reads the default
            // string again and InitailGame is 1, so H001 is locked again and HA01 priced.
            PlayerPrefs.SetString("HairData", "1111111111111111");
            PlayerPrefs.SetString("ClothesData", "111111111111111111111111111111111111111");
            PlayerPrefs.SetString("HatData", "11111111111111");
        });
        Assert.Equal("HairData = \"2221222000000000\"", Pref("HairData"));
        Assert.Equal("InitailGame = 1", Pref("InitailGame"));
        Shows("CH00H001Cost", "text \"LOCK\"");
        Shows("CH00HA01Cost", "text \"150\"");
        Assert.Empty(Debug.Errors);
    }

    [Fact]
    public void PurchasesTakeTheCoinsAndSurviveARestartWithTheHearts()
    {
        Fresh.Start();
        Fresh.Run(ToDressingRoom);
        // No keeps the coins at 2000. Yes on BI00 then takes 300, leaving 1700, and Akane takes
        // 1200, leaving 500.
        Fresh.Run("click OutfitButton", "click Cloth", "click CH00BI00", "click PurchaseNo");
        Shows("PurchasePanel", "anchoredPosition (1500, 5)");
        Shows("MoneyCount", "text \"2000\"");
        Fresh.Run("click CH00BI00", "click PurchaseYes", "click CH00BI00");
        Shows("MoneyCount", "text \"1700\"");
        Shows("CH00BI00Cost", "inactive, text \"\"");
        Fresh.Run("click OutfitBackButton", "click CharButton", "click Akane", "click PurchaseYes", "click CharBackButton");
        Shows("MoneyCount", "text \"500\"");
        // Playing before the restart spends a heart, so the restart must bring back 9 of 10 along
        // with the coins and the new ClothesData and CharactorData digits. Akane must return as
        // current character, with face F00, clothes B37 and her items owned.
        Fresh.Run("click PlayButton", "wait 0.5");
        Fresh.Restart();
        Fresh.Run(ToDressingRoom);
        Shows("MoneyCount", "text \"500\"");
        Assert.Equal("ClothesData = \"000000000001000022200000000000000001212\"", Pref("ClothesData"));
        Assert.Equal("CharactorData = \"1001000\"", Pref("CharactorData"));
        Shows("CH00BI00Cost", "inactive, text \"\"");
        Shows("CH00BI26Cost", "inactive, text \"\"");
        Shows("CH00H001Cost", "inactive, text \"\"");
        Shows("AkanePanel", "text \"Akane\"");
        Shows("Life", "text \"9/10\"");
        Assert.Equal("F00", Part("FACE").sharedMesh.name);
        Assert.Equal("B37", Part("CLOTHES").sharedMesh.name);
        Fresh.Run("click CharButton", "wait 0.1");
        Shows("Akane", "Choosed=True");
        Fresh.Run("click CharBackButton", "click OutfitButton", "click Cloth", "click CH00BI00");
        Shows("PurchasePanel", "anchoredPosition (1500, 5)");
        Assert.Equal("B11", Part("CLOTHES").sharedMesh.name);
        // Calling UnlockThis directly on these items with 500 coins must not change the saved
        // money.
        foreach (string[] item in new[] { new[] { "Hair", "CH00H009" }, new[] { "Cloth", "CH00BI01" }, new[] { "Accessory", "CH00HA03" } })
        {
            Fresh.Run("click " + item[0]);
            GameObject.Find(item[1]).SendMessage("UnlockThis");
            Assert.Equal("PlayerMoney = \"500\"", Pref("PlayerMoney"));
        }
        Assert.Empty(Debug.Errors);
    }

    [Fact]
    public void TooFewCoinsOpenTheCoinStorePrompt()
    {
        // With 100 coins, a 200-coin item skips the purchase panel and opens the coin-market
        // prompt. No closes it, and Yes opens the coin store, hides the outfit menu and moves the
        // player away. Each tab and a character purchase take the same path, and the coins stay at
        // 100.
        StartWith(() => PlayerPrefs.SetString("PlayerMoney", "100"));
        Fresh.Run("click OutfitButton", "click CH00H008");
        Shows("PurchasePanel", "anchoredPosition (1500, 5)");
        Shows("GoToCoinMarketPanel", "anchoredPosition (2, 5)");
        Fresh.Run("click GoToCoinMarketNo");
        Shows("GoToCoinMarketPanel", "anchoredPosition (1500, 5)");
        Shows("CoinStoreMenu", "anchoredPosition (1500, 0)");
        Fresh.Run("click CH00H008", "click GoToCoinMarketYes");
        Shows("GoToCoinMarketPanel", "anchoredPosition (1500, 5)");
        Shows("CoinStoreMenu", "anchoredPosition (0, 0)");
        Shows("OutfitMenu", "inactive");
        Shows("Kirara(Clone)", "position (100, 0.4, -1.1)");
        Fresh.Run("click CoinStoreBackButton", "click OutfitButton", "click Cloth", "click CH00BI00", "click GoToCoinMarketYes");
        Shows("CoinStoreMenu", "anchoredPosition (0, 0)");
        Shows("OutfitMenu", "inactive");
        Fresh.Run("click CoinStoreBackButton", "click OutfitButton", "click Accessory", "click CH00HA01", "click GoToCoinMarketYes");
        Shows("CoinStoreMenu", "anchoredPosition (0, 0)");
        Shows("OutfitMenu", "inactive");
        Fresh.Run("click CoinStoreBackButton", "click CharButton", "click Akane");
        Shows("PurchasePanel", "anchoredPosition (1500, 5)");
        Shows("GoToCoinMarketPanel", "anchoredPosition (2, 5)");
        Shows("MoneyCount", "text \"100\"");
        Assert.Equal("PlayerMoney = \"100\"", Pref("PlayerMoney"));
        Assert.Empty(Debug.Errors);
    }

    [Fact]
    public void ACharactersOwnItemOpensTheCharacterMenuWithThatCharacterChosen()
    {
        Fresh.Start();
        Fresh.Run(ToDressingRoom);
        // An item with digit 2 belongs to a character: Yes opens the character menu with that
        // character chosen and its purchase prompt shown. H001 leads to Akane, BI05 to Tsubasa and
        // HA02 to Mizuki.
        Fresh.Run("click OutfitButton", "click CH00H001");
        Shows("GoToCharactorPanel", "anchoredPosition (2, 5)");
        Fresh.Run("click GoToCharactorNo");
        Shows("GoToCharactorPanel", "anchoredPosition (1500, 5)");
        Shows("OutfitMenu", "anchoredPosition (0, 0)");
        Fresh.Run("click CH00H001", "click GoToCharactorYes", "wait 0.1");
        Shows("GoToCharactorPanel", "anchoredPosition (1500, 5)");
        Shows("OutfitMenu", "inactive");
        Shows("CharactorMenu", "anchoredPosition (0, 0)");
        Shows("Kirara(Clone)", "position (100, 0.4, -1.1)");
        Shows("Akane", "Choosed=True");
        Shows("Merina", "Choosed=False");
        Shows("PurchasePanelName", "text \"Akane\"");
        Fresh.Run("click PurchaseNo", "click CharBackButton", "click OutfitButton", "click Cloth", "click CH00BI05", "click GoToCharactorYes", "wait 0.1");
        Shows("Tsubasa", "Choosed=True");
        Shows("PurchasePanelName", "text \"Tsubasa\"");
        Fresh.Run("click PurchaseNo", "click CharBackButton", "click OutfitButton", "click Accessory", "click CH00HA02", "click GoToCharactorYes", "wait 0.1");
        Shows("Mizuki", "Choosed=True");
        Shows("PurchasePanelName", "text \"Mizuki\"");
        Assert.Empty(Debug.Errors);
    }

    [Fact]
    public void HeartsComeBackForTheTimeAway()
    {
        // Worked case: 50 minutes away is 3000 s, and 300 already counted makes 3300. At 1200 s
        // per heart that is 2 hearts (3 to 5), with 900 s carried in passTime and 300 s, shown as
        // 04:5x, left on the countdown.
        StartWith(() => SetAway(3, 50 * 60, 300));
        Assert.Equal("Heart = 5", Pref("Heart"));
        Shows("Life", "text \"5/10\"");
        Shows("LifeTime", "text \"04:5");
        Assert.InRange(PlayerPrefs.GetInt("passTime"), 900, 905);

        // A lastTime in the future adds no hearts.
        StartWith(() => SetAway(3, -50 * 60, 0));
        Assert.Equal("Heart = 3", Pref("Heart"));

        // Two hours from 8 hearts fills to 10; at full hearts the timer shows FULL and passTime is
        // reset to 0.
        StartWith(() => SetAway(8, 2 * 3600, 0));
        Shows("Life", "text \"10/10\"");
        Shows("LifeTime", "text \"FULL\"");
        Assert.Equal("passTime = 0", Pref("passTime"));

        // lastTime is saved without fractions of a second, so the run waits for the start of a
        // second to keep 1199 s from reaching 1200 before the first check. The 1.1 s sleep then
        // crosses the mark, adding one heart and restarting the countdown at 19:59.
        while (DateTime.Now.Millisecond > 200)
        {
            Thread.Sleep(10);
        }
        StartWith(() => SetAway(0, 1199, 0), false);
        Fresh.Run("wait 0.1");
        Shows("Life", "text \"0/10\"");
        Shows("LifeTime", "text \"00:00\"");
        Thread.Sleep(1100);
        Fresh.Run("wait 0.1");
        Shows("Life", "text \"1/10\"", "Scale=True");
        Shows("LifeTime", "text \"19:59\"");
        Assert.Empty(Debug.Errors);
    }

    [Fact]
    public void HeartRefillCostsFiveThousandCoins()
    {
        StartWith(() =>
        {
            SetAway(0, 0, 0);
            PlayerPrefs.SetString("PlayerMoney", "6000");
        });
        // With no hearts, Play opens the refill prompt at 5000 coins, and Yes leaves 1000 coins
        // and 10 hearts. At full hearts the heart button opens no prompt.
        Fresh.Run("click PlayButton");
        Shows("PurchasePanelName", "text \"行動力不足\\n回復行動力10\"");
        Shows("PurchaseCoin", "text \"5000\"");
        Fresh.Run("click PurchaseYes");
        Shows("PurchasePanel", "anchoredPosition (1500, 5)");
        Shows("MoneyCount", "text \"1000\"");
        Shows("Life", "text \"10/10\"");
        Assert.Equal("PlayerMoney = \"1000\"", Pref("PlayerMoney"));
        Shows("Menu", ": active");
        Fresh.Run("click BuyHeartButton");
        Shows("PurchasePanel", "anchoredPosition (1500, 5)");

        StartWith(() =>
        {
            SetAway(4, 0, 0);
            PlayerPrefs.SetString("PlayerMoney", "5200");
        });
        // The heart button shows different prompt text from the Play route but the same price;
        // 5200 - 5000 leaves 200.
        Fresh.Run("click BuyHeartButton");
        Shows("PurchasePanelName", "text \"Recover 10 hearts\"");
        Shows("PurchaseCoin", "text \"5000\"");
        Fresh.Run("click PurchaseYes");
        Shows("MoneyCount", "text \"200\"");
        Shows("Life", "text \"10/10\"");

        StartWith(() =>
        {
            SetAway(0, 0, 0);
            PlayerPrefs.SetString("PlayerMoney", "4999");
        });
        // At 4999, one coin short, Yes on either route opens the heart coin-market prompt instead.
        // No then leaves coins, hearts and the store untouched.
        Fresh.Run("click PlayButton", "click PurchaseYes");
        Shows("PurchasePanel", "anchoredPosition (1500, 5)");
        Shows("HeartToCoinMarketPanel", "anchoredPosition (2, 5)");
        Fresh.Run("click HeartToCoinMarketNo");
        Shows("HeartToCoinMarketPanel", "anchoredPosition (1500, 5)");
        Fresh.Run("click BuyHeartButton", "click PurchaseYes");
        Shows("HeartToCoinMarketPanel", "anchoredPosition (2, 5)");
        Fresh.Run("click HeartToCoinMarketNo");
        Shows("MoneyCount", "text \"4999\"");
        Shows("Life", "text \"0/10\"");
        Shows("CoinStoreMenu", "anchoredPosition (1500, 0)");
        Assert.Empty(Debug.Errors);
    }

    [Fact]
    public void WithoutBillingEveryWayIntoTheStoreShowsTheWarning()
    {
        StartWith(() =>
        {
            SetAway(0, 0, 0);
            PlayerPrefs.SetString("PlayerMoney", "100");
        });
        // Each route into the coin store: the store's own buy button, the two heart routes and a
        // character purchase. Without billing each ends at the IAP warning, the store stays off
        // screen and no SKU is requested.
        string[][] ways =
        {
            new[] { "click CoinStoreButton", "click BuyCoinButton", "click CoinStoreBackButton" },
            new[] { "click PlayButton", "click PurchaseYes", "click HeartToCoinMarketYes" },
            new[] { "click BuyHeartButton", "click PurchaseYes", "click HeartToCoinMarketYes" },
            new[] { "click CharButton", "click Akane", "click GoToCoinMarketYes", "click CharBackButton" },
        };
        foreach (string[] way in ways)
        {
            Fresh.Run(way);
            Shows("IAPWarningPanel", "anchoredPosition (2, 5)");
            Shows("CoinStoreMenu", "anchoredPosition (1500, 0)");
            Fresh.Run("click IAPWarningCloseButton");
            Shows("IAPWarningPanel", "anchoredPosition (1500, 5)");
        }
        Assert.Null(GoogleIAB.lastSku);

        // Once billing is supported, the same routes open the store directly and the warning stays
        // off screen.
        GoogleIABDelegate.isBillSupported = true;
        Fresh.Run("click CharButton", "click Akane", "click GoToCoinMarketYes");
        Shows("CoinStoreMenu", "anchoredPosition (0, 0)");
        Shows("CharactorMenu", "anchoredPosition (1500, 0)");
        Shows("Kirara(Clone)", "position (100, 0.4, -1.1)");
        Fresh.Run("click CoinStoreBackButton", "click BuyHeartButton", "click PurchaseYes", "click HeartToCoinMarketYes");
        Shows("CoinStoreMenu", "anchoredPosition (0, 0)");
        Fresh.Run("click CoinStoreBackButton", "click PlayButton", "click PurchaseYes", "click HeartToCoinMarketYes");
        Shows("CoinStoreMenu", "anchoredPosition (0, 0)");
        Shows("IAPWarningPanel", "anchoredPosition (1500, 5)");
        Assert.Empty(Debug.Errors);
    }
}
