/*
 * Plays rounds through the host's text commands and checks scores, records, rewards and saved
 * prefs. ToMenu clears the notice and the title. Release traces a finger circle and holds it for a
 * charge time. Finish fires the thrower's animation events by hand, waits for the landing and
 * moves on to the stage result. FinalResult skips play by jumping to the win module and writing
 * the stage scores directly, so reward tests can pick any total. Find, Text and Active read the UI
 * by slash-separated paths.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class RoundTests
{
    /// <summary>
    /// Charge hold times in seconds. In these tests Full shows 100% energy and scores 198.50, Quick
    /// scores 8.00, Half lands farther than Quick, and Miss fails the throw.
    /// </summary>
    const string Quick = "0.8", Half = "2.8", Full = "6.2", Miss = "3.5";

    static void ToMenu()
    {
        // Four seconds is enough to pass the logo. StartButton only takes clicks once the notice
        // is confirmed.
        Fresh.Run("wait 4", "click WarningConfirmButton", "click StartButton", "wait 2");
    }

    static void Release(string charge)
    {
        // The finger goes once round a circle of radius 200 about (640, 360), starting and ending
        // at the bottom, then rests for the charge time before lifting.
        Fresh.Run("wait 3", "finger down 640 560", "hover enter", "finger move 840 360", "finger move 640 160",
            "finger move 440 360", "finger move 640 560", "wait " + charge, "finger up", "wait 1");
    }

    static Vector3 Finish()
    {
        Animator animator = GameObject.Find("Kirara(Clone)").GetComponent<Animator>();
        Vector3 landed = Vector3.zero;
        // After OnThrowBall, IsSuccess 1 marks a successful throw. The loop then polls up to 100 ×
        // 0.1 s for IsSuccess to become 2, at which point the hit effect marks where the ball
        // landed.
        Fresh.Run("send Kirara(Clone) OnThrowBall");
        if (animator.GetInteger("IsSuccess") == 1)
        {
            for (int i = 0; i < 100 && animator.GetInteger("IsSuccess") != 2; i++)
            {
                Fresh.Run("wait 0.1");
            }
            landed = GameObject.Find("EffectBallHit(Clone)").transform.position;
            Fresh.Run("send Kirara(Clone) OnGoToCalculate");
        }
        else
        {
            // A failed throw gets OnFailDropHammer instead, and the returned position stays
            // Vector3.zero.
            Fresh.Run("send Kirara(Clone) OnFailDropHammer");
        }
        Fresh.Run("wait 2");
        return landed;
    }

    static string PlayStage(string charge)
    {
        Release(charge);
        Finish();
        return Text("StageScoreLabel");
    }

    static GameObject Find(string path)
    {
        string[] names = path.Split('/');
        GameObject go = GameObject.Find(names[0]);
        // Only the first name goes through GameObject.Find. Every later segment must be a direct
        // child that is active in the hierarchy, otherwise the walk ends with null. So a path is
        // null when any object along it is inactive.
        for (int i = 1; i < names.Length && go != null; i++)
        {
            Transform child = go.transform.Find(names[i]);
            go = child != null && child.gameObject.activeInHierarchy ? child.gameObject : null;
        }
        return go;
    }

    static string Text(string path)
    {
        GameObject go = Find(path);
        Text text = go.GetComponent<Text>();
        // Unity UI Text is read first and UILabel is the fallback. The path must resolve to an
        // object.
        return text != null ? text.text : go.GetComponent<UILabel>().text;
    }

    static bool Active(string path)
    {
        return Find(path) != null;
    }

    static void FinalResult(float total)
    {
        // The stage count is set to 3 before the switch to the win module, and a 0.6 s wait
        // follows. Only then are the three stage infos overwritten: the total goes in stage 1,
        // zero in stages 2 and 3, and all are marked successful. NextButton and 5.8 s then bring
        // up the final reward.
        CSGameManager.s_StageCount = 3;
        CSModuleControlScript.Instance.ChangeModule(CSModuleControlScript.MODULE_INDEX.GAME_WIN_MODULE);
        Fresh.Run("wait 0.6");
        float[] scores = { total, 0f, 0f };
        for (int i = 0; i < 3; i++)
        {
            CSGameManager.Instance.m_StageInfo[i].m_Score = scores[i];
            CSGameManager.Instance.m_StageInfo[i].m_IsSuccess = true;
        }
        Fresh.Run("click NextButton", "wait 5.8");
    }

    [Fact]
    public void PlayingAStageThrowsTheBallAndScoresIt()
    {
        Fresh.Start();
        ToMenu();
        Fresh.Run("click PlayButton");
        Release(Full);
        // Starting a play leaves 9 in the Heart pref. On a fresh start the record shows a 0.00M
        // high score and blank first and second scores.
        Assert.Equal(9, PlayerPrefs.GetInt("Heart"));
        Assert.Contains("playing Music3", Fresh.Run("show AudioManager"));
        Assert.Equal("0.00M", Text("HighScoreLabel"));
        Assert.Equal("---.--M", Text("FirstScoreLabel"));
        Assert.Equal("---.--M", Text("SecondScoreLabel"));
        Assert.Contains("text \"1st\"", Fresh.Run("show RoundLabel"));
        Assert.Contains("text \"100%\"", Fresh.Run("show EnergyLabel"));
        Assert.False(Active("EnergySlider") || Active("CircleBarPanel"));
        Assert.Contains("IsSuccess=1 RotateSpeed=1 Throw=True", Fresh.Run("show Kirara(Clone)"));
        Fresh.Run("send Kirara(Clone) OnThrowBall", "wait 0.5");
        // Half a second after the throw, the flying-hammer background has replaced the play
        // background. Only the max effect is on, which matches the full charge.
        Assert.True(Active("Background_FlyHammer") && !Active("BackGround_Play"));
        Assert.True(Active("KiraraFlyHammer(Clone)/MaxEffect"));
        Assert.False(Active("KiraraFlyHammer(Clone)/MidEffect") || Active("KiraraFlyHammer(Clone)/MinEffect"));
        Finish();
        Assert.True(Active("BackGround_Win") && Active("RewardPanel(Clone)"));
        Assert.Equal("198.50 M", Text("StageScoreLabel"));
        Assert.Empty(Debug.Errors);
    }

    [Fact]
    public void AFailedThrowDropsTheFailBallOnThePlayer()
    {
        Fresh.Start();
        ToMenu();
        Fresh.Run("click PlayButton");
        Release(Miss);
        // A Miss charge leaves the roll at 93.05 about z and IsSuccess at -3, so Finish takes the
        // failure branch.
        Assert.Contains("rotation (0, 0, 93.05)", Fresh.Run("show Roll"));
        Assert.Contains("IsSuccess=-3", Fresh.Run("show Kirara(Clone)"));
        Finish();
        Assert.False(Active("KiraraThrowball(Clone)"));
        Assert.True(Active("FailHammerHitEffect(Clone)"));
        int fall = GameObject.Find("Kirara(Clone)").GetComponent<Animator>().GetInteger("IsSuccess");
        Assert.True(fall == -1 || fall == -2);
        Assert.Equal("FAIL!", Text("StageScoreLabel"));
        Assert.Equal("FAIL!", Text("RewardPanel(Clone)/FinalRewardRoot/NormalStageReward/ScoreLabel"));
        Assert.False(Active("RewardPanel(Clone)/FinalRewardRoot/NormalStageReward/MeterLabel"));
        // A failed first stage records 0.00M as the first score, not the blank ---.--M.
        Assert.Equal("0.00M", Text("FirstScoreLabel"));
        Assert.True(Active("NextButton"));
        Assert.Empty(Debug.Errors);
    }

    [Fact]
    public void ThreeStagesGiveTheFinalResultAndReplayReturnsToTheMenu()
    {
        Fresh.Start();
        ToMenu();
        Fresh.Run("click PlayButton");
        string[] charges = { Full, Full, Quick };
        // Two Full throws of 198.50 and one Quick throw of 8.00, adding up to 405.
        string[] scores = { "198.50", "198.50", "8.00" };
        string[] counts = { "1", "2", "3" };
        string[] ordinals = { "st", "nd", "rd" };
        for (int stage = 0; stage < 3; stage++)
        {
            Assert.Equal(scores[stage] + " M", PlayStage(charges[stage]));
            Assert.Equal(counts[stage], Text("StageCountLabel"));
            Assert.Equal(ordinals[stage], Text("StageNumLabel"));
            // From stage 1 on, the first-score label holds 198.50. The second-score label is blank
            // after stage 1 and keeps stage 2's 198.50 after stage 3.
            Assert.Equal(stage == 0 ? "---.--M" : "198.50M", Text("SecondScoreLabel"));
            Assert.Equal("198.50M", Text("FirstScoreLabel"));
            Assert.Equal("clicked NextButton", Fresh.Run("click NextButton"));
        }
        Fresh.Run("wait 5.8");
        for (int i = 1; i <= 3; i++)
        {
            Assert.Equal(scores[i - 1], Text("RewardPanel(Clone)/FinalRewardRoot/FinalStage" + i + "/ScoreLabel"));
        }
        // 198.50 + 198.50 + 8.00 = 405. At this total the coins equal the total, so the balance
        // goes from the starting 2000 to 2405 in both the label and the PlayerMoney pref.
        Assert.Equal(405f, CSRewardPanel.Instance.m_TotalScore);
        Assert.Equal("405.00", Text("TotalScoreLabel"));
        Assert.Equal("405", Text("TotalMoney"));
        Assert.True(Active("Star1") && Active("Star2") && Active("Star3") && Active("StarEffect"));
        Assert.Equal(405f, PlayerPrefs.GetFloat("HiScore"));
        Assert.Equal("2405", Text("MoneyCount"));
        Assert.Equal("2405", PlayerPrefs.GetString("PlayerMoney"));
        Assert.Contains("Result=5", Fresh.Run("show Kirara(Clone)"));
        Fresh.Run("click RetryButton", "wait 1");
        Assert.True(Active("Menu") && Active("PlayButton") && Active("Kirara(Clone)"));
        Assert.Contains("anchoredPosition (8, 578.6)", Fresh.Run("show TopPanel"));
        Assert.Equal("0", Text("TotalMoney"));
        Assert.False(Active("Star1") || Active("Star2") || Active("Star3"));
        Assert.Empty(Debug.Errors);
    }

    [Fact]
    public void WatchVideoShowsAndClosesItsMoneyPanel()
    {
        Fresh.Start();
        ToMenu();
        Fresh.Run("click PlayButton");
        for (int stage = 0; stage < 3; stage++)
        {
            PlayStage(Quick);
            Fresh.Run("click NextButton");
        }
        Fresh.Run("wait 5.8");
        // The show answer has no SlideIn before the button is used, and reports SlideIn=False
        // after the retry.
        Assert.DoesNotContain("SlideIn", Fresh.Run("show WatchVideo"));
        Assert.Equal("clicked WatchVideoButton", Fresh.Run("click WatchVideoButton"));
        // One click sends exactly one video request and swaps the button for the money panel.
        // Closing the panel swaps them back, and a later click followed at once by Retry leaves
        // them that way.
        Assert.Equal(1, TapjoyDelegate.Instance.videoRequests);
        Assert.True(Active("VideoMoneyPanel") && !Active("WatchVideoButton"));
        Fresh.Run("click VideoMoneyCloseButton");
        Assert.True(Active("WatchVideoButton") && !Active("VideoMoneyPanel"));
        Fresh.Run("click WatchVideoButton", "click RetryButton");
        Assert.True(Active("WatchVideoButton") && !Active("VideoMoneyPanel"));
        Assert.Contains("SlideIn=False", Fresh.Run("show WatchVideo"));
        Assert.Empty(Debug.Errors);
    }

    [Fact]
    public void AStrongerThrowLandsFartherAndScoresTheDistanceTimes9Point5Over4()
    {
        Fresh.Start();
        ToMenu();
        Fresh.Run("click PlayButton");
        Release(Quick);
        Vector3 near = Finish();
        float nearScore = CSPlayerControllerScript.Instance.m_Score;
        Fresh.Run("click NextButton");
        Release(Half);
        Vector3 far = Finish();
        float farScore = CSPlayerControllerScript.Instance.m_Score;
        Vector3 start = CSPlayerControllerScript.Instance.m_BallCreatePoint;
        // The score is the ball's distance from its creation point times 9.5, rounded, then
        // divided by 4. For example, a distance of 10 gives Round(95) / 4 = 23.75.
        Assert.Equal(Mathf.Round(Vector3.Distance(start, near) * 9.5f) / 4, nearScore);
        Assert.Equal(Mathf.Round(Vector3.Distance(start, far) * 9.5f) / 4, farScore);
        // The Half throw must land more than 10 units farther along z. The stage label shows the
        // current score with " M", and the first-score label shows the first stage's score with
        // "M".
        Assert.True(far.z > near.z + 10f);
        Assert.True(farScore > nearScore);
        Assert.Equal(farScore.ToString("0.00") + " M", Text("StageScoreLabel"));
        Assert.Equal(nearScore.ToString("0.00") + "M", Text("FirstScoreLabel"));
        Assert.Empty(Debug.Errors);
    }

    [Fact]
    public void CoinsFollowTheBandOfTheTotal()
    {
        Fresh.Start();
        Fresh.Run("wait 4");
        // The expected coins equal each total times 0.7, 0.8, 0.9, 1 and 1.1 in turn, rounded. For
        // example, 499.25 × 1.1 = 549.175 gives 549, while 499 stays 499.
        var cases = new (float total, string coins)[]
        {
            (200f, "140"), (290f, "232"), (380f, "342"), (499f, "499"), (499.25f, "549")
        };
        foreach (var c in cases)
        {
            FinalResult(c.total);
            Assert.Equal(c.coins, Text("TotalMoney"));
            Assert.Equal(float.Parse(c.coins), PlayerPrefs.GetFloat("earnMoney"));
            // Retry and a short wait return to the menu, so the next case builds a new final
            // result in the same run.
            Fresh.Run("click RetryButton", "wait 0.3");
        }
        Assert.Empty(Debug.Errors);
    }

    [Fact]
    public void StarsOpenAsTheCoinCountPassesTheirWindows()
    {
        Fresh.Start();
        Fresh.Run("wait 4");
        // The totals sit at or just past 200, 290 and 380 to show where each star opens. Star3 and
        // StarEffect appear together only at 381.
        var cases = new (float total, string stars, string shining)[]
        {
            (200f, "", ""),
            (200.25f, "Star2", "RewardStar1"),
            (290.25f, "Star1 Star2", "RewardStar1 RewardStar2"),
            (380.25f, "Star1 Star2", "RewardStar1 RewardStar2"),
            (381f, "Star1 Star2 Star3 StarEffect", "RewardStar1 RewardStar2 RewardStar3")
        };
        foreach (var c in cases)
        {
            FinalResult(c.total);
            Assert.Equal(c.stars, string.Join(" ", Array.FindAll(new[] { "Star1", "Star2", "Star3", "StarEffect" }, Active)));
            Assert.Equal(c.shining, string.Join(" ", Array.FindAll(new[] { "RewardStar1", "RewardStar2", "RewardStar3" }, Active)));
            Fresh.Run("click RetryButton", "wait 0.3");
        }
        Assert.Empty(Debug.Errors);
    }

    [Fact]
    public void TheHighScoreIsSavedOnlyWhenBeaten()
    {
        Fresh.Start();
        Fresh.Run("wait 4");
        // A 250 total sets HiScore, and the lower 240 that follows leaves it at 250.
        var cases = new (float total, float high)[] { (250f, 250f), (240f, 250f) };
        foreach (var c in cases)
        {
            FinalResult(c.total);
            Assert.Equal(c.high, PlayerPrefs.GetFloat("HiScore"));
            Fresh.Run("click RetryButton", "wait 0.3");
        }
        Assert.Empty(Debug.Errors);
    }

    [Fact]
    public void ThePlayAfterTheThirdStageStartsAtStageOneWithTheRecordCleared()
    {
        Fresh.Start();
        ToMenu();
        // Records from an earlier round are planted and the stage count is set to 3, so Play must
        // begin a new round. The count goes back to 1, the first and second scores go blank, and
        // the high score stays at 300.
        CSPlayerDataScript.SaveHiScore(300f);
        CSGameManager.Instance.m_StageInfo[0].m_Score = 40f;
        CSRecordPanelScript.Instance.SetSecondScore(60f);
        CSGameManager.s_StageCount = 3;
        Fresh.Run("click PlayButton", "wait 0.5");
        Assert.Equal(1, CSGameManager.s_StageCount);
        Assert.Equal("300.00M", Text("HighScoreLabel"));
        Assert.Equal("---.--M", Text("FirstScoreLabel"));
        Assert.Equal("---.--M", Text("SecondScoreLabel"));
        Assert.Equal("1st", CSFingerMove.Instance.m_RoundLabel.text);
        Assert.Empty(Debug.Errors);
    }

    [Fact]
    public void CoinsEarnedAreAddedToTheBalanceAndKeptAfterARestart()
    {
        Fresh.Start();
        Fresh.Run("wait 4");
        Assert.Equal("2000", Text("MoneyCount"));
        // A 300 total earns 270 coins, lifting the balance from 2000 to 2270, and the restart
        // reads it back unchanged from the saved prefs.
        FinalResult(300f);
        Assert.Equal("2270", Text("MoneyCount"));
        Fresh.Restart();
        Fresh.Run("wait 4");
        Assert.Equal("2270", Text("MoneyCount"));
        Assert.Equal("2270", PlayerPrefs.GetString("PlayerMoney"));
        Assert.Empty(Debug.Errors);
    }
}
