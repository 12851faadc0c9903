/*
 * Runs one adventure-mode session in a Unity scene and keeps spawning hazards until the run ends.
 * Start resets the static score, game-over flag and rhythm state, builds four object pools from
 * the first four hazard prefabs, and then starts the SpawnWaves coroutine. That coroutine loops
 * until gameOver is set or the player object is gone, asking GetRthmys for each next wave type.
 * NORMAL waves pull a pool index from selectAsteroid and an x position from spawnTargetPos,
 * spending a per-wave time budget. AddScore feeds progress back in: it recomputes the level band
 * and rhythm tier from m_score. Update measures fps and culls the pools, and the public button
 * handlers switch the UI between playing, paused, finished and record views.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Reflection;
using System;
/// <summary>
/// 冒险模式场景控制器
/// </summary>
[Obfuscation(Exclude = true)]
public class GameController : MonoBehaviour
{
    //存储需要的数据信息
    public SavePlayerDate save;
    /// <summary>
    /// Prefabs are indexed directly: entries 0-3 back the pools, and SpawnWaves also uses 3, 4, 5
    /// through 9 and 10, so the array needs at least eleven entries.
    /// </summary>
    public GameObject[] hazards;

    /// <summary>
    /// Scratch reference to the prefab picked for the next Instantiate call in RIOT, DODGE and
    /// HUNT.
    /// </summary>
    private GameObject hazard;
    /// <summary>
    /// Shared by every wave type. The enemy spawn after a NORMAL wave reuses the last asteroid
    /// position, and DODGE compares each new x against the previous value.
    /// </summary>
    private Vector3 spawnPosition = Vector3.zero;
    /// <summary>
    /// World point for spawns entering from the right edge of the viewport.
    /// </summary>
    private Vector3 Position;

    //直接引用的物体
    public PlayerController m_player;
    public FightResultController m_fightResult;

    /// <summary>
    /// Hazards per sub-wave in RIOT and DODGE, rolled as 5 to 7 each time.
    /// </summary>
    public int hazzardCount;
    /// <summary>
    /// Compared against enemyMax in NORMAL and HUNT, and against 1 in DODGE. This class only ever
    /// increments it when it spawns an enemy.
    /// </summary>
    public int enemyCount;

    /// <summary>
    /// x is the half-width of the spawn band, so positions are rolled in [-x, x]. y and z are used
    /// unchanged.
    /// </summary>
    public Vector3 spawnValues;
    /// <summary>
    /// HUNT resets this to 0 on entry and keeps looping until it exceeds the rolled enemy count.
    /// </summary>
    public int enemyNumCount;
    /// <summary>
    /// Delay between single hazards inside a RIOT or DODGE sub-wave. Both modes overwrite it before
    /// use.
    /// </summary>
    public float spawnWait = 2f;
    /// <summary>
    /// Delay before the first wave of the run.
    /// </summary>
    public float starWait = 2f;
    /// <summary>
    /// Pause after each spawn. selectAsteroid recomputes it for every NORMAL spawn, RIOT sets it to
    /// 0.5 and DODGE sets it to 1.5.
    /// </summary>
    public float waveWait = 3f;

    /// <summary>
    /// Needs at least four slots. Start overwrites slots 0-3 with new pools, and Update culls the
    /// same four.
    /// </summary>
    public ObjectPoolController[] objectPool;
    /// <summary>
    /// initial and limitNum are passed straight to each ObjectPoolController constructor.
    /// </summary>
    public int initial;
    public int limitNum;
    /// <summary>
    /// Parallel to objectPool: life[index] travels with every pooled spawn of that index.
    /// </summary>
    public int[] life;
    private Quaternion spawnRotation;

    //一些需要动态调整的物体
    //UI文本显示
    public Text scoreText;
    public Text HiscoreText;
    public Text fpsText;
    public Button quitText;
    public Button pauseText;
    public Button resumeText;
    public Button playagainText;
    public Canvas CanvasRecord;
    public Button isquitRecord;
    public Button exitText;
    public Button playText;
    public Button recordText;

    //游戏控制字段
    public static int m_score;
    /// <summary>
    /// Seeded from PlayerPrefs in Start; RecordExit writes it back when it has been beaten.
    /// </summary>
    public static int m_hiscore;
    /// <summary>
    /// Static flag read at the head of every SpawnWaves loop. GameOver sets it, and Start clears it
    /// for the next run.
    /// </summary>
    public static bool gameOver;
    private bool restart;
    /// <summary>
    /// Cap on concurrent enemies for the NORMAL follow-up spawn and for HUNT. HUNT resets it to 4.
    /// </summary>
    static private int enemyMax = 4;
    //节奏控制
    static private float RHTYMS = 2f;
    /// <summary>
    /// The declaration order matters: SpawnWaves compares levels with &lt; and &gt;, for example
    /// levelType &gt; MID meaning HARD or HELL.
    /// </summary>
    public enum LEVEL_TYPE
    {
        NONE = -1,
        EAZY,
        NORMAL,
        MID,
        HARD,
        HELL,
        NUM,
    }
    /// <summary>
    /// GetRthmys casts Random.Range(2, 5) into this enum, which yields only RIOT, DODGE or HUNT, so
    /// those three must stay at 2 to 4.
    /// </summary>
    public enum WAVE_TYPE
    {
        NONE = 0,
        NORMAL,
        RIOT,
        DODGE,
        HUNT,
        NUM
    }
    /// <summary>
    /// GetRthmys casts Random.Range(0, 3) here, giving LEFT, RIGHT or RANDOM. While the value is
    /// still NONE, spawnTargetPos returns posX_next unchanged.
    /// </summary>
    private enum exciting_TYPE
    {
        NONE = -1,
        LEFT,
        RIGHT,
        RANDOM,
    }


    // 节奏等级vs节奏时间  
	//[   0,   1,   2,   3,   4,   5,   6,   7,     8,  9,  10,  11, 12, 13,    14,  15]
	//[3.2, 3.2,   3,   3,   3, 2.9, 2.8, 2.7,   2.6,2.5, 2.4, 2.3, 2.2, 2,   1.8,   1]
    public int rthyms_level;  

    //节奏与激动的时间
    public int exciting_level; 

    //激动时间
    public float excitingTIME; 
    //激动时间间隔
    float exciting_interval;

    //铺设半径
    int distributeRadius;

    //单个基础陨石时间和基础节奏时间
    public float[] base_asteroid_time; 
    public float[] base_level_time;

    //分配时间
    float distrubuteTime;
    /// <summary>
    /// player_lost and player_success are streak counters used by playerSuccess to move
    /// exciting_level.
    /// </summary>
    int player_lost;
    int player_success;
    /// <summary>
    /// Pads the speed denominator in selectAsteroid: 4 at low tiers down to 0 at tier 15, so
    /// asteroids get faster as the tier rises.
    /// </summary>
    float asteroid_time_ratio;
    /// <summary>
    /// Latch that lets rthymsLevel turn crazy mode on once at tier 15 and off once when the score
    /// tier wraps to 0, instead of on every score change.
    /// </summary>
    bool BlustOn;

    /// <summary>
    /// GetRthmys counts this down by one per NORMAL wave and starts a special wave when it reaches
    /// 0.
    /// </summary>
    public int rthymsNum; //节奏休息次数
    /// <summary>
    /// Sum of the base_asteroid_time values spawned in the current NORMAL wave. playerSuccess
    /// clears it.
    /// </summary>
    public float m_excitingTime;//激动递增时间
    [HideInInspector]
    public LEVEL_TYPE levelType = LEVEL_TYPE.NONE; //当前关卡级别
    [HideInInspector]
    public LEVEL_TYPE levelType_next = LEVEL_TYPE.NONE; //下一个关卡级别
    public float rhtymsValue = 2f; //当前节奏范围
    /// <summary>
    /// Negative value passed to the pool with each NORMAL spawn, so asteroids move toward negative
    /// z or y.
    /// </summary>
    private float asteroidSpeed; //陨石速度
    public WAVE_TYPE waveType;
    private int index;
    /// <summary>
    /// posX is the x of the spawn about to happen and posX_next the precomputed next x. Patterned
    /// placement keeps both within -5.5 to 5.5.
    /// </summary>
    float posX;
    float posX_next;

    private exciting_TYPE excitingType = exciting_TYPE.NONE;
    bool isHunt;
    public BGScroller bgScroller;

    public static int fight_exp; //战斗经验

    /// <summary>
    /// Accumulates scaled frame time for the five-second pool cull in Update.
    /// </summary>
    private float timer;
    /// <summary>
    /// playerSuccess reads this and then sets it back to true, so the next wave counts as a success
    /// unless the flag is cleared before the next read.
    /// </summary>
    public bool exciting_success = true;//玩家是否成功
    /// <summary>
    /// Static, so the last measured fps stays shown across a reload until a new full second has
    /// been timed.
    /// </summary>
    static private long m_LastFps;
    private long m_FrameCount;
    private long m_LastFrameTime;
    public float score_ratio = 1f;

    void Start()
    {
        // The record canvas stays hidden until RecordFight shows it.
        CanvasRecord.enabled = false;
        CanvasRecord.gameObject.SetActive(false);

        // If nothing is tagged Player, m_player stays null and SpawnWaves exits right after its
        // starting wait.
        GameObject playerObj = GameObject.FindWithTag("Player");
        if (playerObj != null)
        {
            m_player = playerObj.GetComponent<PlayerController>();
        }

        // The scene must hold an object tagged Result with a FightResultController, because tips,
        // wave boards and results all go through m_fightResult.
        m_fightResult = GameObject.FindWithTag("Result").GetComponent<FightResultController>();
        gameOver = false;
        RHTYMS = 2f;
        rhtymsValue = 2f;

        setUI();

        m_score = 0;
        fight_exp = 0;
        scoreText.text = "得分: " + m_score;
        // PlayerPrefs.GetInt returns 0 when the key has never been written, so the first run shows
        // a record of 0.
        m_hiscore = PlayerPrefs.GetInt("PlayerHiscore");
        HiscoreText.text = "纪录: " + m_hiscore;

        //初始化对象池
        for (int i = 0; i < 4; i++)
        {
            // Builds fresh pools for slots 0-3 from the first four hazard prefabs, so objectPool
            // and hazards must each have at least four entries.
            objectPool[i] = new ObjectPoolController(hazards[i], initial, limitNum);
        }

        save.lastTime();

        posX = 0;
        posX_next = 0;
        m_excitingTime = 0;
        asteroidSpeed = 0;
        rthymsNum = 0;

        rthyms_level = 0;
        distrubuteTime = 0;
        // These values set the starting point of the adaptive loop: a 16-second budget, an offset
        // of 0 and the widest 0.5 breathing gap.
        excitingTIME = 16;
        exciting_level = 0;
        exciting_interval = 0.5f;

        distributeRadius = 0;
        asteroid_time_ratio = 0;
        player_lost = 0;
        score_ratio = 1;
        player_success = 0;
        exciting_success = true;
        //关卡显示
        StartCoroutine(m_fightResult.UpdateLevelTips(0));
        //星星生成协成
        StartCoroutine(SpawnWaves());
    }
	//关键函数
	void rthymsLevel()
	{
		// The score part of the tier rises by one per 2000 points and wraps every 30000. For
		// example, 7000 gives 3, then an exciting_level of 2 gives tier 5; 31000 wraps to 1000 and
		// gives 0. The float result is truncated by the int cast.
		int tmp_level = (int)(Mathf.Repeat(m_score, 30000) / 2000);
		rthyms_level = Mathf.Clamp(tmp_level + exciting_level, 0, 15);
		m_fightResult.drawWarth();
        //进入最终难度，开始加速
        if (rthyms_level == 15 && BlustOn == false)
        {
            // When tier 15 is first reached, this sets the static crazy flag, resets the scroller
            // timer and shows its tip. BlustOn stops this from repeating on every later score
            // gain.
            BGScroller.isCrazy = true;
            bgScroller.m_timer = 0;
            bgScroller.isblustTip();
            BlustOn = true;
        }

        //难度调低，关闭游戏加速
        else if (tmp_level == 0 && BlustOn == true)
        {
            // Only the score part of the tier can turn crazy mode off, not exciting_level. For
            // example, a score of 30500 wraps to tier 0 even if the offset is 5.
            BGScroller.isCrazy = false;
            bgScroller.CrazyEnd = false;
            bgScroller.isblustOut = true;
            bgScroller.m_timer = 3.0f;
            BlustOn = false;
        }

		// 铺设半径
		// 小点地方好铺军舰那些小怪物超级难铺
		if (rthyms_level < 5) // 0-4
		{
            // Integer Random.Range excludes its maximum, so the radius here is 2 or 3. With a
            // radius of 3, the spacing time is 0.3 plus 0 to 0.2 seconds.
            distributeRadius = UnityEngine.Random.Range(2, 4);
            distrubuteTime = distributeRadius * 0.1f + UnityEngine.Random.Range(0f, 0.2f);
			asteroid_time_ratio = 4f;
		}
		else if (rthyms_level < 9) // 5-8
		{
            distributeRadius = UnityEngine.Random.Range(2, 5);
            distrubuteTime = distributeRadius * 0.1f + UnityEngine.Random.Range(0f, 0.2f);
			asteroid_time_ratio = 2.5f;
		}
		else if (rthyms_level < 12) // 9-11
		{
            distributeRadius = UnityEngine.Random.Range(2, 5);
            distrubuteTime = distributeRadius * 0.1f + UnityEngine.Random.Range(0f, 0.1f);
			asteroid_time_ratio = 1.5f;
		}
		else if (rthyms_level < 15) // 12-14
		{
            distributeRadius = UnityEngine.Random.Range(2, 4);
            // With a radius of 2 or 3, the spacing is 0.1 to 0.15 minus up to 0.1 seconds, so it
            // ranges from 0 to 0.15.
            distrubuteTime = distributeRadius * 0.05f + UnityEngine.Random.Range(-0.1f, 0f);
			asteroid_time_ratio = 1;
		}
		else // 15
		{
            distributeRadius = UnityEngine.Random.Range(1, 3);
            // With a radius of 1 or 2, the spacing is 0.05 to 0.1 minus 0.1 to 0.2 seconds, so it
            // is always 0 or below and cuts into waveWait.
            distrubuteTime = distributeRadius * 0.05f + UnityEngine.Random.Range(-0.2f, -0.1f);
			asteroid_time_ratio = 0f;
		}
	}
    void playerSuccess()
    {
        // Adjusts the adaptive offset from the last NORMAL wave's result and recomputes the tier
        // without re-rolling spacing. Success trace: the 1st success leaves the offset alone, and
        // the 2nd, 3rd and 4th raise it because player_success stays above 1. The 5th also raises
        // it but wraps the counter to 0, so the 6th does not. Each raise takes 2 seconds off the
        // budget.
        int tmp_level = (int)(Mathf.Repeat(m_score, 30000) / 2000);
        if (exciting_success) // 成功
        {
            if (++player_success > 2) player_lost = 0;

            exciting_interval = Mathf.Clamp(exciting_interval - 0.1f, 0.1f, 0.5f);
        }
        else
        {
            // A failure lowers the offset by one, resets the success streak and widens the
            // breathing gap by 0.2.
            exciting_level--;
            player_lost++;
            player_success = 0;

            exciting_interval = Mathf.Clamp(exciting_interval + 0.2f, 0.1f, 0.5f);
        }

        // 失败次数
        if (player_lost > 3)
        {
            // The fourth failure in a row wraps the counter from 4 to 0, lowers the offset once
            // more and adds 4 seconds to the budget, kept within 10 to 18.
            player_lost = (int)Mathf.Repeat(player_lost, 4);
            exciting_level--;
            excitingTIME += 4;
            excitingTIME = Mathf.Clamp(excitingTIME, 10, 18);
        }

        // 成功次数
        if (player_success > 1)
        {
            player_success = (int)Mathf.Repeat(player_success, 5);
            exciting_level++;
            excitingTIME -= 2;
            excitingTIME = Mathf.Clamp(excitingTIME, 10, 18);
        }
        exciting_level = Mathf.Clamp(exciting_level, 0, 5);
		// Same tier formula as rthymsLevel, so the tier follows the new offset at once.
		rthyms_level = Mathf.Clamp(tmp_level + exciting_level, 0, 15);

            m_excitingTime = 0;
            exciting_success = true;
        }
    // 铺设情况 左右交替或者随机
    // 铺设起点和偏移量
    float spawnTargetPos()
    {
        // RIGHT moves the x into 0 to 11, steps right by the radius and wraps. If the wrap lands
        // left of the current x, it bounces left instead. Example: posX 4 with radius 3 gives
        // Repeat(12.5, 11) = 1.5, which becomes -4, so the result is 1 and the mode turns to LEFT.
        switch (excitingType)
        {
            case exciting_TYPE.RIGHT:
                {
                    posX_next = Mathf.Repeat(5.5f + posX + distributeRadius, 11);
                    posX_next -= 5.5f;
                    if (posX_next < posX)
                    {
                        posX_next = posX - distributeRadius;
                        excitingType = exciting_TYPE.LEFT;
                    }
                    break;
                }
            case exciting_TYPE.LEFT:
                {
                    // This is the mirror of RIGHT: adding 11 keeps Repeat's input positive.
                    // Example: posX -4 with radius 3 gives Repeat(9.5, 11) - 5.5 = 4, which is to
                    // the right, so the result is -1 and the mode turns to RIGHT.
                    posX_next = Mathf.Repeat((5.5f + posX) + 11 - distributeRadius, 11);
                    posX_next -= 5.5f;
                    if (posX_next > posX)
                    {
                        posX_next = posX + distributeRadius;
                        excitingType = exciting_TYPE.RIGHT;
                    }
                    break;
                }
            case exciting_TYPE.RANDOM:
                {
                    // The caller has just copied posX_next into posX, so these edge tests look at
                    // the current x and step back inward from either wall.
                    if (posX_next <= -5.5f)
                    {
                        posX_next = posX + distributeRadius;
                    }
                    else if (posX_next >= 5.5f)
                    {
                        posX_next = posX - distributeRadius;
                    }
                    else
                    {
                        // Both bounds are ints, so the integer overload is used: the offset is a
                        // whole number from -radius to radius - 1 before clamping.
                        posX_next = Mathf.Clamp(posX + UnityEngine.Random.Range(-distributeRadius, distributeRadius), -5.5f, 5.5f);
                    }
                    break;
                }
        }
        return posX_next;
    }
    void GetRthmys()
    {
        //如果节奏还没结束继续下一波
        if (rthymsNum == 0)
        {
            //初始化节奏长度
            rthymsNum = UnityEngine.Random.Range(3, 7);
            // A 0 count means the NORMAL run is over. The next run length is rolled as 3 to 6
            // waves, and one special wave is played first, with its board shown.
            waveType = (WAVE_TYPE)(UnityEngine.Random.Range(2, 5));
            StartCoroutine(m_fightResult.LevelBoard(waveType, 1));
        }
        else
        {
            rthymsNum--;
            // The outcome of the previous wave is scored before the tier and spacing are re-rolled
            // for the new NORMAL wave.
            playerSuccess();
            rthymsLevel();
            // 切换模式及激动类型
            waveType = WAVE_TYPE.NORMAL;
            // A new placement pattern is chosen for each NORMAL wave; the current posX_next
            // carries over from the last one.
            excitingType = (exciting_TYPE)(UnityEngine.Random.Range(0, 3));
        }
    }
    //选择陨石
    int selectAsteroid()
    {
        // Returns a pool index for the next NORMAL spawn, or -1 to end the wave. The wave ends
        // when less than 0.7 seconds of the budget remains. Each accepted spawn spends only its
        // base time; spacing and breathing time are not counted.
        float exciting_remain_time = excitingTIME - m_excitingTime;
        if (exciting_remain_time < 0.7)
        {
            return -1;
        }

        int random_seed = 0;
        {
            int tmpnum = 0;
            // Up to four draws. Below tier 9 any of 0-3 can be drawn, at 9-11 only 0-2, at 12-14
            // index 1 one time in three and otherwise 0, and at 15 index 1 one time in six and
            // otherwise 0. A draw fails when its base time plus spacing does not fit the remaining
            // budget.
            for (int i = 0; i < 4; ++i)
            {
                // 怪的执行概率
                if (rthyms_level < 9)
                {
                    random_seed = UnityEngine.Random.Range(0, 4);
                }
                else if (rthyms_level < 12)
                {
                    random_seed = UnityEngine.Random.Range(0, 3);
                }
                else if (rthyms_level < 15)
                {
                    random_seed = (UnityEngine.Random.Range(0, 3) == 1) ? 1 : 0;
                }
                else
                {
                    random_seed = (UnityEngine.Random.Range(0, 6) == 1) ? 1 : 0;
                }
                if (exciting_remain_time > distrubuteTime + base_asteroid_time[random_seed])
                {
                    // 根据铺设时间和呼吸时间调整速度
                    waveWait = base_asteroid_time[random_seed] + distrubuteTime + exciting_interval;
                    // Example: base 1.0, spacing 0.3, ratio 4 and gap 0.5 give waveWait 1.8 and
                    // speed -13 / (1.0 + 0.8 + 0.3), about -6.19. At tier 15, where the ratio is
                    // 0, the padding disappears.
                    asteroidSpeed = -13 / (base_asteroid_time[random_seed] + 0.2f * asteroid_time_ratio + distrubuteTime);
                    m_excitingTime += base_asteroid_time[random_seed];
                    break;
                }
                tmpnum++;
            }
            // tmpnum reaches 4 only when all four draws failed the budget test, and then the wave
            // ends.
            if (tmpnum >= 4)
            {
                random_seed = -1;
            }
        }

        return random_seed;
    }
    //根据分数选择关卡级别
    public void is_Selectlevel()
    {
        // The score bands are below 15000, below 40000, below 80000, below 160000, and above. Only
        // the lowest band writes levelType; higher bands write levelType_next, and the tip and
        // RHTYMS change fire only while levelType still equals the band below. This runs on every
        // AddScore.
        if (m_score < 15000)
        {
            levelType = LEVEL_TYPE.EAZY;
        }
        else if (m_score < 40000)
        {
            levelType_next = LEVEL_TYPE.NORMAL;
            if (levelType == LEVEL_TYPE.EAZY)
            {
                StartCoroutine(m_fightResult.UpdateLevelTips(1));
            }
        }
        else if (m_score < 80000)
        {
            levelType_next = LEVEL_TYPE.MID;
            if (levelType == LEVEL_TYPE.NORMAL)
            {
                RHTYMS = 2.2f;
                StartCoroutine(m_fightResult.UpdateLevelTips(2));
            }
        }
        else if (m_score < 160000)
        {
            levelType_next = LEVEL_TYPE.HARD;
            if (levelType == LEVEL_TYPE.MID)
            {
                RHTYMS = 2.4f;
                StartCoroutine(m_fightResult.UpdateLevelTips(3));
            }
        }
        else
        {
            levelType_next = LEVEL_TYPE.HELL;
            if (levelType == LEVEL_TYPE.HARD)
            {
                RHTYMS = 3f;
                StartCoroutine(m_fightResult.UpdateLevelTips(4));
            }
        }
    }
    //主要协成，实时更改节奏
    IEnumerator SpawnWaves()
    {
        //初始化起点位置
        posX_next = UnityEngine.Random.Range(-spawnValues.x, spawnValues.x);
        //初始化节奏
        rthymsNum = UnityEngine.Random.Range(3, 7);
        // rthymsNum was just rolled as non-zero, so the first GetRthmys call takes the NORMAL
        // branch.
        yield return new WaitForSeconds(starWait);

        // Unity's overloaded null check treats a destroyed player as null, so the loop also stops
        // when the player object is destroyed.
        while (!gameOver && m_player != null)
        {
            GetRthmys();
            switch (waveType)
            {
                //陨石单行模式
                case WAVE_TYPE.NORMAL:
                    // Each pass spawns at the x computed on the previous pass and precomputes the
                    // next one, so the pattern runs one step ahead of the spawns.
                    while (true)
                    {
                        //根据时间分布选择陨石模式并修改时间长度
                        index = selectAsteroid();
                        if (index == -1)
                        {
                            break;
                        }
                        //铺设轨迹设置
                        posX = posX_next;
                        posX_next = spawnTargetPos();
                        //铺设位置更新
                        spawnPosition = new Vector3(posX, spawnValues.y, spawnValues.z);
                        spawnRotation = Quaternion.identity;
                        //铺设陨石
                        objectPool[index].GetObjFromPool(spawnPosition, spawnRotation, life[index], asteroidSpeed);
                        //铺完等待时间
                        yield return new WaitForSeconds(waveWait);

                        //飞碟，最小的敌方飞行物
                        if (UnityEngine.Random.Range(1, 8) == 1)
                        {
                            // Spawns enter at the right edge of the viewport. Random.value lies in
                            // [0, 1], so clamping to 0.4-0.8 sends 40% of rolls to 0.4 and 20% to
                            // 0.8. The roll happens one time in seven after each NORMAL spawn.
                            Position = Camera.main.ViewportToWorldPoint(new Vector3(1f, Mathf.Clamp(UnityEngine.Random.value, 0.4f, 0.8f), -5f));
                            Instantiate(hazards[10], Position, spawnRotation);
                        }
                    }
                    //敌方飞行物生成
                    if (UnityEngine.Random.Range(1, 6) == 1 && enemyCount < enemyMax)
                    {
                        // After the wave, one time in five and under the cap, an enemy appears at
                        // the last asteroid position. MID gives 8, 4 and 9 in proportions 2:2:1.
                        // HARD gives 4 one time in four, 8 half the time and 9 otherwise. HELL
                        // gives 4 one time in five, 8 two in five and 9 two in five.
                        switch (levelType)
                        {
                            case LEVEL_TYPE.EAZY:
                                Instantiate(hazards[4], spawnPosition, spawnRotation);
                                break;
                            case LEVEL_TYPE.NORMAL:
                                if (UnityEngine.Random.Range(1, 4) == 1)
                                {
                                    Instantiate(hazards[8], spawnPosition, spawnRotation);
                                }
                                else
                                {
                                    Instantiate(hazards[4], spawnPosition, spawnRotation);
                                }
                                break;
                            case LEVEL_TYPE.MID:
                                {
                                    int rand = UnityEngine.Random.Range(1, 6);
                                    if (rand < 3)
                                    {
                                        Instantiate(hazards[8], spawnPosition, spawnRotation);
                                    }
                                    else if (rand < 5)
                                    {
                                        Instantiate(hazards[4], spawnPosition, spawnRotation);
                                    }
                                    else
                                    {
                                        Instantiate(hazards[9], spawnPosition, spawnRotation);
                                    }
                                }
                                break;
                            case LEVEL_TYPE.HARD:
                                {
                                    int rand = UnityEngine.Random.Range(1, 5);
                                    if (rand == 1)
                                    {
                                        Instantiate(hazards[4], spawnPosition, spawnRotation);
                                    }
                                    else if (rand == 2 || rand == 3)
                                    {
                                        Instantiate(hazards[8], spawnPosition, spawnRotation);
                                    }
                                    else
                                    {
                                        Instantiate(hazards[9], spawnPosition, spawnRotation);
                                    }
                                }
                                break;
                            case LEVEL_TYPE.HELL:
                                {
                                    int rand = UnityEngine.Random.Range(1, 6);
                                    if (rand == 1)
                                    {
                                        Instantiate(hazards[4], spawnPosition, spawnRotation);
                                    }
                                    else if (rand == 2 || rand == 3)
                                    {
                                        Instantiate(hazards[8], spawnPosition, spawnRotation);
                                    }
                                    else
                                    {
                                        Instantiate(hazards[9], spawnPosition, spawnRotation);
                                    }
                                }
                                break;
                            default:
                                break;
                        }
                        enemyCount++;
                        yield return new WaitForSeconds(0.1f);
                    }
                    break;
                ///战斗机混乱模式
                case WAVE_TYPE.RIOT:
                    {
                        //生成波数
                        int waveNum = 0;
                        // HARD and HELL give 8 to 12 sub-waves; the other levels give 5 to 9.
                        if (levelType > LEVEL_TYPE.MID)
                        {
                            waveNum = UnityEngine.Random.Range(8, 13);
                        }
                        else
                        {
                            waveNum = UnityEngine.Random.Range(5, 10);
                        }
                        int timeCount = 0;
                        // spawnWait shrinks by one frame's deltaTime per hazard spawned so far and
                        // stops at 0.3. At about 60 fps, after 12 hazards 0.5 - 12 * 0.0167
                        // reaches the floor.
                        for (int i = 0; i < waveNum && m_player && !gameOver; i++)
                        {
                            //瞬间陨石密度与落下时间
                            spawnWait = (0.5f - timeCount * Time.deltaTime) > 0.3f ? (0.5f - timeCount * Time.deltaTime) : 0.3f;
                            waveWait = 0.5f;
                            //生成一波数量
                            hazzardCount = UnityEngine.Random.Range(5, 8);
                            for (int j = 0; j < hazzardCount; j++)
                            {
                                timeCount++;

                                //3-1比例生成不同陨石
                                index = UnityEngine.Random.Range(0, 4);

                                // The pool index comes from a uniform draw over 0-3, and each
                                // hazard gets a random x across the band.
                                spawnPosition = new Vector3(UnityEngine.Random.Range(-spawnValues.x, spawnValues.x), spawnValues.y, spawnValues.z);
                                spawnRotation = Quaternion.identity;
                                // Called without a speed argument, unlike the NORMAL spawns, which
                                // pass asteroidSpeed.
                                objectPool[index].GetObjFromPool(spawnPosition, spawnRotation, life[index]);
                                yield return new WaitForSeconds(spawnWait);
                            }
                            //星星生成
                            if (UnityEngine.Random.Range(1, 6) == 1)
                            {
                                // Drawing 5 to 7 and redrawing once on 6 gives 5 and 7 each a 4/9
                                // chance and 6 a 1/9 chance. The star roll happens one time in
                                // five per sub-wave.
                                index = UnityEngine.Random.Range(5, 8);
                                if (index == 6)
                                    index = UnityEngine.Random.Range(5, 8);
                                hazard = hazards[index];
                                spawnPosition = new Vector3(UnityEngine.Random.Range(-spawnValues.x, spawnValues.x), spawnValues.y, spawnValues.z);
                                spawnRotation = Quaternion.identity;
                                Instantiate(hazard, spawnPosition, spawnRotation);
                                yield return new WaitForSeconds(0.2f);
                            }
                            yield return new WaitForSeconds(waveWait);
                        }
                    }
                    //与背景绑定，给具体说明
                    if (!gameOver)
                    {
                        // The board is shown with 0 when the special wave ends, then a five-second
                        // pause follows before the next rhythm step.
                        StartCoroutine(m_fightResult.LevelBoard(waveType, 0));
                    }
                    yield return new WaitForSeconds(5f);
                    break;
                ///战斗机规避模式
                case WAVE_TYPE.DODGE:
                    {
                        int waveNum = 3;
                        // This local posX hides the field, so the NORMAL pattern position is left
                        // untouched by DODGE.
                        float posX = 0;
                        //瞬间陨石密度与落下时间
                        spawnWait = 1.8f;
                        waveWait = 1.5f;
                        for (int i = 0; i < waveNum && m_player && !gameOver; i++)
                        {
                            hazzardCount = UnityEngine.Random.Range(5, 8);
                            for (int j = 0; j < hazzardCount; j++)
                            {
                                //3-1比例生成不同陨石
                                index = UnityEngine.Random.Range(5, 8);
                                // Same 4/9, 1/9, 4/9 weighting as the RIOT star draw.
                                if (index == 6)
                                    index = UnityEngine.Random.Range(5, 8);
                                hazard = hazards[index];
                                posX = UnityEngine.Random.Range(-spawnValues.x, spawnValues.x);
                                // If the new x is within one unit of the previous spawn, it is
                                // redrawn once; the second draw is not checked.
                                if (Mathf.Abs(posX - spawnPosition.x) < 1f)
                                {
                                    posX = UnityEngine.Random.Range(-spawnValues.x, spawnValues.x);
                                }
                                //生成位置设置
                                spawnPosition = new Vector3(posX, spawnValues.y, spawnValues.z);
                                spawnRotation = Quaternion.identity;
                                //根据绑定的陨石生成
                                Instantiate(hazard, spawnPosition, spawnRotation);
                                posX = spawnPosition.x;
                                //生成一个敌机车
                                if (enemyCount < 1)
                                {
                                    if (UnityEngine.Random.Range(1, 3) == 1)
                                    {
                                        if (levelType == LEVEL_TYPE.EAZY)
                                        {
                                            hazard = hazards[4];
                                        }
                                        else if (levelType == LEVEL_TYPE.NORMAL || levelType == LEVEL_TYPE.MID)
                                        {
                                            hazard = hazards[8];
                                        }
                                        else if (levelType == LEVEL_TYPE.HARD)
                                        {
                                            hazard = hazards[UnityEngine.Random.Range(8, 10)];
                                        }
                                        else
                                        {
                                            hazard = hazards[9];
                                        }
                                        spawnPosition = new Vector3(UnityEngine.Random.Range(-spawnValues.x, spawnValues.x), spawnValues.y, spawnValues.z);
                                        spawnRotation = Quaternion.identity;
                                        Instantiate(hazard, spawnPosition, spawnRotation);
                                        enemyCount++;
                                    }
                                }
                                yield return new WaitForSeconds(spawnWait);
                            }
                            yield return new WaitForSeconds(waveWait);
                        }
                    }
                    //与背景绑定，给具体说明
                    if (!gameOver)
                    {
                        StartCoroutine(m_fightResult.LevelBoard(waveType, 0));
                    }
                    yield return new WaitForSeconds(5f);
                    break;
                ///战斗机狩猎模式
                case WAVE_TYPE.HUNT:
                    // The concurrency cap goes back to 4 for each hunt.
                    enemyMax = 4;
                    int enemyNum = 0;
                    enemyNumCount = 0;
                    //根据难度确定敌机生成数量
                    if (levelType < LEVEL_TYPE.HARD)
                    {
                        // EAZY, NORMAL and NONE sort below HARD and get 6 to 9 enemies; HARD and
                        // HELL get 8 to 12.
                        enemyNum = UnityEngine.Random.Range(6, 10);
                    }
                    else
                    {
                        enemyNum = UnityEngine.Random.Range(8, 13);
                    }
                    // The loop runs until enemyNumCount exceeds enemyNum, or the player is gone,
                    // or the game ends. This method resets that counter but never raises it, so
                    // the exit depends on it being advanced elsewhere.
                    while (enemyNumCount < (enemyNum + 1) && m_player && !gameOver)
                    {
                        //已达到本次敌机数量，等待
                        if (enemyNumCount >= enemyNum)
                        {
                            // The quota has been reached, so the loop polls once a second until
                            // the counter passes it.
                            yield return new WaitForSeconds(1f);
                        }
                        else if (enemyCount >= enemyMax && enemyNumCount < enemyNum)
                        {
                            //敌机跳弹出现
                            if (UnityEngine.Random.Range(1, 10) == 1 && levelType < LEVEL_TYPE.HARD)
                            {
                                //敌机炸弹
                                if (UnityEngine.Random.Range(1, 3) == 1)
                                {
                                    // While at the cap and below HARD, one time in nine, half the
                                    // time a pooled index 3 hazard falls at speed -4 and otherwise
                                    // prefab 5 is created.
                                    spawnPosition = new Vector3(UnityEngine.Random.Range(-spawnValues.x, spawnValues.x), spawnValues.y, spawnValues.z);
                                    spawnRotation = Quaternion.identity;
                                    objectPool[3].GetObjFromPool(spawnPosition, spawnRotation, life[3], -4f);
                                }
                                //敌机炸弹
                                else
                                {
                                    spawnPosition = new Vector3(UnityEngine.Random.Range(-spawnValues.x, spawnValues.x), spawnValues.y, spawnValues.z);
                                    spawnRotation = Quaternion.identity;
                                    Instantiate(hazards[5], spawnPosition, spawnRotation);
                                }
                            }
                            //敌机炸弹间隔
                            yield return new WaitForSeconds(1f);
                        }
                        else
                        {
                            //生成一个敌机车
                            if (UnityEngine.Random.Range(1, 5) == 1 && levelType > LEVEL_TYPE.NORMAL)
                            {
                                hazard = hazards[9];
                            }
                            else
                            {
                                if (levelType == LEVEL_TYPE.EAZY)
                                {
                                    hazard = hazards[4];
                                }
                                else
                                {
                                    hazard = hazards[8];
                                }
                            }
                            spawnPosition = new Vector3(UnityEngine.Random.Range(-spawnValues.x, spawnValues.x), spawnValues.y, spawnValues.z);
                            spawnRotation = Quaternion.identity;
                            Instantiate(hazard, spawnPosition, spawnRotation);
                            enemyCount++;
                            //敌机跳弹出现
                            if (UnityEngine.Random.Range(1, 8) == 1)
                            {
                                if (UnityEngine.Random.Range(1, 4) == 1)
                                {
                                    hazard = hazards[3];
                                }
                                else
                                {
                                    hazard = hazards[5];
                                }
                                spawnPosition = new Vector3(UnityEngine.Random.Range(-spawnValues.x, spawnValues.x), spawnValues.y, spawnValues.z);
                                spawnRotation = Quaternion.identity;
                                Instantiate(hazard, spawnPosition, spawnRotation);
                            }
                            //飞碟，最小的敌方飞行物
                            if (UnityEngine.Random.Range(1, 11) == 1)
                            {
                                Position = Camera.main.ViewportToWorldPoint(new Vector3(1f, Mathf.Clamp(UnityEngine.Random.value, 0.4f, 0.8f), -5f));
                                Instantiate(hazards[10], Position, spawnRotation);
                            }
                            yield return new WaitForSeconds(1f);
                        }
                    }
                    //与背景绑定，给具体说明
                    if (!gameOver)
                    {
                        StartCoroutine(m_fightResult.LevelBoard(waveType, 0));
                    }
                    //结束当前模式，重新开始
                    yield return new WaitForSeconds(3f);
                    break;
                // GetRthmys only produces NORMAL through HUNT, so this branch just lets the loop
                // pass again.
                default:
                    break;
            }
        }
    }
    //节奏转换选择
    void SelectWave()
    {
        while (true)
        {
            int random_level = 0;
            {
                int k = 0;
                for (k = 0; k < 4; k++)
                {
                    random_level = UnityEngine.Random.Range(1, 5);
                    if (random_level == 1)
                    {
                        if (rhtymsValue + 0.2f < RHTYMS)
                        {
                            rhtymsValue += 0.2f;
                            waveType = (WAVE_TYPE)random_level;
                            isHunt = true;
                            break;
                        }
                    }
                    else if (random_level == 2)
                    {
                        if (rhtymsValue + 0.5f < RHTYMS)
                        {
                            rhtymsValue += 0.5f;
                            waveType = (WAVE_TYPE)random_level;
                            isHunt = true;
                            break;
                        }
                    }
                    else if (random_level == 3)
                    {
                        if (rhtymsValue + 0.8f < RHTYMS)
                        {
                            rhtymsValue += 0.8f;
                            waveType = (WAVE_TYPE)random_level;
                            isHunt = true;
                            break;
                        }
                    }
                    else if (random_level == 4 && isHunt == true)
                    {
                        if (rhtymsValue + 0.8f < RHTYMS)
                        {
                            rhtymsValue += 0.8f;
                            waveType = (WAVE_TYPE)random_level;
                            isHunt = false;
                            break;
                        }
                    }
                    else
                    {
                        break;
                    }
                }
                if (k == 4)
                {
                    rhtymsValue = 0;
                }
                else
                {
                    break;
                }
            }
        }
    }
    //更新分数显示
    public void AddScore(int newScoreValue)
    {
        // Order matters: the level band is updated first, then the tier and spacing are re-rolled,
        // so NORMAL spacing can change between spawns in the same wave.
        m_score += newScoreValue;
        scoreText.text = "得分: " + m_score;
        is_Selectlevel();
		rthymsLevel();
        bgScroller.isBlust();

        // Points count toward blust_score only while the scroller reports blust mode on, after
        // isBlust has run for this gain.
        if (bgScroller.isblustOn)
        {
            bgScroller.blust_score += newScoreValue;
        }
    }
    //计算难度经验
    public int getExp()
    {
        // Experience is the score divided by 100 times a band factor: 1, 1.2, 1.5, 2 or 4. For
        // example, 25000 in NORMAL gives (int)(1.2 * 25000 / 100) = 300. With NONE, the previous
        // fight_exp is returned.
        switch (levelType)
        {
            case LEVEL_TYPE.EAZY:
                fight_exp = m_score / 100;
                break;
            case LEVEL_TYPE.NORMAL:
                // The medal flag is saved once, but its count is incremented and written on every
                // call, so each call above EAZY adds one medal.
                if (!save.fight_honor_silver.isActive)
                {
                    save.fight_honor_silver.isActive = true;
                    PlayerPrefs.SetInt("issilver", 1);
                }
                PlayerPrefs.SetInt("silver_num", ++save.fight_honor_silver.num);
                fight_exp = (int)(1.2 * m_score / 100);
                m_fightResult.fightResult1.transform.gameObject.SetActive(false);
                m_fightResult.fightResult1.text = string.Format("授予<color=yellow>铁十字</color>荣誉勋章");
                break;
            case LEVEL_TYPE.MID:
                if (!save.fight_honor_gold.isActive)
                {
                    save.fight_honor_gold.isActive = true;
                    PlayerPrefs.SetInt("isgold", 1);
                }
                PlayerPrefs.SetInt("gold_num", ++save.fight_honor_gold.num);
                fight_exp = (int)(1.5 * m_score / 100);
                m_fightResult.fightResult1.transform.gameObject.SetActive(false);
                m_fightResult.fightResult1.text = string.Format("授予<color=yellow>百夫长</color>荣誉勋章");
                break;
            case LEVEL_TYPE.HARD:
                if (!save.fight_honor_diamond.isActive)
                {
                    save.fight_honor_diamond.isActive = true;
                    PlayerPrefs.SetInt("isdiamond", 1);
                }
                PlayerPrefs.SetInt("diamond_num", ++save.fight_honor_diamond.num);
                fight_exp = (int)(2.0 * m_score / 100);
                m_fightResult.fightResult1.transform.gameObject.SetActive(false);
                m_fightResult.fightResult1.text = string.Format("授予<color=yellow>钻石骑士</color>荣誉勋章");
                break;
            case LEVEL_TYPE.HELL:
                if (!save.fight_honor_diamondSwords.isActive)
                {
                    save.fight_honor_diamondSwords.isActive = true;
                    PlayerPrefs.SetInt("isswords", 1);
                }
                PlayerPrefs.SetInt("swords_num", ++save.fight_honor_diamondSwords.num);
                fight_exp = (int)(4.0 * m_score / 100);
                m_fightResult.fightResult1.transform.gameObject.SetActive(false);
                m_fightResult.fightResult1.text = string.Format("授予<color=yellow>钻石双剑骑士</color>荣誉勋章");
                break;
        }
        return fight_exp;
    }
    //游戏结束判定
    public void GameOver()
    {
        // SpawnWaves checks this flag only at its loop heads, so a wait that is already running
        // finishes before spawning stops.
        gameOver = true;
    }
    //初始化UI
    void setUI()
    {
        // Starting layout: only the pause button is visible and active.
        pauseText.enabled = true;
        pauseText.gameObject.SetActive(true);
        quitText.enabled = false;
        quitText.gameObject.SetActive(false);
        resumeText.enabled = false;
        resumeText.gameObject.SetActive(false);
        playagainText.enabled = false;
        playagainText.gameObject.SetActive(false);
        recordText.gameObject.SetActive(false);
        recordText.enabled = false;
    }
    //更新帧数统计
    void Update()
    {
        // Culling uses scaled deltaTime, which is zero while isPause holds timeScale at 0, so the
        // pools are not culled during a pause.
        UpdateTick();
        DrawFps();
        timer += Time.deltaTime;

        if(timer > 5)
        {
            timer = 0;
            //更新对象池中超时的
            for (int i = 0; i < 4; i++)
                objectPool[i].CullPool();
        }
    }
    //统计帧数
    void UpdateTick()
    {
        // Frames are timed with DateTime.Now, so fps keeps updating while the game is paused.
        m_FrameCount++;
        long nowTime = TickToMilliSec(DateTime.Now.Ticks);
        // The first call only seeds the start time; no fps is produced until a full second has
        // passed.
        if (m_LastFrameTime == 0)
            m_LastFrameTime = TickToMilliSec(DateTime.Now.Ticks);
        if (nowTime - m_LastFrameTime >= 1000)
        {
            // Example: 55 frames over 1000 ms gives 55; 62 frames over 1100 ms gives about 56.
            long fps = (long)(m_FrameCount * 1.0f / ((nowTime - m_LastFrameTime) / 1000.0f));
            m_LastFps = fps;
            m_FrameCount = 0;
            m_LastFrameTime = nowTime;
        }
    }
    /// <summary>
    /// 转换帧数统计
    /// </summary>
    public static long TickToMilliSec(long tick)
    {
        // A DateTime tick is 100 ns, so 10,000 ticks make one millisecond.
        return tick / 10000;
    }
    /// <summary>
    /// 绘画50,40区分
    /// </summary>
    void DrawFps()
    {
        // Above 50 the text is green, above 40 yellow, otherwise red.
        if (m_LastFps > 50)
        {
            fpsText.color = new Color(0, 1, 0);
        }
        else if (m_LastFps > 40)
        {
            fpsText.color = new Color(1, 1, 0);
        }
        else
        {
            fpsText.color = new Color(1, 0, 0);
        }
        fpsText.text = "fps: " + m_LastFps;
    }
    public void isQuit()
    {
        resumeText.enabled = false;
        playagainText.enabled = false;
        recordText.enabled = false;
        // Application.Quit does nothing in the editor, which makes the button hides visible there.
        Application.Quit();
    }
    public void isPause()
    {
        // A timeScale of 0 also freezes the WaitForSeconds calls in SpawnWaves, which stops
        // spawning until isResume sets it back to 1.
        Time.timeScale = 0f;

        resumeText.enabled = true;
        resumeText.gameObject.SetActive(true);
        quitText.enabled = true;
        quitText.gameObject.SetActive(true);
        playagainText.enabled = false;
        playagainText.gameObject.SetActive(false);
        pauseText.enabled = false;
        pauseText.gameObject.SetActive(false);
        recordText.gameObject.SetActive(false);
        recordText.enabled = false;
    }
    public void isResume()
    {
        Time.timeScale = 1f;
        quitText.enabled = false;
        quitText.gameObject.SetActive(false);
        pauseText.enabled = true;
        pauseText.gameObject.SetActive(true);
        playagainText.enabled = false;
        playagainText.gameObject.SetActive(false);
        recordText.gameObject.SetActive(false);
        recordText.enabled = false;
        resumeText.enabled = false;
        resumeText.gameObject.SetActive(false);
    }
    public void PlayAgain()
    {
        quitText.enabled = false;
        quitText.gameObject.SetActive(false);
        pauseText.enabled = true;
        pauseText.gameObject.SetActive(true);
        resumeText.enabled = false;
        resumeText.gameObject.SetActive(false);
        recordText.gameObject.SetActive(false);
        recordText.enabled = false;
        // The results are reset before the scene reloads. Start then clears the static score,
        // flags and rhythm, which otherwise carry over.
        m_fightResult.ResultReset();
        Application.LoadLevel(Application.loadedLevelName);
    }

    public void BackMenu()
    {
        // End-of-run layout: quit, play again and record buttons are shown and pause is hidden.
        quitText.enabled = true;
        quitText.gameObject.SetActive(true);
        pauseText.enabled = false;
        pauseText.gameObject.SetActive(false);
        playagainText.enabled = true;
        playagainText.gameObject.SetActive(true);
        resumeText.enabled = false;
        resumeText.gameObject.SetActive(false);
        recordText.gameObject.SetActive(true);
        recordText.enabled = true;
    }
    public void RecordFight()
    {
        // Shows the record canvas and hides the HUD and the end-of-run buttons. quitRecord
        // restores the same elements.
        CanvasRecord.enabled = true;
        CanvasRecord.gameObject.SetActive(true);
        m_fightResult.m_warthbar.gameObject.SetActive(false);
        resumeText.gameObject.SetActive(false);
        quitText.gameObject.SetActive(false);
        playagainText.gameObject.SetActive(false);
        recordText.gameObject.SetActive(false);
        m_fightResult.ResultReset();
        save.DrawRecord();
        pauseText.gameObject.SetActive(false);
        HiscoreText.gameObject.SetActive(false);
        scoreText.gameObject.SetActive(false);
    }
    public void RecordExit()
    {
        playText.gameObject.SetActive(false);
        // FightResultController.UpdateDieing has already saved a beaten record at death.
        if (m_hiscore < m_score)
        {
            m_hiscore = m_score;
            PlayerPrefs.SetInt("PlayerHiscore", m_hiscore);
        }
        Application.Quit();
    }
    public void RecordPlay()
    {
        pauseText.enabled = true;
        exitText.enabled = false;
        pauseText.gameObject.SetActive(true);
        Application.LoadLevel(Application.loadedLevelName);
        CanvasRecord.enabled = false;
    }

    //历史记录函数
    public void quitRecord()
    {
        // Reverses RecordFight, bringing back the end-of-run buttons, the score texts and the bar.
        CanvasRecord.enabled = false;
        CanvasRecord.gameObject.SetActive(false);
        recordText.gameObject.SetActive(true);
        playagainText.gameObject.SetActive(true);
        quitText.gameObject.SetActive(true);
        HiscoreText.gameObject.SetActive(true);
        scoreText.gameObject.SetActive(true);
        m_fightResult.m_warthbar.gameObject.SetActive(true);
    }
}
