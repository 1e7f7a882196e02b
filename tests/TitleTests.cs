/*
 * Checks the boot and title screens against the host's show, click and pref answers at set times
 * after start. Boot runs the logo, then a fade, then the title. A first-run notice locks the start
 * button until it is confirmed, the language area relabels the screen, and the start button slides
 * the title out and the menu in. Restart and StartFrom check what carries over through saved
 * prefs, including an unknown language in a seeded file.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class TitleTests
{
    /// <summary>
    /// Alpha of the fade panel. The tests see 0 both before and after the fade.
    /// </summary>
    static float FadeAlpha()
    {
        return CSFadeSystemScript.Instance.m_MyPanel.alpha;
    }

    [Fact]
    public void BootShowsTheLogoThenTheMainMenu()
    {
        Fresh.Start();
        Fresh.Run("wait 1");
        Assert.Equal("LogoPanel(Clone): active, position (0, 0, 0)", Fresh.Run("show LogoPanel(Clone)"));
        // At 1 s the logo is up and the fade has not begun.
        Assert.Equal(0f, FadeAlpha());
        Fresh.Run("wait 1.5");
        // At 2.5 s the fade is partway through, the billing key is not yet set and the start menu
        // does not exist yet.
        Assert.InRange(FadeAlpha(), 0.01f, 0.99f);
        Assert.Null(GoogleIAB.publicKey);
        Assert.Equal("StartMenu(Clone): not found", Fresh.Run("show StartMenu(Clone)"));

        Fresh.Run("wait 1.6");
        // At 4.1 s the logo is gone, the fade is clear again, the billing key is set, and the
        // title, character and Music1 at 0.3 are up.
        Assert.Equal("LogoPanel(Clone): not found", Fresh.Run("show LogoPanel(Clone)"));
        Assert.Equal(0f, FadeAlpha());
        Assert.Equal("YOUR_GOOGLE_PLAY_PUBLIC_KEY", GoogleIAB.publicKey);
        Assert.Equal("Title: active, position (0, 140, 0), texture TitleEN", Fresh.Run("show Title"));
        Assert.Equal("StartLabel: active, text \"TAP TO START\", position (0, 0, 0)", Fresh.Run("show StartLabel"));
        Assert.Equal("LocaliztionCanvas: active, anchoredPosition (0, 6)", Fresh.Run("show LocaliztionCanvas"));
        Assert.Equal("Kirara(Clone): active, position (0, 0.2, -1.1), rotation (0, 180, 0), collider on", Fresh.Run("show Kirara(Clone)"));
        Assert.Equal("AudioManager: active, position (0, 0, 0), playing Music1 at 0.3", Fresh.Run("show AudioManager"));
        Assert.Empty(Debug.Errors);
    }

    [Fact]
    public void FirstRunNoticeLocksTheStartButtonUntilConfirmed()
    {
        Fresh.Start();
        // At 4.1 s the title screen is up, with the notice open and the start button refusing
        // clicks.
        Fresh.Run("wait 4.1");
        Assert.Equal("WarningText: active, text \"This game is for fun only.\\nPlease play in moderation.\", anchoredPosition (0, 0)", Fresh.Run("show WarningText"));
        Assert.Equal("StartButton: not clickable", Fresh.Run("click StartButton"));

        Fresh.Run("click WarningConfirmButton");
        Assert.Equal("WarningPanel: inactive, anchoredPosition (0, 0)", Fresh.Run("show WarningPanel"));
        Assert.Equal("StartButton: active, position (0, 0, 0), collider on", Fresh.Run("show StartButton"));
        // Confirming hides the notice, turns the start button's collider on and stores 0 in the
        // Warning pref. That pref keeps the notice closed after a restart.
        Assert.Equal("Warning = 0", Fresh.Run("pref Warning"));
        Assert.Empty(Debug.Errors);
    }

    [Fact]
    public void LanguageAreaRelabelsTheTitleScreen()
    {
        Fresh.Start();
        Fresh.Run("wait 4.1", "click LanguageButton");
        // The language button brings the area to (15, 0). Closing moves it back to (15, 2000) and
        // deactivates the panel.
        Assert.Equal("LanguageBtnArea: active, anchoredPosition (15, 0)", Fresh.Run("show LanguageBtnArea"));
        Assert.Equal("LanguagePanel: active, anchoredPosition (0, 0)", Fresh.Run("show LanguagePanel"));

        Fresh.Run("click ChineseButton");
        // Choosing a language at once relabels the start text and label, the notice, the title
        // texture, the button sprites and MerinaPanel, and stores the choice in the Language pref.
        Assert.Equal("StartText: active, text \"點擊開始\", anchoredPosition (0, 0)", Fresh.Run("show StartText"));
        Assert.Equal("StartLabel: active, text \"點擊開始\", position (0, 0, 0)", Fresh.Run("show StartLabel"));
        Assert.Equal("WarningText: active, text \"本遊戲僅供娛樂\\n請適度遊玩\", anchoredPosition (0, 0)", Fresh.Run("show WarningText"));
        Assert.Equal("Title: active, position (0, 140, 0), texture TitleCN", Fresh.Run("show Title"));
        Assert.Equal("ChineseButton: active, anchoredPosition (0, 0), sprite Choosed", Fresh.Run("show ChineseButton"));
        Assert.Equal("EnglishButton: active, anchoredPosition (0, 0), sprite UnChoosed", Fresh.Run("show EnglishButton"));
        Assert.Equal("MerinaPanel: active, text \"梅莉娜\", anchoredPosition (0, 0)", Fresh.Run("show MerinaPanel"));
        Assert.Equal("Language = \"Chinese\"", Fresh.Run("pref Language"));

        Fresh.Run("click LanguageCloseButton");
        Assert.Equal("LanguageBtnArea: active, anchoredPosition (15, 2000)", Fresh.Run("show LanguageBtnArea"));
        Assert.Equal("LanguagePanel: inactive, anchoredPosition (0, 0)", Fresh.Run("show LanguagePanel"));
        Assert.Empty(Debug.Errors);
    }

    [Fact]
    public void StartButtonSlidesTheTitleOutAndOpensTheMenu()
    {
        Fresh.Start();
        Fresh.Run("wait 4.1", "click WarningConfirmButton", "click StartButton");
        // Just after the click, Music2 starts at 0.01 while Music1 drops from 0.3 to 0.29. The
        // start button's collider turns off and the localization canvas hides.
        Assert.Equal("AudioManager: active, position (0, 0, 0), playing Music2 at 0.01, playing Music1 at 0.29", Fresh.Run("show AudioManager"));
        Assert.Equal("StartButton: active, position (0, 0, 0), collider off", Fresh.Run("show StartButton"));
        Assert.Equal("LocaliztionCanvas: inactive, anchoredPosition (0, 6)", Fresh.Run("show LocaliztionCanvas"));

        Fresh.Run("wait 1.3");
        // By 1.3 s the title has risen to y 700, the start button is scaled to zero and the menu
        // sits at x 1500, with no banner yet.
        Assert.Equal("Title: active, position (0, 700, 0), texture TitleEN", Fresh.Run("show Title"));
        Assert.Equal(Vector3.zero, GameObject.Find("StartButton").transform.localScale);
        Assert.Equal("Menu: active, anchoredPosition (1500, 0)", Fresh.Run("show Menu"));
        Assert.False(GoogleMobileAdsDelegate.Instance.bannerShown);

        Fresh.Run("wait 0.4");
        // By 1.7 s the menu reaches x 0 and the banner is shown. By 2.0 s the start menu is gone,
        // Music2 plays at 0.3 and the Start pref is 1.
        Assert.Equal("Menu: active, anchoredPosition (0, 0)", Fresh.Run("show Menu"));
        Assert.Equal("TopUICanvas: active, anchoredPosition (0, 6)", Fresh.Run("show TopUICanvas"));
        Assert.True(GoogleMobileAdsDelegate.Instance.bannerShown);

        Fresh.Run("wait 0.3");
        Assert.Equal("StartMenu(Clone): not found", Fresh.Run("show StartMenu(Clone)"));
        Assert.StartsWith("AudioManager: active, position (0, 0, 0), playing Music2 at 0.3", Fresh.Run("show AudioManager"));
        Assert.Equal("Start = 1", Fresh.Run("pref Start"));
        Assert.Empty(Debug.Errors);
    }

    [Fact]
    public void NoticeKeepsTheStartButtonLockedAndStaysAwayOnceConfirmed()
    {
        Fresh.Start();
        // Opening and closing the language area doesn't confirm the notice, so the start button
        // stays locked.
        Fresh.Run("wait 4.1", "click LanguageButton", "click LanguageCloseButton");
        Assert.Equal("StartButton: not clickable", Fresh.Run("click StartButton"));
        Fresh.Run("click WarningConfirmButton");
        Assert.Empty(Debug.Errors);

        Fresh.Restart();
        Fresh.Run("wait 4.1");
        Assert.Equal("WarningPanel: inactive, anchoredPosition (0, 0)", Fresh.Run("show WarningPanel"));
        Assert.Equal("clicked StartButton", Fresh.Run("click StartButton"));
        Assert.Empty(Debug.Errors);
    }

    [Fact]
    public void UnknownSavedLanguageFallsBackToEnglish()
    {
        string file = Path.GetTempFileName();
        // The prefs file holds one tab-separated line of type, key and value. The unknown language
        // falls back to English, and English is written back to the Language pref.
        File.WriteAllText(file, "string\tLanguage\tKlingon\n");
        Fresh.StartFrom(file);
        Fresh.Run("wait 4.1");
        Assert.Equal("StartText: active, text \"TAP TO START\", anchoredPosition (0, 0)", Fresh.Run("show StartText"));
        Assert.Equal("Title: active, position (0, 140, 0), texture TitleEN", Fresh.Run("show Title"));
        Assert.Equal("EnglishButton: active, anchoredPosition (0, 0), sprite Choosed", Fresh.Run("show EnglishButton"));
        Assert.Equal("Language = \"English\"", Fresh.Run("pref Language"));
        Assert.Empty(Debug.Errors);
    }

    [Fact]
    public void LanguageChoiceIsAppliedAtTheNextStart()
    {
        Fresh.Start();
        // A choice made in the language area is saved and comes back after the restart as the
        // simplified labels, the TitleCNS texture and the chosen button's sprite.
        Fresh.Run("wait 4.1", "click LanguageButton", "click SimplifiedChineseButton", "click LanguageCloseButton");
        Fresh.Restart();
        Fresh.Run("wait 4.1");
        Assert.Equal("StartLabel: active, text \"点击开始\", position (0, 0, 0)", Fresh.Run("show StartLabel"));
        Assert.Equal("Title: active, position (0, 140, 0), texture TitleCNS", Fresh.Run("show Title"));
        Assert.Equal("Cateye: active, position (101, -42, 0)", Fresh.Run("show Cateye"));
        Assert.Equal("SimplifiedChineseButton: active, anchoredPosition (0, 0), sprite Choosed", Fresh.Run("show SimplifiedChineseButton"));
        Assert.Equal("EnglishButton: active, anchoredPosition (0, 0), sprite UnChoosed", Fresh.Run("show EnglishButton"));
        Assert.Equal("MerinaPanel: active, text \"梅莉娜\", anchoredPosition (0, 0)", Fresh.Run("show MerinaPanel"));
        Assert.Empty(Debug.Errors);
    }

    [Fact]
    public void FirstRunLookIsHair3Clothes35Face3AndNoHat()
    {
        Fresh.Start();
        Fresh.Run("wait 4.1");
        Assert.EndsWith("mesh H03", Fresh.Run("show Kirara(Clone)/HAIR"));
        Assert.EndsWith("mesh B35", Fresh.Run("show Kirara(Clone)/CLOTHES"));
        Assert.EndsWith("mesh F03", Fresh.Run("show Kirara(Clone)/FACE"));
        // The Bip001 Head bone has no children, so no hat is attached, alongside a stored hat
        // index of 99.
        Assert.Equal(0, GameObject.Find("Kirara(Clone)").transform.Find("Bip001").Find("Bip001 Head").childCount);
        Assert.Equal("m_hairIndex = 3", Fresh.Run("pref m_hairIndex"));
        Assert.Equal("m_clothesIndex = 35", Fresh.Run("pref m_clothesIndex"));
        Assert.Equal("m_faceIndex = 3", Fresh.Run("pref m_faceIndex"));
        Assert.Equal("m_hatIndex = 99", Fresh.Run("pref m_hatIndex"));
        Assert.Empty(Debug.Errors);
    }
}
