using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Jobs 6 to 18: the fight scene as a player meets it.
/// </summary>
public class FightTests
{
    [Fact]
    public void DragMovesTheTiltedShipInsideItsBoundaryAndFireShootsPooledBolts()
    {
        Play.Scene("Start");
        Play.Invulnerable();
        Assert.Contains("player: (0.00, 0.00, 3.00)", Play.Do("wait 0.1"));
        Play.Do("fire on");
        // Three bolts show within 0.6 s of firing. After 3 more seconds there are exactly 10
        // clones, so firing longer does not make more than ten.
        Assert.Contains("Bolt=3", Play.Do("wait 0.6"));
        Play.Do("wait 3");
        Assert.Equal(10, Engine.Objects.Count(go => go.name.StartsWith("Bolt(Clone)")));
        Play.Do("fire off");
        Assert.DoesNotContain("Bolt=", Play.Do("wait 1"));

        // Holding the mouse left of centre moves the ship and rolls it. A quaternion z of 0.17 to
        // 0.18 is the sine of half the roll under the stub's Axis, which is a roll of about 20
        // degrees.
        Engine.MouseHeld = true;
        Engine.MouseX = -1;
        Engine.Run(0.5f);
        Assert.InRange(Play.Player.transform.rotation.z, 0.17f, 0.18f);
        Assert.InRange(Play.Player.transform.position.x, -2.5f, -2f);
        // The drag ends with the ship just past x 5.5 and z 10, the tight ranges marking where
        // movement stops, and with the roll back to zero.
        Play.Do("drag 1 1 3");
        Vector3 position = Play.Player.transform.position;
        Assert.InRange(position.x, 5.5f, 5.61f);
        Assert.InRange(position.z, 10f, 10.11f);
        Assert.Equal(0f, Play.Player.transform.rotation.z);

        // Let go in a frame without a physics step, the ship no longer follows the mouse.
        Engine.MouseHeld = true;
        Engine.MouseX = -0.5f;
        Engine.Run(0.1f);
        float x;
        // Frames run until one leaves x unchanged, so the ship has caught up with the held mouse
        // before the release.
        do
        {
            x = Play.Player.transform.position.x;
            Engine.Frame();
        } while (Play.Player.transform.position.x != x);
        // The x read two frames after release must hold for the next 0.5 s.
        Engine.Run(5 * Engine.FrameTime);
        Engine.MouseHeld = false;
        Engine.Run(2 * Engine.FrameTime);
        x = Play.Player.transform.position.x;
        Engine.Run(0.5f);
        Assert.Equal(x, Play.Player.transform.position.x);
    }

    [Fact]
    public void WavesBringRowsOfRocksFlyersAndASpecialWaveWithItsBanners()
    {
        Play.Scene("Start", 3);
        Play.Invulnerable();
        // Rocks must come within 3 s in a NORMAL wave, and comets within 40 s. After rthymsNum is
        // zeroed, a wave type past NORMAL must follow within 30 s.
        Assert.True(Play.RunUntil(() => Play.Count("Asteroid") > 0, 3));
        Assert.Equal(GameController.WAVE_TYPE.NORMAL, Play.Game.waveType);
        Assert.True(Play.RunUntil(() => Play.Count("Comet") > 0, 40));
        Play.Game.rthymsNum = 0;
        Assert.True(Play.RunUntil(() => Play.Game.waveType > GameController.WAVE_TYPE.NORMAL, 30));
        string[] enter = { "<color=yellow>进入暴乱小行星带</color>", "<color=yellow>进入巨型小行星带</color>", "<color=yellow>遭遇外星人编队</color>" };
        string[] leave = { "离开暴乱小行星带", "离开巨型小行星带", "击溃外星人编队" };
        // The index relies on RIOT and the two special wave types after it being consecutive in
        // the enum: RIOT gives 0, the next 1 and the next 2, indexing both banner arrays.
        int wave = Play.Game.waveType - GameController.WAVE_TYPE.RIOT;
        Assert.Contains("levelBoard: " + enter[wave], Screen.Show());
        if (Play.Game.waveType == GameController.WAVE_TYPE.HUNT)
            Play.Game.enemyNumCount = 99;
        Assert.True(Play.ShowsUntil("levelBoard: " + leave[wave], 60));
    }

    [Fact]
    public void BoltsWearRocksAndEnemiesDownAndKillsScoreWithExplosions()
    {
        Play.Scene("Start");
        GameController game = Play.Game;
        // Pool 1 gives a rock at z 7, ahead of the player at z 3. Its m_life reads 1 after the
        // first hit effect, so it takes a further hit to go.
        GameObject rock = game.objectPool[1].GetObjFromPool(new Vector3(0, 0, 7), Quaternion.identity, 2, -0.01f);
        Play.Do("fire on");
        Assert.True(Play.RunUntil(() => Play.Count("ParticalAsteroid") > 0, 1));
        Assert.True(rock.activeSelf);
        Assert.Equal(1, rock.GetComponent<DestroyController>().m_life);
        Assert.True(Play.RunUntil(() => !rock.activeSelf, 1));
        // The kill lifts the score from 0 to 150, which leaves levelType at EAZY.
        Assert.Contains("scoreText: 得分: 150", Screen.Show());
        Assert.Equal(1, Play.Count("AsteroidBom"));
        Assert.Equal(GameController.LEVEL_TYPE.EAZY, game.levelType);

        // Spawn index 4 is an enemy: its kill adds 500, taking 150 to 650. It is destroyed rather
        // than deactivated, so the reference compares equal to null.
        GameObject enemy = Play.Spawn(4, new Vector3(0, 0, 8));
        Assert.True(Play.RunUntil(() => enemy == null, 2));
        Assert.Contains("scoreText: 得分: 650", Screen.Show());
        Assert.True(Play.Count("Explosion") > 0);
    }

    [Fact]
    public void ScoreTiersShowTheirTipsAndRaiseRhythmUpToCrazyMode()
    {
        Play.Scene("Start");
        GameController game = Play.Game;
        // Tier trace: 100 stays EAZY, a total of 15000 gives NORMAL with a 0.47 bar, and 40000
        // gives MID with rthyms_level 5.
        game.AddScore(100);
        Assert.Equal(GameController.LEVEL_TYPE.EAZY, game.levelType);
        game.AddScore(14900);
        Assert.Equal(GameController.LEVEL_TYPE.NORMAL, game.levelType);
        string screen = Play.Do("wait 0.1");
        Assert.Contains("fightResult1: 勇士，干的不赖", screen);
        Assert.Contains("m_warthbar = 0.47", screen);
        game.AddScore(25000);
        Assert.Equal(GameController.LEVEL_TYPE.MID, game.levelType);
        Assert.Contains("fightResult1: 勇士，干的漂亮", Play.Do("wait 0.1"));
        Assert.Equal(5, game.rthyms_level);

        // With exciting_level 1, reaching 58000 sets rthyms_level 15, crazy mode and a full bar.
        // Another 2000, making 60000, ends crazy mode.
        game.exciting_level = 1;
        game.AddScore(18000);
        Assert.Equal(15, game.rthyms_level);
        Assert.True(BGScroller.isCrazy);
        screen = Play.Do("wait 0.1");
        Assert.Contains("m_warthbar = 1.00", screen);
        Assert.Contains("blustTip: 燃烧战意，加速！", screen);
        game.AddScore(2000);
        Assert.False(BGScroller.isCrazy);
    }

    [Fact]
    public void BackgroundScrollsAndWrapsThenBoostsAfter10000AndRampsDown()
    {
        Play.Scene("Start");
        Play.Invulnerable();
        // A z between 29.7 and 29.8 after 1 s, and one inside 0 to 30 at the end, show that the
        // background scrolls yet wraps within that span.
        BGScroller scroller = Play.Get<BGScroller>("Background");
        Play.Do("wait 1");
        Assert.InRange(scroller.transform.position.z, 29.7f, 29.8f);
        // At 10001 points the boost tip shows; it is gone 3 s later, and after 3.2 s more
        // blustSpeed holds at 25.
        Play.Game.AddScore(10001);
        Assert.Contains("blustTip: 趁热打铁，加速！", Play.Do("wait 0.1"));
        Assert.DoesNotContain("blustTip", Play.Do("wait 3"));
        Assert.True(scroller.blustOK);
        Play.Do("wait 3.2");
        Assert.Equal(25f, scroller.blustSpeed);
        // The two calls bring the total to 14002. That starts the ramp-down and counts one boost:
        // within 3.5 s the speed passes through 1 to 24 down to 0.25, and blustOK clears.
        Play.Game.AddScore(4000);
        Play.Game.AddScore(1);
        Assert.True(scroller.isblustOut);
        Assert.Equal(1, scroller.blustTimes);
        Play.Do("wait 1.5");
        Assert.InRange(scroller.blustSpeed, 1f, 24f);
        Play.Do("wait 2");
        Assert.Equal(0.25f, scroller.blustSpeed);
        Assert.False(scroller.blustOK);
        Assert.InRange(scroller.transform.position.z, 0f, 30f);
    }

    [Fact]
    public void EnemiesShootBurstAndChargeTheirLaserWhileSweepingTheirBoundary()
    {
        Play.Scene("Start");
        Play.Invulnerable();
        // Spawn 4 fires EnemyBolt and keeps moving, from z 16 to between 9 and 13 in 1.6 s. Spawn
        // 8 stops to fire EnemyBolt1 and moves again a second later.
        GameObject single = Play.Spawn(4, new Vector3(4.5f, 0, 16));
        GameObject burst = Play.Spawn(8, new Vector3(-3, 0, 16));
        Play.Do("wait 1.6");
        Assert.InRange(single.transform.position.z, 9f, 13f);
        Assert.True(Play.Count("EnemyBolt") > 0);
        Assert.False(burst.GetComponent<EnemyController>().ismove);
        Assert.True(Play.Count("EnemyBolt1") > 0);
        Play.Do("wait 1");
        Assert.True(burst.GetComponent<EnemyController>().ismove);
        // By then the single enemy sweeps toward negative x and stays within x of plus or minus 5.
        Assert.True(single.GetComponent<Rigidbody>().velocity.x < 0);
        Assert.InRange(single.transform.position.x, -5f, 5f);

        // Spawn 9 carries a child LaserController. Its beam turns on within 2 s and grows past 0.5
        // on z, and setting isHit on the carrier cuts it back to 0 within 0.1 s.
        GameObject laser = Play.Spawn(9, new Vector3(0, 0, 12));
        LaserController beam = laser.GetComponentInChildren<LaserController>();
        Assert.True(Play.RunUntil(() => beam.islaser, 2));
        Play.Do("wait 0.3");
        Assert.True(beam.transform.localScale.z > 0.5f);
        laser.GetComponent<DestroyController>().isHit = true;
        Play.Do("wait 0.1");
        Assert.False(beam.islaser);
        Assert.Equal(0f, beam.transform.localScale.z);
        // A laser object then appears within 10 s. One frame later the carrier stands still and
        // the tagged laser sits at exactly z 3.7.
        Assert.True(Play.RunUntil(() => Play.Count("laser") > 0, 10));
        Engine.Frame();
        Assert.False(laser.GetComponent<EnemyController>().ismove);
        Assert.Equal(3.7f, GameObject.FindWithTag("laser").transform.position.z);
    }

    [Fact]
    public void WhatLeavesTheBoundaryIsPooledOrDestroyedAndEffectsGoBack()
    {
        Play.Scene("Start");
        GameController game = Play.Game;
        game.waveType = GameController.WAVE_TYPE.NORMAL;
        // Objects are placed to leave the boundary: a pool-0 rock at z -5, behind the player, and
        // a comet (spawn 10) at x -7. One object is also taken from each effect pool of the
        // boundary.
        GameObject rock = game.objectPool[0].GetObjFromPool(new Vector3(5, 0, -5), Quaternion.identity, 1, -5f);
        GameObject comet = Play.Spawn(10, new Vector3(-7, 0, 12));
        BoundaryController boundary = Play.Get<BoundaryController>("Boundary");
        GameObject blast = boundary.explosionPool[0].GetObjFromPool(Vector3.zero, Quaternion.identity);
        GameObject dust = boundary.asteroidExpPool[0].GetObjFromPool(Vector3.zero, Quaternion.identity);
        Play.Do("fire on");
        Play.Do("wait 0.1");
        Play.Do("fire off");
        // At about 0.55 s the explosion effect is inactive while the asteroid effect is still
        // active; by about 1.05 s the asteroid effect is inactive too.
        Play.Do("wait 0.45");
        Assert.False(blast.activeSelf);
        Assert.True(dust.activeSelf);
        Play.Do("wait 0.5");
        Assert.False(dust.activeSelf);
        Assert.False(rock.activeSelf);
        Assert.True(comet == null);
        Assert.False(game.exciting_success);
        Assert.Equal(0, Play.Count("Bolt"));
        // Five draws from pool 0 yield the same rock object, so leaving the boundary put it back
        // in the pool rather than destroying it.
        Assert.Contains(rock, Enumerable.Range(0, 5).Select(i => game.objectPool[0].GetObjFromPool(Vector3.zero, Quaternion.identity)));
    }

    /// <summary>
    /// Ends the run with a total of exactly score, added as 100 and then the rest when score is
    /// positive; Die(0) adds nothing. It puts a pool-0 rock 1.5 ahead of the player on z and
    /// asserts the player is gone within 1 s.
    /// </summary>
    static void Die(int score)
    {
        if (score > 0)
        {
            Play.Game.AddScore(100);
            Play.Game.AddScore(score - 100);
        }
        Vector3 at = Play.Player.transform.position;
        Play.Game.objectPool[0].GetObjFromPool(new Vector3(at.x, 0, at.z + 1.5f), Quaternion.identity, 1, -5f);
        Assert.True(Play.RunUntil(() => Play.Player == null, 1));
    }

    [Fact]
    public void ContactKillsThePlayerInSlowMotionThenResultsAndTheEndMenu()
    {
        // The profile is seeded before loading: a record of 5000 and both experience counters at
        // 1400.
        Play.Fresh();
        PlayerPrefs.SetInt("PlayerHiscore", 5000);
        PlayerPrefs.SetInt("exp_total", 1400);
        PlayerPrefs.SetInt("exp_up", 1400);
        Play.Load("Start");
        Die(20000);
        string screen = Screen.Show();
        Assert.Contains("fightResult2: <color=red>你被</color> <color=yellow>小行星</color> <color=red>撞毁</color>", screen);
        Assert.Contains("fightResult: 创造纪录", screen);
        // The record gain is 20000 - 5000 = 15000, and time is held at a scale of 0.1 while these
        // first results show.
        Assert.Contains("fightResult1: 你的纪录提高了<color=yellow>15000</color>分", screen);
        Assert.Contains("player: none", screen);
        Assert.DoesNotContain("[pauseText]", screen);
        Assert.Equal(0.1f, Time.timeScale);
        Assert.Equal(20000, PlayerPrefs.GetInt("PlayerHiscore"));

        // Within 5 s, 240 experience is granted and time runs at 1 again. After the level-up,
        // level and silver_num are 1 and exp_up has gone from 1400 to 140.
        Assert.True(Play.ShowsUntil("expGet: 获得<color=yellow>240</color>点经验", 5));
        Assert.Equal(1f, Time.timeScale);
        Assert.Contains("fightResult1: 授予<color=yellow>铁十字</color>荣誉勋章", Screen.Show());
        Assert.True(Play.ShowsUntil("levelUp: 祝贺勇士晋升<color=yellow>二级飞行员</color>", 3));
        Assert.True(Play.ShowsUntil("[quitText]\n[playagainText]\n[recordText]", 3));
        Assert.Equal(1, PlayerPrefs.GetInt("silver_num"));
        Assert.Equal(1, PlayerPrefs.GetInt("level"));
        Assert.Equal(140, PlayerPrefs.GetInt("exp_up"));
    }

    [Fact]
    public void EnemyShotKillsWithItsCauseAndAnUnbeatenRecordIsAPlainGameOver()
    {
        Play.Fresh();
        PlayerPrefs.SetInt("PlayerHiscore", 5000);
        Play.Load("Start");
        // With the same record and no score, the shot gives its own cause line, the 5000 record
        // stays, 0 experience is granted and no level-up shows.
        boundaryShot();
        string screen = Screen.Show();
        Assert.Contains("fightResult2: <color=red>你被</color> <color=yellow>炮弹</color> <color=red>击毁</color>", screen);
        Assert.Contains("fightResult: <color=red>游戏结束</color>", screen);
        Assert.Equal(5000, PlayerPrefs.GetInt("PlayerHiscore"));
        Assert.True(Play.ShowsUntil("expGet: 获得<color=yellow>0</color>点经验", 5));
        Assert.DoesNotContain("levelUp", Screen.Show());
    }

    /// <summary>
    /// Takes an enemy bolt from the boundary's first enemy-bolt pool at z 4.5, 1.5 past the
    /// player's start, and waits at most 1 s for the player to be destroyed.
    /// </summary>
    static void boundaryShot()
    {
        Vector3 at = new Vector3(0, 0, 4.5f);
        Play.Get<BoundaryController>("Boundary").enemyBoltPool[0].GetObjFromPool(at, Quaternion.identity, 2);
        Assert.True(Play.RunUntil(() => Play.Player == null, 1));
    }

    [Fact]
    public void PauseStopsTimeResumeGoesOnQuitEndsAndPlayAgainStartsAfresh()
    {
        Play.Scene("Start");
        // Pausing sets timeScale to 0 and swaps the pause button for resume and quit. A drag
        // during the pause advances neither Time.time nor the player.
        string screen = Play.Do("click pauseText");
        Assert.Contains("timeScale=0", screen);
        Assert.Contains("[resumeText]\n[quitText]", screen);
        Assert.DoesNotContain("[pauseText]", screen);
        float paused = Time.time;
        Play.Do("drag 1 0 1");
        Assert.Equal(paused, Time.time);
        Assert.Equal(0f, Play.Player.transform.position.x);
        screen = Play.Do("click resumeText");
        Assert.Contains("timeScale=1", screen);
        Assert.Contains("[pauseText]", screen);
        Assert.DoesNotContain("[resumeText]", screen);
        Play.Do("click pauseText");
        Play.Do("click quitText");
        Assert.True(Engine.QuitCalled);

        // A second run ends through Die(300). Play again from the end menu must reset the score to
        // 0, clear the static gameOver and bring a player back.
        Play.Scene("Start");
        Die(300);
        Assert.True(Play.ShowsUntil("[playagainText]", 10));
        screen = Play.Do("click playagainText");
        Assert.Contains("scoreText: 得分: 0", Play.Do("wait 0.1"));
        Assert.Contains("[pauseText]", Screen.Show());
        Assert.False(GameController.gameOver);
        Assert.NotNull(Play.Player);

        // Paused in the very frames where their waits end, the waves and the hints go on after resume.
        Play.Scene("Start");
        Play.Invulnerable();
        Play.Game.AddScore(100);
        // The pauser pauses in Update every frame and the loop resumes after each of the 360
        // frames, so any wait that ends in one of them meets a pause. Once the pauser is
        // destroyed, waves and hints must still come.
        var pauser = new GameObject("pauser");
        pauser.AddComponent<PauseDuringUpdate>();
        for (int i = 0; i < 6 * 60; i++)
        {
            Engine.Frame();
            Play.Game.isResume();
        }
        UnityEngine.Object.Destroy(pauser);
        Assert.True(Play.RunUntil(() => Play.Count("Asteroid") > 0, 3));
        Assert.True(Play.ShowsUntil("talkTip: 勇士", 12));
    }

    // Pauses during Update, as a click does in the engine, before that frame's coroutines go on.
    class PauseDuringUpdate : MonoBehaviour
    {
        void Update()
        {
            Play.Game.isPause();
        }
    }

    [Fact]
    public void RecordFromTheEndMenuShowsThePilotAndItsButtonsWork()
    {
        Play.Scene("Start");
        Die(1200);
        Assert.True(Play.ShowsUntil("[recordText]", 10));
        // After a 1200 run, the record screen shows one battle and a 1200 record and hides the
        // score and bar. isquitRecord goes back to the end menu with the score still at 1200.
        string screen = Play.Do("click recordText");
        Assert.Contains("fightTimes: 战斗次数:  <color=yellow>1</color>", screen);
        Assert.Contains("fight_Hiscore: 战斗纪录:  <color=yellow>1200</color>", screen);
        Assert.DoesNotContain("scoreText", screen);
        Assert.DoesNotContain("m_warthbar", screen);
        screen = Play.Do("click isquitRecord");
        Assert.Contains("scoreText: 得分: 1200", screen);
        Assert.Contains("[playagainText]", screen);
        Play.Do("click recordText");
        // playText starts a new run from the record screen, with a score of 0 and the record view
        // gone.
        Play.Do("click playText");
        screen = Play.Do("wait 0.1");
        Assert.Contains("scoreText: 得分: 0", screen);
        Assert.DoesNotContain("fightTimes", screen);

        // Adding 1500 directly and then calling Die(0) ends the run at 1500, above the 1200
        // reached earlier. After exitText quits, both PlayerPrefs and the static m_hiscore hold
        // 1500.
        Play.Game.AddScore(1500);
        Die(0);
        Assert.True(Play.ShowsUntil("[recordText]", 10));
        Play.Do("click recordText");
        Play.Do("click exitText");
        Assert.True(Engine.QuitCalled);
        Assert.Equal(1500, PlayerPrefs.GetInt("PlayerHiscore"));
        Assert.Equal(1500, GameController.m_hiscore);
    }

    [Fact]
    public void HintsComeDuringTheFightAndTheFpsCounterTakesItsColours()
    {
        Play.Scene("Start");
        Play.Invulnerable();
        // With no score, no hint shows within 6 s. After reloading and scoring 100, one shows
        // within 6 s and clears within 2.1 s.
        Assert.False(Play.ShowsUntil("talkTip: 勇士", 6));
        Play.Scene("Start");
        Play.Invulnerable();
        Play.Game.AddScore(100);
        Assert.True(Play.ShowsUntil("talkTip: 勇士", 6));
        Assert.True(Play.RunUntil(() => !Screen.Show().Contains("talkTip:"), 2.1f));
        Text fps = Play.Get<Text>("fpsText");
        // The fps check runs on wall-clock time. Frames run back to back for 1.1 s, then one more,
        // and fpsText must be green. Then each frame follows a 100 ms sleep for 2.1 s, at most
        // about ten frames a second, and it must be red.
        var clock = System.Diagnostics.Stopwatch.StartNew();
        while (clock.ElapsedMilliseconds < 1100)
            Engine.Frame();
        Engine.Frame();
        Assert.Equal(new Color(0, 1, 0), fps.color);
        clock.Restart();
        while (clock.ElapsedMilliseconds < 2100)
        {
            System.Threading.Thread.Sleep(100);
            Engine.Frame();
        }
        Assert.Equal(new Color(1, 0, 0), fps.color);
        Assert.Matches("fps: [0-9]+", fps.text);
    }

    [Fact]
    public void TheProfileKeepsBattlesAndTheFirstBattleAcrossRuns()
    {
        // The first load sets firstTime and lastTime to the same value and counts times as 1. The
        // 1.1 s sleep lets the clock move on, so the second load can count 2, keep firstTime,
        // change lastTime and give fight_times 2.
        Play.Fresh();
        Play.Load("Start");
        string first = PlayerPrefs.GetString("firstTime");
        Assert.Equal(first, PlayerPrefs.GetString("lastTime"));
        Assert.Equal(1, PlayerPrefs.GetInt("times"));
        Engine.Reset();
        System.Threading.Thread.Sleep(1100);
        Play.Load("Start");
        Assert.Equal(2, PlayerPrefs.GetInt("times"));
        Assert.Equal(first, PlayerPrefs.GetString("firstTime"));
        Assert.NotEqual(first, PlayerPrefs.GetString("lastTime"));
        Assert.Equal(2, SavePlayerDate.PlayerData.fight_times);
    }

    [Fact]
    public void TestBugMeasuresFromItsStartTimeAndKeepsThePosition()
    {
        Play.Scene("Start");
        // testBUG is put on the player with a lifetime of 1. After a 0.5 s drag its pos matches
        // the player's x past 2, and test() is true with time 0. After 2 s, two more calls both
        // return false.
        testBUG bug = Play.Player.AddComponent<testBUG>();
        bug.lifetime = 1;
        Play.Do("drag 1 0 0.5");
        Assert.Equal(Play.Player.transform.position.x, bug.pos.x);
        Assert.True(bug.pos.x > 2);
        Assert.True(bug.test());
        Assert.Equal(0f, bug.time);
        Play.Do("wait 2");
        Assert.False(bug.test());
        Assert.False(bug.test());
    }
}
