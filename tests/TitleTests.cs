/*
 * Drives the Title scene the way a player would, through Play's text commands and the rendered
 * screen text. It covers the timed intro, skipping it with overTitle, the start button's route
 * through Load into the fight, the pilot record filled from preset PlayerPrefs, and the medal
 * tips. Profile must be written between Play.Fresh and Play.Load so that the record panel reads
 * it.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// Jobs 1 to 5: the title intro, skipping it, loading the fight, the pilot record and the medals.
/// </summary>
public class TitleTests
{
    [Fact]
    public void IntroFadesThroughTheMessagesIntoTheMenu()
    {
        string screen = Play.Scene("Title");
        Assert.Contains("Messages0:", screen);
        Assert.DoesNotContain("[startText]", screen);
        // Each message replaces the one before: 3.5 seconds to the second, 2.5 more to the third,
        // and 2 more to the menu with its three buttons in order.
        screen = Play.Do("wait 3.5");
        Assert.Contains("Messages1:", screen);
        Assert.DoesNotContain("Messages0:", screen);
        screen = Play.Do("wait 2.5");
        Assert.Contains("Messages2:", screen);
        screen = Play.Do("wait 2");
        Assert.DoesNotContain("Messages", screen);
        Assert.Contains("[startText]\n[recordText]\n[quitText]", screen);
    }

    [Fact]
    public void OverTitleSkipsTheIntroAndHiddenButtonsDoNothing()
    {
        Play.Scene("Title");
        // Menu buttons are hidden during the intro, so the click is refused and the title stays;
        // an unknown command gets a cannot-read reply.
        string screen = Play.Do("click startText");
        Assert.StartsWith("no clickable button: startText", screen);
        Assert.Contains("== Title", screen);
        Assert.Equal("? cannot read: jump 3", Play.Do("jump 3"));
        screen = Play.Do("click overTitle");
        Assert.DoesNotContain("Messages0:", screen);
        Assert.Contains("[startText]\n[recordText]\n[quitText]", screen);
        // Skipping leaves the fade image fully transparent.
        Assert.Equal(0f, Play.Get<UnityEngine.UI.Image>("fadeIn").color.a);
    }

    [Fact]
    public void StartFadesThenLoadsWithATipUpTo100ThenTheFight()
    {
        Play.Scene("Title");
        Play.Do("click overTitle");
        Play.Do("click startText");
        // Each step must appear within its time limit: the Load scene, a percentage tip, 100
        // percent, and then the fight with its pause button.
        Assert.True(Play.ShowsUntil("== Load", 1));
        Assert.True(Play.ShowsUntil("%)", 1));
        Assert.True(Play.ShowsUntil("  (100%)", 3));
        Assert.True(Play.ShowsUntil("== Start", 1));
        Assert.Contains("[pauseText]", Screen.Show());
    }

    static void Profile()
    {
        PlayerPrefs.SetInt("times", 3);
        PlayerPrefs.SetInt("PlayerHiscore", 1234);
        PlayerPrefs.SetString("firstTime", "2026.1.2  3:4:5");
        PlayerPrefs.SetString("lastTime", "2026.12.1  9:5:7");
        // Level 1 with 1500 of 6000 shows the second pilot rank and a bar of 1500 / 6000 = 0.25.
        PlayerPrefs.SetInt("level", 1);
        PlayerPrefs.SetInt("exp_up", 1500);
        PlayerPrefs.SetInt("level_exp", 6000);
        // Two silver medals show as ×2 on the first honor slot, and its gray cover is hidden.
        PlayerPrefs.SetInt("silver_num", 2);
        PlayerPrefs.SetInt("issilver", 1);
    }

    [Fact]
    public void RecordShowsTheProfileAndItsButtonsGoBackPlayAndQuit()
    {
        Play.Fresh();
        Profile();
        Play.Load("Title");
        Play.Do("click overTitle");
        string screen = Play.Do("click recordText");
        Assert.Contains("fightLevelText: 机师等级:   <color=yellow>二级飞行员</color>", screen);
        Assert.Contains("m_expbar = 0.25", screen);
        Assert.Contains("fightExpText: <color=yellow>(1500/6000)</color>", screen);
        Assert.Contains("fightTimes: 战斗次数:  <color=yellow>3</color>", screen);
        Assert.Contains("fight_Hiscore: 战斗纪录:  <color=yellow>1234</color>", screen);
        Assert.Contains("firstFightText: 首次出征:  <color=yellow>2026.1.2  3:4:5</color>", screen);
        Assert.Contains("lastFightText: 上次出征:  <color=yellow>2026.12.1  9:5:7</color>", screen);
        Assert.Contains("fight_honor0: ×2", screen);
        Assert.False(Play.Get<UnityEngine.UI.Image>("fight_honor_gray0").gameObject.activeSelf);
        Assert.DoesNotContain("[startText]", screen);

        // Closing the record returns to the menu.
        screen = Play.Do("click isquitRecord");
        Assert.DoesNotContain("fightTimes", screen);
        Assert.Contains("[startText]", screen);

        Play.Do("click recordText");
        Play.Do("click playText");
        // Play from the record goes straight into the fight within 0.1 seconds.
        Assert.Contains("== Start", Play.Do("wait 0.1"));

        // Each quit path starts from its own freshly loaded title.
        Play.Scene("Title");
        Play.Do("click overTitle");
        Play.Do("click recordText");
        Play.Do("click exitText");
        Assert.True(Engine.QuitCalled);
        Play.Scene("Title");
        Play.Do("click overTitle");
        Play.Do("click quitText");
        Assert.True(Engine.QuitCalled);
    }

    [Fact]
    public void MedalTipShowsNameConditionAndCountUntilTheNextClick()
    {
        Play.Fresh();
        Profile();
        Play.Load("Title");
        Play.Do("click overTitle");
        Play.Do("click recordText");
        // The first tip lights only the first icon, shows the score range as its condition and
        // shows the saved count of 2; a medal never won shows 0.
        string screen = Play.Do("click honor01_Tips");
        Assert.Contains("honorTitle: 铁十字勋章", screen);
        Assert.Contains("honorTips: 分数达到<color=yellow>15000~40000</color>之间", screen);
        Assert.Contains("honorNum: <color=yellow>获得数量:  </color>2", screen);
        Assert.True(Play.Get<UnityEngine.UI.Image>("honorIcon0").gameObject.activeSelf);
        Assert.False(Play.Get<UnityEngine.UI.Image>("honorIcon1").gameObject.activeSelf);
        screen = Play.Do("click honor04_Tips");
        Assert.Contains("honorTitle: 钻石双剑骑士勋章", screen);
        Assert.Contains("honorNum: <color=yellow>获得数量:  </color>0", screen);
        // A bare click closes the tip.
        screen = Play.Do("click");
        Assert.DoesNotContain("honorTitle", screen);
    }
}
