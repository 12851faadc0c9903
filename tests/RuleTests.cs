/*
 * Tests the game's levelling, scoring, spawning, boost, pooling and collision rules by calling
 * components directly, without playing a fight. Each test first loads a fresh scene through Play.
 * It then sets public fields, static fields or private members through Call, Set and Field, and
 * asserts the exact numbers that come back. Several tests run one engine frame before checking, so
 * that start-up and destruction work by the components has taken effect.
 */
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;
using Level = GameController.LEVEL_TYPE;
using PlayerData = SavePlayerDate.PlayerData;

/// <summary>
/// The rules that the jobs rest on, related cases grouped.
/// </summary>
public class RuleTests
{
    /// <summary>
    /// Instance members of any visibility, so private fields and methods of the game components can
    /// be reached; static members are not found with these flags.
    /// </summary>
    const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

    /// <summary>
    /// Looks the method up by name alone, so an overloaded name makes GetMethod throw
    /// AmbiguousMatchException; the result comes back boxed and must be cast by the caller.
    /// </summary>
    static object Call(object target, string method, params object[] arguments)
    {
        return target.GetType().GetMethod(method, Members).Invoke(target, arguments);
    }

    static void Set(object target, string field, object value)
    {
        FieldInfo info = target.GetType().GetField(field, Members);
        // Enum fields are given as strings such as "RIGHT" and parsed here, so a test can set a
        // private enum without naming its type; any other value is passed to SetValue as given.
        info.SetValue(target, info.FieldType.IsEnum ? Enum.Parse(info.FieldType, (string)value) : value);
    }

    static T Field<T>(object target, string field)
    {
        // A value-type field must be read with its exact type, because unboxing an int as a float
        // throws; Field<object> with ToString reads an enum by name.
        return (T)target.GetType().GetField(field, Members).GetValue(target);
    }

    [Fact]
    public void LevelUpPromotesByCumulativeBandsAndRebasesOnlyOnPromotion()
    {
        Play.Scene("Title");
        SavePlayerDate save = Play.Get<SavePlayerDate>("TitleController");
        // levelUp adds this gain each time it is called, so the repeated calls below stack it:
        // 1000, then 2000, which passes 1500 and leaves 500 at the next level, then 1500 against
        // 6000.
        GameController.fight_exp = 1000;
        Assert.False(save.levelUp());
        Assert.Equal(1000, PlayerData.fight_exp_up);
        Assert.Equal(1500, PlayerData.fight_level_exp);
        Assert.True(save.levelUp());
        Assert.Equal(SavePlayerDate.Fight_Level.二级飞行员, PlayerData.fight_level);
        Assert.Equal(500, PlayerData.fight_exp_up);
        Assert.Equal(6000, PlayerData.fight_level_exp);
        Assert.False(save.levelUp());
        Assert.Equal(1500, PlayerData.fight_exp_up);
        // 1500 + 350000 = 351500 jumps several levels in one call and leaves 500 over; the total
        // counts every gain, 3 × 1000 + 350000 = 353000.
        GameController.fight_exp = 350000;
        Assert.True(save.levelUp());
        Assert.Equal(SavePlayerDate.Fight_Level.太空清道夫, PlayerData.fight_level);
        Assert.Equal(500, PlayerData.fight_exp_up);
        Assert.Equal(1000000, PlayerPrefs.GetInt("level_exp"));
        Assert.Equal(5, PlayerPrefs.GetInt("level"));
        Assert.Equal(5, PlayerPrefs.GetInt("level_next"));
        Assert.Equal(353000, PlayerPrefs.GetInt("exp_total"));
    }

    /// <summary>
    /// With a score of 10000, each level gives its own experience, and from NORMAL up each call
    /// also awards that level's medal.
    /// </summary>
    [Theory]
    [InlineData(Level.NONE, 0, null)]
    [InlineData(Level.EAZY, 100, null)]
    [InlineData(Level.NORMAL, 120, "silver")]
    [InlineData(Level.MID, 150, "gold")]
    [InlineData(Level.HARD, 200, "diamond")]
    [InlineData(Level.HELL, 400, "swords")]
    public void ExperienceAndMedalsFollowTheLevel(Level level, int exp, string medal)
    {
        Play.Scene("Start");
        GameController game = Play.Game;
        game.levelType = level;
        GameController.m_score = 10000;
        Assert.Equal(exp, game.getExp());
        // A second call, so the medal count reaches 2 and shows each call adds one.
        game.getExp();
        if (medal != null)
        {
            Assert.Equal(2, PlayerPrefs.GetInt(medal + "_num"));
            Assert.Equal(1, PlayerPrefs.GetInt("is" + medal));
            Assert.Contains("荣誉勋章", game.m_fightResult.fightResult1.text);
        }
    }

    [Fact]
    public void RhythmLevelFollowsTheScoreCycleAndTheSuccessStreak()
    {
        Play.Scene("Start");
        GameController game = Play.Game;
        game.AddScore(100);
        // 100 + 29899 = 29999 gives level 14, and 1001 more (31000) brings it back to 0, so the
        // level wraps with the score.
        game.AddScore(29899);
        Assert.Equal(14, game.rthyms_level);
        game.AddScore(1001);
        Assert.Equal(0, game.rthyms_level);

        // The first success keeps the level at 0 with time 16; the second raises it to 1, shortens
        // the time to 14 and narrows the interval to 0.3.
        Call(game, "playerSuccess");
        Assert.Equal(0, game.exciting_level);
        Assert.Equal(16f, game.excitingTIME);
        Call(game, "playerSuccess");
        Assert.Equal(1, game.exciting_level);
        Assert.Equal(14f, game.excitingTIME);
        Assert.Equal(1, game.rthyms_level);
        Assert.Equal(0.3f, Field<float>(game, "exciting_interval"), 4);

        for (int i = 0; i < 3; i++)
        {
            // playerSuccess reads this flag as a failed round; it is cleared before each call
            // because the call sets it back to true.
            game.exciting_success = false;
            Call(game, "playerSuccess");
        }
        Assert.Equal(0, game.exciting_level);
        Assert.Equal(14f, game.excitingTIME);
        game.exciting_success = false;
        // After the level has dropped to 0, one more failure lengthens the time to 18, clears the
        // loss count and widens the interval to 0.5.
        Call(game, "playerSuccess");
        Assert.Equal(18f, game.excitingTIME);
        Assert.Equal(0, Field<int>(game, "player_lost"));
        Assert.Equal(0.5f, Field<float>(game, "exciting_interval"));
        Assert.True(game.exciting_success);
    }

    /// <summary>
    /// Puts the trail in a given direction and position, then returns the next spawn x from
    /// spawnTargetPos.
    /// </summary>
    static float Trail(GameController game, string type, float posX)
    {
        Set(game, "excitingType", type);
        Set(game, "posX", posX);
        return (float)Call(game, "spawnTargetPos");
    }

    [Fact]
    public void TheSpawnTrailTurnsBackAtTheEdges()
    {
        Play.Scene("Start");
        GameController game = Play.Game;
        Set(game, "distributeRadius", 3);
        // With radius 3, RIGHT from 0 steps to 3, but from 4 the step to 7 overshoots, so it steps
        // back to 4 − 3 = 1 and the direction flips to LEFT; LEFT mirrors this.
        Assert.Equal(3f, Trail(game, "RIGHT", 0));
        Assert.Equal(1f, Trail(game, "RIGHT", 4));
        Assert.Equal("LEFT", Field<object>(game, "excitingType").ToString());
        Assert.Equal(-3f, Trail(game, "LEFT", 0));
        Assert.Equal(-1f, Trail(game, "LEFT", -4));
        Assert.Equal("RIGHT", Field<object>(game, "excitingType").ToString());
        // In RANDOM mode a next target beyond the edge is turned inward: from −5 the result is −5
        // + 3 = −2, and from 5 it is 5 − 3 = 2.
        Set(game, "posX_next", -5.5f);
        Assert.Equal(-2f, Trail(game, "RANDOM", -5));
        Set(game, "posX_next", 5.5f);
        Assert.Equal(2f, Trail(game, "RANDOM", 5));
        Assert.InRange(Trail(game, "RANDOM", 5), 2f, 5.5f);
    }

    [Fact]
    public void ARockWindowEndsWhenNoRockFitsInWhatIsLeft()
    {
        Play.Scene("Start");
        GameController game = Play.Game;
        game.m_excitingTime = 15.4f;
        // At 15.4 and at 15.1 no rock fits in what is left, so the result is −1 and the window
        // time stays unchanged.
        Assert.Equal(-1, Call(game, "selectAsteroid"));
        game.m_excitingTime = 15.1f;
        Assert.Equal(-1, Call(game, "selectAsteroid"));
        Assert.Equal(15.1f, game.m_excitingTime);
        game.m_excitingTime = 10;
        // At 10 a rock index from 0 to 3 is chosen, and its time is added to the window. The wave
        // wait is that time plus 0.5, and the speed is −13 divided by it; a rock time of 2 would
        // give 12, 2.5 and −6.5.
        int index = (int)Call(game, "selectAsteroid");
        Assert.InRange(index, 0, 3);
        Assert.Equal(10 + game.base_asteroid_time[index], game.m_excitingTime);
        Assert.Equal(game.base_asteroid_time[index] + 0.5f, game.waveWait);
        Assert.Equal(-13 / game.base_asteroid_time[index], Field<float>(game, "asteroidSpeed"));
    }

    [Fact]
    public void BoostsStartPastTheirThresholdAndLastLongerEachTime()
    {
        Play.Scene("Start");
        BGScroller scroller = Play.Get<BGScroller>("Background");
        // Boosts start only above a threshold: 10000 does not start one, 10001 does, with an end
        // of 4000.
        GameController.m_score = 10000;
        scroller.isBlust();
        Assert.False(scroller.isblustOn);
        GameController.m_score = 10001;
        scroller.isBlust();
        Assert.True(scroller.isblustOn);
        Assert.Equal(4000, Field<int>(scroller, "blustEnd"));
        // Reaching the end stops the boost, marks it out, counts it and resets the boost score;
        // calling again at the same total does not restart it.
        scroller.blust_score = 4000;
        scroller.isBlust();
        Assert.False(scroller.isblustOn);
        Assert.True(scroller.isblustOut);
        Assert.Equal(1, scroller.blustTimes);
        Assert.Equal(0, scroller.blust_score);
        scroller.isBlust();
        Assert.False(scroller.isblustOn);
        // The next boost starts above 40000 and lasts to 6000; with four boosts already counted,
        // one above 130000 lasts to 10000.
        GameController.m_score = 40001;
        scroller.isBlust();
        Assert.Equal(6000, Field<int>(scroller, "blustEnd"));
        scroller.blustTimes = 4;
        GameController.m_score = 130001;
        scroller.isBlust();
        Assert.Equal(10000, Field<int>(scroller, "blustEnd"));
        // The boost flag is cleared by hand so that only isCrazy can keep the boost from starting.
        scroller.isblustOn = false;
        BGScroller.isCrazy = true;
        scroller.isBlust();
        Assert.False(scroller.isblustOn);
    }

    [Fact]
    public void PoolsHandOutIdleObjectsGrowWhenEmptyAndCullToTheirLimit()
    {
        Play.Scene("Start");
        GameObject prefab = Play.Game.hazards[0];
        var pool = new ObjectPoolController(prefab, 2, 3);
        // The life and speed given here are written into the object's DestroyController and
        // MoveController.
        GameObject a = pool.GetObjFromPool(Vector3.zero, Quaternion.identity, 3, -2f);
        Assert.True(a.activeSelf);
        Assert.Equal(3, a.GetComponent<DestroyController>().m_life);
        Assert.Equal(-2f, a.GetComponent<MoveController>().speed);
        GameObject b = pool.GetObjFromPool(Vector3.zero, Quaternion.identity);
        GameObject c = pool.GetObjFromPool(Vector3.zero, Quaternion.identity);
        Assert.Equal(3, new[] { a, b, c }.Distinct().Count());
        // The third request gets a new clone of the prefab.
        Assert.Equal("AsteroidSmaller(Clone)", c.name);
        pool.Recycle(a);
        pool.Recycle(b, 1);
        Assert.False(a.activeSelf);
        // Recycled objects come back inactive and are handed out again in the order they were
        // recycled.
        Assert.Same(a, pool.GetObjFromPool(Vector3.zero, Quaternion.identity));
        Assert.Same(b, pool.GetObjFromPool(Vector3.zero, Quaternion.identity));

        var growing = new ObjectPoolController(prefab, 0, 0);
        growing.GetObjFromPool(Vector3.zero, Quaternion.identity);
        GameObject kept = growing.GetObjFromPool(Vector3.zero, Quaternion.identity);
        // Culling leaves objects that are handed out alone: kept survives the frame, and Unity's
        // overloaded null check would be true for a destroyed object.
        growing.CullPool();
        Assert.NotSame(kept, growing.GetObjFromPool(Vector3.zero, Quaternion.identity));
        var big = new ObjectPoolController(prefab, 5, 2);
        big.CullPool();
        // Destroy takes effect at the end of a frame, so the count under the holder is taken after
        // one; culling brings five idle objects down to the limit of 2.
        Engine.Frame();
        Assert.True(kept != null);
        Transform holder = Field<Transform>(big, "prefabParent");
        Assert.Equal(2, Engine.Objects.Count(go => go.transform.parent == holder));

        // A rock handed out again moves at its new speed; a new one takes the life and speed asked for.
        pool.Recycle(a);
        // A recycled rock takes its new speed at once, while a new clone shows its speed only
        // after the frame that follows.
        Assert.Same(a, pool.GetObjFromPool(Vector3.zero, Quaternion.identity, 3, -6f));
        Assert.Equal(-6f, a.GetComponent<Rigidbody>().velocity.z);
        var empty = new ObjectPoolController(prefab, 0, 0);
        Assert.Equal(4, empty.GetObjFromPool(Vector3.zero, Quaternion.identity, 4).GetComponent<DestroyController>().m_life);
        GameObject fresh = empty.GetObjFromPool(new Vector3(-4, 0, 8), Quaternion.identity, 5, -3f);
        Assert.Equal(5, fresh.GetComponent<DestroyController>().m_life);
        Engine.Frame();
        Assert.Equal(-3f, fresh.GetComponent<Rigidbody>().velocity.z);
    }

    /// <summary>
    /// Calls the private OnTriggerEnter with the other object's collider, so only the target's side
    /// of the contact runs and no physics step is needed.
    /// </summary>
    static void Touch(GameObject target, GameObject other)
    {
        Call(target.GetComponent<DestroyController>(), "OnTriggerEnter", other.GetComponent<Collider>());
    }

    static GameObject Rock(int type, int life, float x)
    {
        // Speed 0 keeps the rock where it is put while frames run.
        return Play.Game.objectPool[type].GetObjFromPool(new Vector3(x, 0, 14), Quaternion.identity, life, 0);
    }

    [Fact]
    public void DamageDependsOnWhatHitsWhat()
    {
        Play.Scene("Start");
        GameObject small = Rock(1, 5, -5), middle = Rock(2, 5, -2), last = Rock(0, 1, 1);
        GameObject big = Play.Spawn(5, new Vector3(4, 0, 14));
        GameObject enemy = Play.Spawn(4, new Vector3(0, 0, 16));
        BoundaryController boundary = Play.Get<BoundaryController>("Boundary");
        GameObject shot = boundary.enemyBoltPool[0].GetObjFromPool(new Vector3(-5, 0, 8), Quaternion.identity, 2);
        GameObject laser = Play.Game.hazards[9].GetComponent<EnemyLaser>().shot[1];
        GameObject bolt = Play.Player.GetComponent<PlayerController>().boltPool.GetObjFromPool(new Vector3(5, 0, 8), Quaternion.identity);
        Engine.Frame();

        // Each target is struck by the rock last, leaving small at 2, middle at 3, big at 7 and
        // enemy at 3.
        foreach (GameObject rock in new[] { small, middle, big, enemy })
            Touch(rock, last);
        Assert.Equal(2, small.GetComponent<DestroyController>().m_life);
        Assert.Equal(3, middle.GetComponent<DestroyController>().m_life);
        Assert.Equal(7, big.GetComponent<DestroyController>().m_life);
        Assert.Equal(3, enemy.GetComponent<DestroyController>().m_life);
        // An enemy shot that strikes a rock is switched off, and the laser takes 2 from middle (3
        // to 1).
        Touch(shot, small);
        Assert.False(shot.activeSelf);
        Touch(middle, laser);
        Assert.Equal(1, middle.GetComponent<DestroyController>().m_life);
        // A player bolt marks the enemy as hit and takes 1 off (3 to 2).
        Touch(enemy, bolt);
        Assert.True(enemy.GetComponent<DestroyController>().isHit);
        Assert.Equal(2, enemy.GetComponent<DestroyController>().m_life);
        Touch(last, shot);
        Assert.Equal(0, last.GetComponent<DestroyController>().m_life);
        // With IsCollider off, touching the player logs no error, scores nothing, does not end the
        // game and leaves the ship in place; last, at life 0, is inactive after the frame.
        small.GetComponent<DestroyController>().IsCollider = false;
        Touch(small, Play.Player);
        Engine.Frame();
        Assert.Equal("", string.Join("", Engine.Errors));
        Assert.False(last.activeSelf);
        Assert.Equal(0, GameController.m_score);
        Assert.False(GameController.gameOver);
        Assert.NotNull(Play.Player);
    }

    [Fact]
    public void ContactIsDeadlyByInspectorFromHardOnAndForTheCometFromMid()
    {
        Play.Scene("Start");
        GameController game = Play.Game;
        GameObject Calm(Level level, int hazard)
        {
            game.levelType = level;
            GameObject go = Play.Spawn(hazard, new Vector3(0, 0, 14));
            // IsCollider is cleared before the frame, so any true value afterward was set by the
            // object's own start-up for that level.
            go.GetComponent<DestroyController>().IsCollider = false;
            Engine.Frame();
            return go;
        }
        // Hazard 10 stays harmless at NORMAL and becomes deadly from MID; hazard 0 becomes deadly
        // only from HARD.
        Assert.False(Calm(Level.NORMAL, 10).GetComponent<DestroyController>().IsCollider);
        Assert.False(Calm(Level.MID, 0).GetComponent<DestroyController>().IsCollider);
        Assert.True(Calm(Level.HARD, 0).GetComponent<DestroyController>().IsCollider);
        GameObject comet = Calm(Level.MID, 10);
        Assert.True(comet.GetComponent<DestroyController>().IsCollider);
        Touch(comet, Play.Player);
        Assert.True(GameController.gameOver);
        Assert.Contains("彗星", game.m_fightResult.fightResult2.text);
    }

    [Fact]
    public void OnlyABeatenRecordIsSavedAnEqualScoreIsAPlainGameOver()
    {
        // The record is written before the scene loads, so the scene reads 700.
        Play.Fresh();
        PlayerPrefs.SetInt("PlayerHiscore", 700);
        Play.Load("Start");
        GameController.m_score = 700;
        // An equal score gives a plain game over with the cause text for 3; only 701 is saved as a
        // record, with the cause text for 5.
        Play.Game.m_fightResult.UpdateDieing(3);
        string screen = Screen.Show();
        Assert.Contains("fightResult: <color=red>游戏结束</color>", screen);
        Assert.Contains("外星战舰", screen);
        Assert.DoesNotContain("创造纪录", screen);
        GameController.m_score = 701;
        Play.Game.m_fightResult.UpdateDieing(5);
        Assert.Contains("fightResult: 创造纪录", Screen.Show());
        Assert.Contains("激光", Screen.Show());
        Assert.Equal(701, PlayerPrefs.GetInt("PlayerHiscore"));
    }
}
