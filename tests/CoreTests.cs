/*
 * Unit tests that drive single core scripts inside the test engine: module switching, resource
 * loading and text parsing, hierarchy and math helpers, HOTween shortcuts, screen figures, UI
 * panel swapping, high-score storage and the throw judgement. Each test starts with Fresh.Reset
 * and builds only the GameObjects and assets the script reads. It advances time with Engine.Step
 * or Fresh.Frames, and ends by asserting Debug.Errors is empty, so a logged error fails a test
 * even when the checked values are right. Assets are made with Engine.NewAsset and must be
 * registered under their load path before the code under test asks for them.
 */
using System.Collections;
using System.IO;
using System.Linq;
using Holoville.HOTween;
using UnityEngine;
using Xunit;

public class CoreTests
{
    /// <summary>
    /// Builds the minimum scene the module controller needs and creates the controller last, so
    /// every singleton it reaches through Instance already exists when its start-up runs. The fade
    /// object stays inactive while its fields are filled, because Unity defers Awake and OnEnable
    /// of components added to an inactive object until it is activated; activating first would run
    /// them with a null panel and sprite. The game manager is disabled so its Update never runs,
    /// and the logo prefab is registered under "LogoPanel" for the logo module to load.
    /// </summary>
    static CSModuleControlScript Modules()
    {
        Fresh.Make<CSDataCenterScript>("DataCenter");
        GameObject fade = new GameObject("Fade");
        fade.SetActive(false);
        CSFadeSystemScript fader = fade.AddComponent<CSFadeSystemScript>();
        fader.m_MyPanel = fade.AddComponent<UIPanel>();
        fader.m_ScreenSizeObj = fade.AddComponent<UISprite>();
        fade.SetActive(true);
        CSGameManager manager = Fresh.Make<CSGameManager>("GameManager");
        manager.enabled = false;
        manager.m_UIAnchor = Fresh.Make<UIAnchor>("Anchor");
        manager.m_PlayerObj = new GameObject("P");
        manager.m_Ground_60d = new GameObject("Ground");
        manager.m_BallHitTrigger = new GameObject("BallHitTrigger");
        Engine.RegisterAsset("LogoPanel", Engine.NewAsset("LogoPanel"));
        return Fresh.Make<CSModuleControlScript>("Modules");
    }

    [Fact]
    public void ModuleControlShowsTheLogoThenEntersTheMenu()
    {
        Fresh.Reset();
        Modules();
        // One 1/30 s frame is not enough for the logo to appear; after a further 0.1 s it exists
        // and hangs under the manager's UI anchor.
        Engine.Step(1f / 30f);
        Assert.Null(GameObject.Find("LogoPanel(Clone)"));
        Fresh.Frames(0.1f);
        GameObject logo = GameObject.Find("LogoPanel(Clone)");
        Assert.Same(CSGameManager.Instance.m_UIAnchor.transform, logo.transform.parent);
        // Timing window: the logo is still alive about 2.8 s in and gone by about 3.3 s. After
        // that the ball-hit trigger is inactive and the ground is scaled to (0, 145, 1).
        Fresh.Frames(2.7f);
        Assert.True(logo != null);
        Fresh.Frames(0.5f);
        Assert.True(logo == null);
        Assert.False(CSGameManager.Instance.m_BallHitTrigger.activeSelf);
        Assert.True(CSGameManager.Instance.m_Ground_60d.transform.localScale == new Vector3(0f, 145f, 1f));
        Assert.Empty(Debug.Errors);
    }

    [Fact]
    public void ModuleControlForgetsADestroyedModule()
    {
        Fresh.Reset();
        CSModuleControlScript modules = Modules();
        Fresh.Frames(0.1f);
        modules.ChangeModule(CSModuleControlScript.MODULE_INDEX.CHANGE_CLOTHES_MODULE);
        // The clothes module's object is destroyed from outside, yet the controller must carry on.
        // The logo is gone, re-selecting the clothes module through the int overload with a
        // CSGlobalEnum value logs no error, and switching back to the logo creates a fresh logo
        // panel.
        Object.Destroy(modules.GetComponentInChildren<CSChangeClothesModule>().gameObject);
        Fresh.Frames(0.1f);
        Assert.Null(GameObject.Find("LogoPanel(Clone)"));
        modules.ChangeModule((int)CSGlobalEnum.MODULE_TYPE.CHANGE_CLOTHES_MODULE);
        Fresh.Frames(0.1f);
        modules.ChangeModule(CSModuleControlScript.MODULE_INDEX.LOGO_MODULE);
        Fresh.Frames(0.1f);
        Assert.NotNull(GameObject.Find("LogoPanel(Clone)"));
        Assert.Empty(Debug.Errors);
    }

    [Fact]
    public void DataCenterLoadsPrefabsAndTextFiles()
    {
        Fresh.Reset();
        CSDataCenterScript data = Fresh.Make<CSDataCenterScript>("DataCenter");
        // The asset carries a label text so the test can tell that the instance copies this asset;
        // it is registered under "Props/Ball", the folder and name joined with a slash.
        GameObject ball = Engine.NewAsset("Ball");
        ball.AddComponent<UILabel>().text = "ball";
        Engine.RegisterAsset("Props/Ball", ball);
        GameObject now = CSDataCenterScript.Instance.LoadAndInstantiatePrefab("Ball", "Props");
        Assert.Same(now, GameObject.Find("Ball(Clone)"));
        Assert.Equal("ball", now.GetComponent<UILabel>().text);
        GameObject loaded = null;
        data.m_LoadingCompleteCB += obj => loaded = obj;
        // The async load reports through m_LoadingCompleteCB and has not called it when the method
        // returns; within 0.1 s it delivers a second, separate clone.
        data.LoadPrefabAndInstanceByAsync("Ball", "Props");
        Assert.Null(loaded);
        Fresh.Frames(0.1f);
        Assert.Equal("Ball(Clone)", loaded.name);
        Assert.NotSame(now, loaded);
        ArrayList rows = null;
        // With a null folder and TAB splitting, "HairData" comes back as rows of string arrays
        // whose first row is the header line.
        data.LoadTextFile("HairData", null, CSDataCenterScript.FileSeparateType.TAB, r => rows = r);
        Assert.Equal(new[] { "index", "object", "name", "cost", "unlock" }, (string[])rows[0]);
        Assert.True(rows.Count > 1);
        Assert.Empty(Debug.Errors);
    }

    [Fact]
    public void DataCenterSplitsRowsAndLoadsAsync()
    {
        Fresh.Reset();
        CSDataCenterScript data = Fresh.Make<CSDataCenterScript>("DataCenter");
        // One text asset mixes commas and tabs so the separators can be told apart: the default
        // comma split of the row "1,2\t3" gives "1" and "2\t3", and the TAB split gives "1,2" and
        // "3".
        Engine.RegisterAsset("Data/Rows", new TextAsset("a,b\tc\n1,2\t3\n"));
        Texture2D skin = new Texture2D();
        Engine.RegisterAsset("Skins/Skin", skin);
        ArrayList comma = data.ParseTextFile(data.LoadTextFile("Rows", "Data"));
        Assert.Equal(new[] { "1", "2\t3" }, (string[])comma[1]);
        ArrayList tabs = null;
        data.m_TextFileLoadingCB += r => tabs = r;
        data.LoadTextFileByAsync("Rows", "Data", CSDataCenterScript.FileSeparateType.TAB);
        // Counts frames until the async text callback fires, capped at 10; the load is expected to
        // take exactly 4 steps of 1/30 s.
        int frames = 0;
        for (; tabs == null && frames < 10; frames++)
        {
            Engine.Step(1f / 30f);
        }
        Assert.Equal(4, frames);
        Assert.Equal(new[] { "1,2", "3" }, (string[])tabs[1]);
        TextAsset xml = null;
        data.m_XMLFileLoadingCB += t => xml = t;
        data.LoadXMLFileByAsync("Rows", "Data");
        Fresh.Frames(0.1f);
        Assert.StartsWith("a,b", xml.text);
        Assert.Same(skin, data.LoadTexture("Skin", "Skins"));
        Assert.Empty(Debug.Errors);
    }

    [Fact]
    public void DataCenterMissingFilesAreLoggedAndGiveNull()
    {
        Fresh.Reset();
        CSDataCenterScript data = Fresh.Make<CSDataCenterScript>("DataCenter");
        // Each failed load returns null and logs one "Can not load" line with folder and name
        // joined, as in "Props/None"; ParseTextFile(null) returns null without logging. Seven
        // lines in all: the four direct loads, the callback form of LoadTextFile and the two async
        // loads.
        Assert.Null(data.LoadAndInstantiatePrefab("None", "Props"));
        Assert.Null(data.LoadPrefab<AudioClip>("None", null));
        Assert.Null(data.LoadTextFile("None", null));
        Assert.Null(data.LoadTexture("None", "Skins"));
        Assert.Null(data.ParseTextFile(null));
        bool texts = false;
        // The text callbacks must never run for a missing file. The prefab callback runs exactly
        // once and hands over null, replacing the placeholder object stored in got.
        data.LoadTextFile("None", null, CSDataCenterScript.FileSeparateType.TAB, r => texts = true);
        data.m_TextFileLoadingCB += r => texts = true;
        int calls = 0;
        GameObject got = new GameObject("Old");
        data.m_LoadingCompleteCB += obj => { calls++; got = obj; };
        data.LoadPrefabAndInstanceByAsync("None", null);
        data.LoadTextFileByAsync("None", null);
        Fresh.Frames(0.2f);
        Assert.Equal(1, calls);
        Assert.Null(got);
        Assert.False(texts);
        Assert.Contains("Can not load prefab data : Props/None", Debug.Logs);
        Assert.Contains("Can not load prefab data : Skins/None", Debug.Logs);
        Assert.Equal(7, Debug.Logs.Count(l => l.StartsWith("Can not load")));
        Assert.Empty(Debug.Errors);
    }

    [Fact]
    public void CommonFunctionsSearchTheHierarchy()
    {
        Fresh.Reset();
        Transform root = Fresh.Make<CSDoNotDestroyScript>("Kirara").transform;
        Transform body = new GameObject("Body").transform;
        Transform arm = new GameObject("Arm_L").transform;
        Transform hand = new GameObject("Hand_L").transform;
        Transform hat = new GameObject("Hat").transform;
        body.parent = root;
        arm.parent = body;
        hand.parent = arm;
        hat.parent = root;
        UILabel label = hand.gameObject.AddComponent<UILabel>();
        // GetChildByEquals needs the full name, so "Hand" does not match "Hand_L", while
        // GetChildByContains with "_L" returns Arm before its child Hand_L. The parent searches
        // look only at ancestors, so from Body the sibling Hat is not found.
        Assert.Same(hat, CSCommonFunctionScript.GetChildByEquals(root, "Hat"));
        Assert.Same(arm, CSCommonFunctionScript.GetChildByContains(root, "_L"));
        Assert.Null(CSCommonFunctionScript.GetChildByEquals(root, "Hand"));
        Assert.Same(body, CSCommonFunctionScript.GetParentByContains(hand, "od"));
        Assert.Same(root, CSCommonFunctionScript.GetParentByEquals(hand, "Kirara"));
        Assert.Null(CSCommonFunctionScript.GetParentByEquals(body, "Hat"));
        Assert.Same(label, CSCommonFunctionScript.GetComponentDownward(root, typeof(UILabel)));
        // Layer 8 must reach every descendant, not only direct children; the root carries
        // CSDoNotDestroyScript and must still exist a few frames later.
        CSCommonFunctionScript.SetLayerRecursively(root, 8);
        Assert.All(new[] { root, body, arm, hand, hat }, t => Assert.Equal(8, t.gameObject.layer));
        Fresh.Frames(0.1f);
        Assert.True(root != null);
        Assert.Empty(Debug.Errors);
    }

    [Fact]
    public void TimeFtoSAndClampAngleEdges()
    {
        Fresh.Reset();
        // The expected strings fit an input in milliseconds shown as minutes, seconds and
        // hundredths. 83456 is 1 min 23.456 s, giving "01:23:45" with the last digit dropped, and
        // 3725999 gives "62:05:99", so minutes are not folded into hours.
        Assert.Equal("01:23:45", CSCommonFunctionScript.TimeFtoS(83456f));
        Assert.Equal("00:05:00", CSCommonFunctionScript.TimeFtoS(5009f));
        Assert.Equal("62:05:99", CSCommonFunctionScript.TimeFtoS(3725999f));
        // The one-argument form brings -370 and 370 back by 360 to -10 and 10, while 360 itself
        // stays. The three-argument form clamps to its bounds: -30 becomes 0 and 100 becomes 45.
        Assert.Equal(-10f, CSCommonFunctionScript.ClampAngle(-370f));
        Assert.Equal(10f, CSCommonFunctionScript.ClampAngle(370f));
        Assert.Equal(360f, CSCommonFunctionScript.ClampAngle(360f));
        Assert.Equal(0f, CSCommonFunctionScript.ClampAngle(-30f, 0f, 90f));
        Assert.Equal(45f, CSCommonFunctionScript.ClampAngle(100f, -45f, 45f));
    }

    [Fact]
    public void CommonTweenShortcutsReachTheirEnds()
    {
        Fresh.Reset();
        int done = 0;
        Transform pop = new GameObject("Pop").transform;
        pop.localScale = new Vector3(2f, 2f, 2f);
        // ScaleUpToNormal jumps at once to the current scale times 1.5, here 2 to 3, then tweens
        // back to 2 over 1 s; linear easing makes 0.4 s in read 2.6. ZeroToNormal with a 0.5 s
        // delay still holds zero at 0.4 s and ends at one.
        CSCommonFunctionScript.ScaleUpToNormal(pop, 1f, 1.5f, EaseType.Linear, () => done++);
        Assert.True(pop.localScale == new Vector3(3f, 3f, 3f));
        Transform zero = new GameObject("Zero").transform;
        CSCommonFunctionScript.ZeroToNormal(zero, 0.5f, EaseType.Linear, () => done++, 0.5f);
        Transform move = new GameObject("Move").transform;
        CSCommonFunctionScript.LocalMoveTo(move, new Vector3(0f, 0f, -14f), 1f, EaseType.Linear, () => done++);
        CSCommonFunctionScript.LocalScaleTo(move, new Vector3(1f, 2f, 1f), 1f, EaseType.Linear, () => done++, 0f, true);
        UIPanel panel = Fresh.Make<UIPanel>("Panel");
        CSCommonFunctionScript.BlendingToZero(panel, "alpha", 1f, EaseType.Linear, () => done++);
        UISprite sprite = Fresh.Make<UISprite>("Sprite");
        CSCommonFunctionScript.ColorTo(sprite, Color.green, 1f, EaseType.Linear, () => done++);
        UILabel label = Fresh.Make<UILabel>("Label");
        CSCommonFunctionScript.FontColorTo(label, Color.red, Color.blue, 1f, EaseType.Linear, () => done++);
        Fresh.Frames(0.4f);
        Assert.Equal(2.6f, pop.localScale.x, 3);
        Assert.True(zero.localScale == Vector3.zero);
        // A linear move toward z = -14 over 1 s gives -14 × 0.4 = -5.6 after 0.4 s.
        Assert.Equal(-5.6f, move.localPosition.z, 3);
        Fresh.Frames(0.7f);
        // This tween starts 1.1 s in and takes a 0.2 s delay plus 0.5 s, so it ends within the
        // last 0.8 s. The eight callbacks counted are the seven earlier tweens plus this one.
        CSCommonFunctionScript.BlendingToOne(panel, "alpha", 0.5f, EaseType.Linear, () => done++, 0.2f);
        Fresh.Frames(0.8f);
        Assert.Equal(8, done);
        Assert.True(pop.localScale == new Vector3(2f, 2f, 2f));
        Assert.True(zero.localScale == Vector3.one);
        Assert.True(move.localScale == new Vector3(1f, 2f, 1f) && move.localPosition == new Vector3(0f, 0f, -14f));
        Assert.Equal(1f, panel.alpha);
        Assert.True(sprite.color == Color.green && label.color == Color.red && label.effectColor == Color.blue);
        // No log line may mention HOTween, so none of the tweens may produce a HOTween message.
        Assert.DoesNotContain(Debug.Logs, l => l.Contains("HOTween"));
        Assert.Empty(Debug.Errors);
    }

    [Fact]
    public void CommonDefineFiguresFollowTheScreen()
    {
        Fresh.Reset();
        Fresh.Make<CSCommonDefineScript>("Define");
        // The figures follow the test screen: a quarter of it is 320 × 180, and the 10 percent
        // rect starts at 128, 72 with size 1152 × 648. The down size halves to 640 × 360 and
        // quarters to 320 × 180.
        Assert.True(CSCommonDefineScript.m_Screen25Percent == new Vector2(320f, 180f));
        Assert.Equal(new Rect(128f, 72f, 1152f, 648f), CSCommonDefineScript.m_ScreenRect10Percent);
        Assert.Equal(new Vector4(1.25f, 0.9375f, 0.8f, 768f / 720f), CSCommonDefineScript.m_ScreenScale);
        Assert.Equal(new Vector4(640f, 360f, 320f, 180f), CSCommonDefineScript.m_ScreenDownSize);
        Assert.Empty(Debug.Errors);
    }

    [Fact]
    public void UIPanelControlShowsAndHidesPanels()
    {
        Fresh.Reset();
        GameObject ui = new GameObject("UI");
        // The object stays inactive while AnchorRoot and the UI prefabs are assigned, so start-up
        // on activation sees them; the static Instance is used only after activation.
        ui.SetActive(false);
        CSUIPanelControl control = ui.AddComponent<CSUIPanelControl>();
        control.AnchorRoot = new GameObject("AnchorRoot");
        control.GamePlayUI = Engine.NewAsset("GamePlayUI");
        control.RewardUI = Engine.NewAsset("RewardUI");
        ui.SetActive(true);
        CSUIPanelControl.Instance.ShowGameUIPlay();
        CSUIPanelControl.Instance.ShowRewardUI();
        GameObject play = GameObject.Find("GamePlayUI(Clone)");
        // Shown panels are instantiated under AnchorRoot at local position (0, 0, 50).
        Assert.Same(control.AnchorRoot.transform, play.transform.parent);
        Assert.True(play.transform.localPosition == new Vector3(0f, 0f, 50f));
        control.HideGameUIPlay();
        Fresh.Frames(0.1f);
        Assert.True(play == null);
        Assert.NotNull(GameObject.Find("RewardUI(Clone)"));
        // Hiding is per panel: hiding the play UI leaves the reward UI alone, and hiding the play
        // UI again once it is gone must log no error.
        control.HideRewardUI();
        control.HideGameUIPlay();
        Fresh.Frames(0.1f);
        Assert.Null(GameObject.Find("RewardUI(Clone)"));
        Assert.Empty(Debug.Errors);
    }

    [Fact]
    public void HighScoreIsKeptInThePlayerPrefs()
    {
        Fresh.Reset();
        // A unique temp file keeps each run's prefs apart from other runs.
        PlayerPrefs.FilePath = Path.Combine(Path.GetTempPath(), "core-" + System.Guid.NewGuid() + ".prefs");
        Assert.Equal(0f, CSPlayerDataScript.LoadHiScore());
        // With nothing stored, CSPlayerDataScript.LoadHiScore reports 0, while
        // CSSaveData.LoadHiScore leaves the 4 in place.
        CSSaveData.HiScore = 4f;
        CSSaveData.LoadHiScore();
        Assert.Equal(4f, CSSaveData.HiScore);
        CSPlayerDataScript.SaveHiScore(12.5f);
        // DeleteAll then Load reloads the value from the file. The file is then deleted, so the
        // new CSSaveData must read the prefs held in memory.
        PlayerPrefs.DeleteAll();
        PlayerPrefs.Load();
        File.Delete(PlayerPrefs.FilePath);
        Fresh.Make<CSSaveData>("SaveData");
        Fresh.Frames(0.1f);
        Assert.Equal(12.5f, CSSaveData.HiScore);
        // A value saved through CSSaveData is read back through CSPlayerDataScript, so both use
        // the same key.
        CSSaveData.HiScore = 20f;
        CSSaveData.SaveHiScore();
        Assert.Equal(20f, CSPlayerDataScript.LoadHiScore());
        Assert.Empty(Debug.Errors);
    }

    [Fact]
    public void ThrowAnimeSucceedsOnlyInsideTheReleaseWindow()
    {
        Fresh.Reset();
        CSFingerMove finger = Fresh.Make<CSFingerMove>("FingerMove");
        Fresh.Make<CSPlayMode>("PlayMode");
        // Each case is (angle, expected success, expected m_ThrowPath). Success lies strictly
        // between 300 and 60 through 0. On the left the path is (360 - angle) / 200, so 330 gives
        // 0.15 and 300.5 gives 0.2975; on the right it is -angle / 200, so 30 gives -0.15. Every
        // failed throw, including the bounds 300 and 60, gives -0.3.
        var cases = new (float angle, bool success, float path)[]
        {
            (330f, true, 0.15f), (30f, true, -0.15f), (0f, true, 0f), (360f, true, 0f),
            (300.5f, true, 0.2975f), (59.5f, true, -0.2975f), (300f, false, -0.3f), (60f, false, -0.3f), (180f, false, -0.3f)
        };
        foreach (var c in cases)
        {
            // The flag is preset to the opposite of the expected result, so a pass proves
            // ThrowAnime wrote it.
            finger.m_IsGameSuccess = !c.success;
            CSPlayMode.Instance.ThrowAnime(c.angle);
            Assert.Equal(c.success, finger.m_IsGameSuccess);
            Assert.Equal(c.path, finger.m_ThrowPath, 4);
        }
        Assert.Empty(Debug.Errors);
    }
}
