using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using AsteroidType = DestroyController.ASTEROID_TYPE;

/// <summary>
/// Builds the scenes as Unity's scene files would: the objects, names, tags, inspector values,
/// prefabs, colliders and button wiring that the scripts find, read or call. No art.
/// </summary>
public static class Scenes
{
    static Transform prefabs;
    static GameObject explosionFx, playerExplosion, enemyExplosion;

    public static void Register()
    {
        Engine.Scenes["Title"] = Title;
        Engine.Scenes["Load"] = Load;
        Engine.Scenes["Start"] = Fight;
    }

    static void Title()
    {
        var go = new GameObject("TitleController");
        var save = go.AddComponent<SavePlayerDate>();
        var title = go.AddComponent<TitleController>();
        title.save = save;

        title.Menu = NewCanvas("Menu");
        title.fadeIn = Ui<Image>(title.Menu, "fadeIn");
        title.fadeIn.color = new Color(0, 0, 0, 0);
        title.Messages = new Text[3];
        for (int i = 0; i < 3; i++)
            title.Messages[i] = Ui<Text>(title.Menu, "Messages" + i);
        title.titleText = Ui<Text>(title.Menu, "titleText");
        title.authorText = Ui<Text>(title.Menu, "authorText");
        title.startText = Btn(title.Menu, "startText", title.PressStart);
        title.recordText = Btn(title.Menu, "recordText", title.PressRecord);
        title.quitText = Btn(title.Menu, "quitText", title.PressQuit);
        Btn(title.Menu, "overTitle", title.overTitle);

        title.CanvasRecordTitle = NewCanvas("CanvasRecordTitle");
        Record(title.CanvasRecordTitle, save);
        title.playText = Btn(title.CanvasRecordTitle, "playText", title.PressPlay);
        title.exitText = Btn(title.CanvasRecordTitle, "exitText", title.PressExit);
        title.isquitRecord = Btn(title.CanvasRecordTitle, "isquitRecord", title.quitRecord);

        title.grounds = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            title.grounds[i] = new GameObject("grounds" + i);
            title.grounds[i].transform.position = new Vector3(0, 1, i == 0 ? 0 : 999);
        }
    }

    static void Load()
    {
        var go = new GameObject("Background");
        var loading = go.AddComponent<LoadingController>();
        go.AddComponent<Rigidbody>();
        loading.scrollSpeed = 0.25f;
        loading.tileSizeZ = 30;
        loading.blustSpeed = 0;
        loading.mTip = Ui<Text>(NewCanvas("Canvas"), "mTip");
    }

    // The scene named "Start": the fight.
    static void Fight()
    {
        var holder = new GameObject("Prefabs");
        holder.SetActive(false);
        prefabs = holder.transform;
        explosionFx = Effect("Explosion", "Explosion");
        explosionFx.AddComponent<DestroyByTime>().lifetime = 0.5f;
        var enemyFx = Effect("ParticalEnemy", "ParticalEnemy");
        enemyFx.AddComponent<ParticleDestroy>();
        enemyFx.AddComponent<ParticleSystem>().duration = 1;
        var asteroidFx = Effect("ParticalAsteroid", "ParticalAsteroid");
        asteroidFx.AddComponent<ParticleDestroy>();
        asteroidFx.AddComponent<ParticleSystem>().duration = 0.8f;
        var asteroidBom = Effect("AsteroidBom", "AsteroidBom");
        asteroidBom.AddComponent<DestroyByTime>().lifetime = 1;
        playerExplosion = Effect("PlayerExplosion", "Untagged");
        playerExplosion.AddComponent<DestroyByTime>().lifetime = 2;
        enemyExplosion = Effect("EnemyExplosion", "Untagged");
        enemyExplosion.AddComponent<DestroyByTime>().lifetime = 1;

        var bolt = Prefab("Bolt", "Bolt", new Vector3(0.3f, 2, 0.6f));
        bolt.AddComponent<BoltController>();
        Mover(bolt, 20);
        var enemyBolt = Prefab("EnemyBolt", "EnemyBolt", new Vector3(0.3f, 2, 0.6f));
        Destroyer(enemyBolt, 2, 0, true, AsteroidType.NONE);
        Mover(enemyBolt, -8);
        var enemyBolt1 = Prefab("EnemyBolt1", "EnemyBolt1", new Vector3(0.3f, 2, 0.6f));
        Destroyer(enemyBolt1, 1, 0, true, AsteroidType.NONE);
        Mover(enemyBolt1, -6);
        var laser = Prefab("Laser", "laser", new Vector3(0.6f, 2, 14));
        Destroyer(laser, 100, 0, true, AsteroidType.NONE);
        laser.AddComponent<MoveController>();
        laser.AddComponent<DestroyByTime>().lifetime = 0.5f;

        var hazards = new GameObject[11];
        string[] names = { "AsteroidSmaller", "AsteroidSmall", "AsteroidMiddle1", "AsteroidMiddle2" };
        for (int i = 0; i < 4; i++)
            hazards[i] = Asteroid(names[i], (AsteroidType)i, i + 1, 100 + 50 * i, -5, 1 + 0.2f * i);
        for (int i = 0; i < 3; i++)
            hazards[5 + i] = Asteroid("AsteroidBig" + i, AsteroidType.BIG, 8 + 2 * i, 500, -3, 2.5f);

        Transform spawn;
        GameObject ship = Enemy("Enemy", 3, 500, out spawn);
        var single = ship.AddComponent<EnemyBolt>();
        single.shot = enemyBolt;
        single.shotSpawn = spawn;
        hazards[4] = ship;
        ship = Enemy("EnemyBurst", 4, 800, out spawn);
        var burst = ship.AddComponent<EnemyBolt_>();
        burst.shot = enemyBolt1;
        burst.shotSpawn = spawn;
        burst.enemyController = ship.GetComponent<EnemyController>();
        hazards[8] = ship;
        ship = Enemy("EnemyLaser", 5, 1000, out spawn);
        var beam = ship.AddComponent<EnemyLaser>();
        beam.shot = new GameObject[2];
        beam.shot[1] = laser;
        beam.shotSpawn = spawn;
        beam.enemyController = ship.GetComponent<EnemyController>();
        Child(ship, "laser", Vector3.zero).AddComponent<LaserController>().enemy = beam.enemyController;
        hazards[9] = ship;

        var comet = Prefab("Comet", "Comet", new Vector3(1, 2, 1));
        comet.AddComponent<CometController>().iscollider = false;
        Mover(comet, -4);
        Destroyer(comet, 2, 0, false, AsteroidType.NONE);
        hazards[10] = comet;

        var camera = new GameObject("Main Camera");
        camera.tag = "MainCamera";
        camera.transform.position = new Vector3(0, 10, 6);
        var cam = camera.AddComponent<Camera>();
        cam.orthographicSize = 10;
        cam.aspect = 0.6f;

        var resultGo = new GameObject("Result");
        resultGo.tag = "Result";
        var result = resultGo.AddComponent<FightResultController>();
        resultGo.AddComponent<AudioSource>();

        var gcGo = new GameObject("GameController");
        gcGo.tag = "GameController";
        var save = gcGo.AddComponent<SavePlayerDate>();
        var gc = gcGo.AddComponent<GameController>();
        result.save = save;
        gc.save = save;
        gc.hazards = hazards;
        gc.objectPool = new ObjectPoolController[4];
        gc.initial = 5;
        gc.limitNum = 10;
        gc.life = new[] { 1, 2, 3, 4 };
        gc.base_asteroid_time = new[] { 1.0f, 1.2f, 1.5f, 1.8f };
        gc.base_level_time = new[] { 2f, 2f, 2f, 2f };
        gc.spawnValues = new Vector3(5.5f, 0, 16);
        gc.starWait = 2;
        gc.spawnWait = 2;
        gc.waveWait = 3;

        // The UI: the HUD, the results and the record. It has no Start, so it may come after the
        // objects above without changing the order in which they start.
        Canvas hud = NewCanvas("Canvas");
        gc.scoreText = Ui<Text>(hud, "scoreText");
        gc.HiscoreText = Ui<Text>(hud, "HiscoreText");
        gc.fpsText = Ui<Text>(hud, "fpsText");
        result.m_warthbar = Ui<Slider>(hud, "m_warthbar");
        result.tipsMenu = Ui<Image>(hud, "tipsMenu");
        result.tipsMenu1 = Ui<Image>(hud, "tipsMenu1");
        result.fightResult = Ui<Text>(hud, "fightResult");
        result.fightResult1 = Ui<Text>(hud, "fightResult1");
        result.fightResult2 = Ui<Text>(hud, "fightResult2");
        result.talkTip = Ui<Text>(hud, "talkTip");
        result.levelBoard = Ui<Text>(hud, "levelBoard");
        gc.pauseText = Btn(hud, "pauseText", gc.isPause);
        gc.resumeText = Btn(hud, "resumeText", gc.isResume);
        gc.quitText = Btn(hud, "quitText", gc.isQuit);
        gc.playagainText = Btn(hud, "playagainText", gc.PlayAgain);
        gc.recordText = Btn(hud, "recordText", gc.RecordFight);

        result.canvasResult = NewCanvas("canvasResult");
        result.expGet = Ui<Text>(result.canvasResult, "expGet");
        result.levelUp = Ui<Text>(result.canvasResult, "levelUp");

        gc.CanvasRecord = NewCanvas("CanvasRecord");
        Record(gc.CanvasRecord, save);
        gc.playText = Btn(gc.CanvasRecord, "playText", gc.RecordPlay);
        gc.exitText = Btn(gc.CanvasRecord, "exitText", gc.RecordExit);
        gc.isquitRecord = Btn(gc.CanvasRecord, "isquitRecord", gc.quitRecord);

        var playerGo = new GameObject("Player");
        playerGo.tag = "Player";
        var player = playerGo.AddComponent<PlayerController>();
        player.boundary = new Boundary { xMin = -5.5f, xMax = 5.5f, zMin = -3, zMax = 10 };
        player.speed = 5;
        player.tilt = 4;
        player.fireRate = 0.25f;
        player.shootSpawn = Child(playerGo, "shootSpawn", new Vector3(0, 0, 1)).transform;
        player.boltPrefab = bolt;
        player.initial = 10;
        player.limitNum = 20;
        playerGo.AddComponent<Rigidbody>();
        playerGo.AddComponent<Collider>().size = new Vector3(1.2f, 2, 1.2f);
        playerGo.AddComponent<AudioSource>();

        var boundaryGo = new GameObject("Boundary");
        boundaryGo.tag = "Boundary";
        boundaryGo.transform.position = new Vector3(0, 0, 6);
        var boundary = boundaryGo.AddComponent<BoundaryController>();
        boundary.explosion = new[] { explosionFx, enemyFx };
        boundary.asteroidExplosion = new[] { asteroidFx, asteroidBom };
        boundary.enemyBolt = new[] { enemyBolt, enemyBolt1 };
        boundary.explosionInitial = boundary.asteroidExpInitial = boundary.enemyBoltInitial = 5;
        boundary.explosionLimitNum = boundary.asteroidExpLimitNum = boundary.enemyBoltLimitNum = 10;
        boundary.explosionPool = new ObjectPoolController[2];
        boundary.asteroidExpPool = new ObjectPoolController[2];
        boundary.enemyBoltPool = new ObjectPoolController[2];
        boundaryGo.AddComponent<Collider>().size = new Vector3(15, 40, 24);

        var background = new GameObject("Background");
        background.transform.rotation = Quaternion.Euler(0, 180, 0);
        var scroller = background.AddComponent<BGScroller>();
        scroller.scrollSpeed = 0.25f;
        scroller.tileSizeZ = 30;
        scroller.startPos = 0.01f;
        background.AddComponent<Rigidbody>();
        var tip = new GameObject("blustTip");
        scroller.blustTip = tip.AddComponent<GUIText>();
        scroller.blustTip.text = "blustTip";
        tip.SetActive(false);
        gc.bgScroller = scroller;

        var banner = new GameObject("StaffRole");
        banner.tag = "StaffRole";
        banner.transform.position = new Vector3(0, 0.7f, 0);
    }

    // The pilot record that SavePlayerDate draws, with the medals and their popup.
    static void Record(Canvas canvas, SavePlayerDate save)
    {
        save.fightLevelText = Ui<Text>(canvas, "fightLevelText");
        save.m_expbar = Ui<Slider>(canvas, "m_expbar");
        save.fightExpText = Ui<Text>(canvas, "fightExpText");
        save.fightTimes = Ui<Text>(canvas, "fightTimes");
        save.fight_Hiscore = Ui<Text>(canvas, "fight_Hiscore");
        save.firstFightText = Ui<Text>(canvas, "firstFightText");
        save.lastFightText = Ui<Text>(canvas, "lastFightText");
        save.fight_honor = new Text[4];
        save.fight_honor_gray = new Image[4];
        UnityAction[] tips = { save.honor01_Tips, save.honor02_Tips, save.honor03_Tips, save.honor04_Tips };
        for (int i = 0; i < 4; i++)
        {
            Btn(canvas, "honor0" + (i + 1) + "_Tips", tips[i]);
            save.fight_honor_gray[i] = Ui<Image>(canvas, "fight_honor_gray" + i);
            save.fight_honor[i] = Ui<Text>(canvas, "fight_honor" + i);
        }
        save.honorMenu = new GameObject("honorMenu");
        save.honorMenu.transform.parent = canvas.transform;
        save.honorIcon = new Image[4];
        for (int i = 0; i < 4; i++)
            save.honorIcon[i] = Ui<Image>(save.honorMenu.transform, "honorIcon" + i);
        save.honorTitle = Ui<Text>(save.honorMenu.transform, "honorTitle");
        save.honorTips = Ui<Text>(save.honorMenu.transform, "honorTips");
        save.honorNum = Ui<Text>(save.honorMenu.transform, "honorNum");
        save.honorMenu.SetActive(false);
    }

    static Canvas NewCanvas(string name)
    {
        return new GameObject(name).AddComponent<Canvas>();
    }

    // A UI object under its parent, named after the field that holds it; a text shows that name
    // until a script writes it.
    static T Ui<T>(Component parent, string name) where T : Component, new()
    {
        var go = new GameObject(name);
        go.transform.parent = parent.transform;
        T component = go.AddComponent<T>();
        if (component is Text text)
            text.text = name;
        return component;
    }

    static Button Btn(Component parent, string name, UnityAction action)
    {
        Button button = Ui<Button>(parent, name);
        button.onClick.AddListener(action);
        return button;
    }

    static GameObject Child(GameObject parent, string name, Vector3 localPosition)
    {
        var go = new GameObject(name);
        go.transform.position = parent.transform.position + localPosition;
        go.transform.parent = parent.transform;
        return go;
    }

    // A prefab under the inactive holder; an effect has no Rigidbody or Collider.
    static GameObject Effect(string name, string tag)
    {
        var go = new GameObject(name);
        go.tag = tag;
        go.transform.parent = prefabs;
        return go;
    }

    static GameObject Prefab(string name, string tag, Vector3 size)
    {
        GameObject go = Effect(name, tag);
        go.AddComponent<Rigidbody>();
        go.AddComponent<Collider>().size = size;
        return go;
    }

    static GameObject Asteroid(string name, AsteroidType type, int life, int score, float speed, float size)
    {
        var go = Prefab(name, "Asteroid", new Vector3(size, 2, size));
        Destroyer(go, life, score, true, type);
        Mover(go, speed);
        go.AddComponent<RandomRotator>();
        return go;
    }

    static GameObject Enemy(string name, int life, int score, out Transform shotSpawn)
    {
        var go = Prefab(name, "Enemy", new Vector3(1.6f, 2, 1.6f));
        var control = go.AddComponent<EnemyController>();
        control.boundary = new Boundary { xMin = -5, xMax = 5, zMin = 9, zMax = 13 };
        control.dodge = 2;
        Destroyer(go, life, score, true, AsteroidType.NONE);
        Mover(go, -3);
        go.AddComponent<AudioSource>();
        shotSpawn = Child(go, "shotSpawn", new Vector3(0, 0, -1)).transform;
        return go;
    }

    static void Destroyer(GameObject go, int life, int score, bool isCollider, AsteroidType type)
    {
        var destroy = go.AddComponent<DestroyController>();
        destroy.m_life = life;
        destroy.scoreValue = score;
        destroy.IsCollider = isCollider;
        destroy.asteroidType = type;
        destroy.explosion = explosionFx;
        destroy.playerExplosion = playerExplosion;
        destroy.enemyExplosion = enemyExplosion;
    }

    static void Mover(GameObject go, float speed)
    {
        go.AddComponent<MoveController>().speed = speed;
    }
}
