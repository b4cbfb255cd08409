/*
 * Builds the challenge-mode menu scene in code: service managers, an audio manager with on/off
 * button sprites, the UI canvas, and the GameManager, which receives every panel and the runner
 * rig. GameManager is handed the obstacle and diamond managers last. Obstacle, Level and Diamonds
 * only build prefabs. Level assembles one course with five obstacle rows, a sliding block and a
 * finish line. Diamonds wraps a grid of diamonds in a spawner.
 */
using EZCameraShake;
using UnityEngine;
using UnityEngine.UI;
using static Kit;

/// <summary>
/// Builds the Menu scene (challenge mode), as Unity would load it from its scene file.
/// </summary>
public static class MenuScene
{
    public static void Build()
    {
        Make("WholeGameManager").Add<WholeGameManager>();
        Make("TouchScript").Add<TouchScript>();
        Make("AdManager").Add<AdManager>();
        Make("PlayGameServices").Add<PlayGameServices>();
        IAPManager iap = Make("IAPManager").Add<IAPManager>();

        GameObject audioObject = Make("AudioManager");
        AudioManager audio = audioObject.Add<AudioManager>();
        audio.idleMusic = Clip("idleMusic");
        audio.runMusic = Clip("runMusic");
        audio.audios = new[] { audioObject.Source(audio.idleMusic), audioObject.Source(audio.runMusic) };
        // Sprites gives a pair per button, with the Off sprite at index 0 and the On sprite at
        // index 1.
        audio.musicSprite = Sprites("music");
        audio.sFXsprite = Sprites("sFX");

        Transform canvas = Make("Canvas").transform;
        GameObject startPanel = Make("startPanel", canvas);
        audio.musicButton = Image("musicButton", startPanel.transform);
        audio.sFXButton = Image("sFXButton", startPanel.transform);

        GameObject challangePanel = Make("challangePanel", canvas, active: false);
        // Fifteen level buttons, levelNo 1 to 15, each with its own percent text; regular is white
        // and complete is gold.
        for (int level = 1; level <= 15; level++)
        {
            Image button = Image("btnImg" + level, challangePanel.transform);
            PerLevelPercentage perLevel = button.gameObject.Add<PerLevelPercentage>();
            perLevel.levelNo = level;
            perLevel.btnImg = button;
            perLevel.percent = Text("percent" + level, button.transform);
            perLevel.regular = new Color(1, 1, 1);
            perLevel.complete = new Color(1, 0.84f, 0);
        }
        // Index 0 is null so that locks[group + 1] lines up: group 0 (levels 1-5) gets lockImg2
        // and group 1 (levels 6-10) gets lockImg3.
        GameObject[] locks = { null, Image("lockImg2", challangePanel.transform).gameObject, Image("lockImg3", challangePanel.transform).gameObject };
        for (int group = 0; group < 3; group++)
        {
            CalculateTotal total = Make("CalculateTotal" + (group + 1), challangePanel.transform).Add<CalculateTotal>();
            // Groups cover levels 1-5, 6-10 and 11-15; for group 1, min = 6 and max = 10.
            total.min = group * 5 + 1;
            total.max = group * 5 + 5;
            total.maxPossibleValue = 500;
            total.valueToUnlock = 50;
            total.totalPercentTxt = Text("totalPercentTxt" + (group + 1), total.transform);
            total.lockImg = group < 2 ? locks[group + 1] : null;
            total.last = group == 2;
        }
        FunRunButton funRun = Make("FunRunButton", challangePanel.transform).Add<FunRunButton>();
        funRun.funRunBtn = Button("funRunBtn", funRun.transform);
        funRun.message = Make("message", funRun.transform);
        funRun.totalPercentTxt = Text("funRunPercentTxt", funRun.transform);
        // The FunRun button counts all fifteen levels, with its own maximum and unlock threshold.
        funRun.min = 1;
        funRun.max = 15;
        funRun.maxPossibleValue = 1500;
        funRun.valueToUnlock = 30;

        GameObject timerPanel = Make("timerPanel", canvas, active: false);
        GameObject gamePanel = Make("gamePanel", canvas, active: false);
        // The CountPrecentage object sits on the canvas, but its text is a child of gamePanel, so
        // the text is shown only while that panel is active.
        Make("CountPrecentage", canvas).Add<CountPrecentage>().percentageTxt = Text("countPrecentageTxt", gamePanel.transform);
        GameObject welcomePanel = Make("welcomePanel", canvas, active: false);
        ColorChange welcome = welcomePanel.Add<ColorChange>();
        welcome.txt = Text("welcomeTxt", welcomePanel.transform, "WELCOME");
        welcome.text = true;
        welcome.duration = 0.5f;
        welcome.color = new[] { new Color(1, 1, 1), new Color(1, 0.84f, 0) };
        GameObject shopPanel = Make("shopPanel", canvas, active: false);
        shopPanel.Add<StoreScript>().coinText = Text("coinText", shopPanel.transform);
        iap.price_1 = Text("price_1", shopPanel.transform);
        iap.price_2 = Text("price_2", shopPanel.transform);
        iap.price_3 = Text("price_3", shopPanel.transform);
        iap.price_4 = Text("price_4", shopPanel.transform);

        GameManager gm = Make("GameManager").Add<GameManager>();
        gm.waitTime = 1;
        gm.startPanel = startPanel;
        gm.challangePanel = challangePanel;
        gm.timerPanel = timerPanel;
        gm.gamePanel = gamePanel;
        gm.welcomePanel = welcomePanel;
        gm.shopPanel = shopPanel;
        gm.endPanel = Make("endPanel", canvas, active: false);
        gm.failPanel = Make("failPanel", canvas, active: false);
        gm.pausePanel = Make("pausePanel", canvas, active: false);
        gm.exitPanel = Make("exitPanel", canvas, active: false);
        gm.ratePanel = Make("ratePanel", canvas, active: false);
        gm.countTxt = Text("countTxt", timerPanel.transform);
        gm.percentageTxt = Text("percentageTxt", gamePanel.transform);
        gm.percentageImg = Image("percentageImg", gamePanel.transform);

        // Built after GameManager, whose Start picks the colour that ChallangeAppereance's Start reads.
        GameObject camera = Make("Main Camera", null, 0, 5, -10, "MainCamera");
        camera.Add<Camera>();
        CameraFollow follow = camera.Add<CameraFollow>();
        follow.smoothSpeed = 5;
        follow.offset = new Vector3(0, 5, -10);
        // offset_2 is a second camera offset, higher and further back than the normal one.
        follow.offset_2 = new Vector3(0, 8, -14);
        camera.Add<CameraShaker>();
        camera.Add<ChallangeAppereance>().color = Colours();

        GameObject rig = Make("PlayerManager");
        PlayerManager pm = rig.Add<PlayerManager>();
        (pm.extremeLeft, pm.left, pm.right, pm.extremeRight, pm.leftSpawnPoint, pm.rightSpawnPoint) = Lanes(rig.transform);
        pm.moveSpeed = 10;
        pm.audioSource = rig.Source();
        pm.swipeSound = Clip("swipeSound");
        pm.player = Runner();
        PlayerScript runner = pm.player.Add<PlayerScript>();
        runner.waitTime = 1;
        runner.audioSource = new[] { pm.player.Source(), pm.player.Source() };
        runner.obstacleSound = Clip("obstacleSound");
        runner.finishLine = Clip("finishLine");
        runner.burst = Clip("burst");
        runner.diamondCollect = Clip("diamondCollect");
        gm.pm = pm;
        gm.playerManager = rig;
        // The camera was built before the rig, so its target is filled in only here.
        follow.target = rig.transform;

        // Both managers stand ten units ahead on z and are handed their prefabs after creation.
        gm.om = Make("ObstacleManager", null, 0, 0, 10).Add<ObstacleManager>();
        gm.om.obstacleManager = Level();
        gm.cm = Make("CoinManager", null, 0, 0, 10).Add<CoinManager>();
        gm.cm.coinManager = Diamonds();
    }

    /// <summary>An obstacle prefab: one object tagged Obstacle with a box in each lane it blocks.</summary>
    private static GameObject Obstacle(string name, float depth, params float[] lanes)
    {
        // One object carries all the boxes, so a single Obstacle tag covers every lane it blocks.
        GameObject obstacle = EngineHost.MakePrefab(Make(name, tag: "Obstacle"));
        foreach (float lane in lanes)
        {
            // Each box is 1.5 wide and centred on its lane, so outerObstacle gets boxes at x = -3
            // and 3; the walls use depth 2 instead of 1.
            obstacle.Trigger(1.5f, depth, lane);
        }
        return obstacle;
    }

    /// <summary>
    /// The level prefab: rows of SpawnObstacle (prefabs 0-1 block the outer lanes, 2-3 the inner ones, 4 one of
    /// each), a BlockSpawner, a block that MoveScript slides in, a scrolling floor, and the finish at its end.
    /// </summary>
    private static GameObject Level()
    {
        GameObject[] obstacles =
        {
            Obstacle("outerObstacle", 1, -3, 3), Obstacle("outerWall", 2, -3, 3),
            Obstacle("innerObstacle", 1, -1, 1), Obstacle("innerWall", 2, -1, 1),
            Obstacle("mixedObstacle", 1, -1, 3),
        };
        GameObject level = EngineHost.MakePrefab(Make("level", tag: "Parent"));
        for (int row = 0; row < 5; row++)
        {
            // Rows lie at z = 8, 20, 32, 44 and 56. All share the same five obstacle prefabs, and
            // each gets its own spawn point child.
            SpawnObstacle spawn = Make("SpawnObstacle" + (row + 1), level.transform, 0, 0, 8 + row * 12).Add<SpawnObstacle>();
            spawn.obstacles = obstacles;
            spawn.spawnpoint = Make("spawnpoint", spawn.transform).transform;
        }
        // The side blocks sit at x = -5 and 5, one step outside the outer lanes at -3 and 3.
        Make("BlockSpawner", level.transform, 0, 0, 50).Add<BlockSpawner>().obstacles = new[] { Obstacle("sideBlocks", 1, -5, 5) };

        GameObject mover = Make("MoveScript", level.transform, 0, 0, 62);
        mover.Trigger(10, 1);
        MoveScript move = mover.Add<MoveScript>();
        // The block starts at local x = 5, beside the outer right lane. Its one waypoint is at x =
        // 3, so sliding in puts it across that lane at the same z.
        move.block = Make("block", mover.transform, 5, 0, 8, "Obstacle");
        move.block.Trigger(1.5f, 1);
        move.wayPoint = new[] { Make("wayPoint", mover.transform, 3, 0, 8).transform };
        move.minDist = 0.1f;
        // BlockScript's trigger lies six units past MoveScript's, at z = 68 against 62, and holds
        // a reference to that MoveScript.
        GameObject stopper = Make("BlockScript", level.transform, 0, 0, 68);
        stopper.Trigger(10, 1);
        stopper.Add<BlockScript>().moveScript = move;

        GameObject floor = Make("floor", level.transform);
        ShaderOffset scroll = floor.Add<ShaderOffset>();
        // The Renderer is added to the floor itself and handed to ShaderOffset, which scrolls at
        // 0.5 on y.
        scroll.rend = floor.Add<Renderer>();
        scroll.scrollSpeed_y = 0.5f;
        floor.Add<OffScreen>();

        GameObject blast = EngineHost.MakePrefab(Make("blastEffect"));
        blast.Add<DestroyObjects>().destroyTime = 1;
        GameObject finish = Make("finish", level.transform, 0, 0, 80, "Finish");
        finish.Trigger(10, 1);
        FinishLine line = finish.Add<FinishLine>();
        line.blastEffect = blast;
        // Two spawn points sit one unit up at the outer lanes, x = -3 and 3.
        line.spawnPoint = new[] { Make("spawnPoint1", finish.transform, -3, 1), Make("spawnPoint2", finish.transform, 3, 1) };
        return level;
    }

    /// <summary>The diamond prefab: a CoinSpawner of five entries, the first a set of diamonds in all four lanes.</summary>
    private static GameObject Diamonds()
    {
        GameObject set = EngineHost.MakePrefab(Make("diamondSet"));
        // Four rows at z = 14, 26, 38 and 50, each with a diamond in all four lanes, give sixteen
        // diamonds in one set.
        for (int row = 0; row < 4; row++)
        {
            foreach (float lane in new[] { -3f, -1f, 1f, 3f })
            {
                GameObject diamond = Make("diamond", set.transform, lane, 0, 14 + row * 12, "Diamond");
                diamond.Trigger(1, 1);
                diamond.Add<DiamondScript>();
            }
        }
        GameObject parent = EngineHost.MakePrefab(Make("diamonds", tag: "Parent"));
        CoinSpawner spawner = parent.Add<CoinSpawner>();
        // All five entries are the same set prefab, so any entry yields the same layout.
        spawner.coins = new[] { set, set, set, set, set };
        spawner.spawnpoint = Make("spawnpoint", parent.transform).transform;
        return parent;
    }
}
