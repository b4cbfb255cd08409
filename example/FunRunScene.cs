/*
 * Builds the endless-mode scene in code: managers, camera, UI panels, the runner rig, and the
 * prefabs that make up the road. Build creates LevelManager first, then wires into its fields the
 * panels and texts it drives. It then gives the player manager its lanes and runner prefab.
 * ObstacleSet, Coins and Track only build prefabs: Build makes ten obstacle sets and one coin
 * prefab and hands them to two identical track prefabs. It then links each track's NextTrack to
 * the other, so the two can take turns.
 */
using EZCameraShake;
using TMPro;
using UnityEngine;
using static Kit;

/// <summary>
/// Builds the FunRun scene (endless mode), as Unity would load it from its scene file.
/// </summary>
public static class FunRunScene
{
    public static void Build()
    {
        // First, so that its Start picks the colour before AppearanceChange and LevelPanel read it.
        LevelManager lm = Make("LevelManager").Add<LevelManager>();
        GameObject rig = Make("FunrunPlayerManager", tag: "Player Parent");

        GameObject camera = Make("Main Camera", null, 0, 5, -10, "MainCamera");
        camera.Add<Camera>();
        RunCameraFollow follow = camera.Add<RunCameraFollow>();
        follow.target = rig.transform;
        follow.smoothSpeed = 5;
        follow.offset = new Vector3(0, 5, -10);
        camera.Add<CameraShaker>();
        // Colours() builds a fresh five-colour array on each call, so AppearanceChange, LevelPanel
        // and DestroyFloor each get their own array with the same values.
        camera.Add<AppearanceChange>().color = Colours();

        Make("WholeGameManager").Add<WholeGameManager>();
        Make("TouchScript").Add<TouchScript>();
        Make("AdManager").Add<AdManager>();
        GameObject audioObject = Make("FunRunAudioManager");
        FunRunAudioManager audio = audioObject.Add<FunRunAudioManager>();
        audio.idleMusic = Clip("idleMusic");
        audio.runMusic = Clip("runMusic");
        // Index 0 of audios plays the idle clip and index 1 the run clip, in the same order as the
        // two clip fields.
        audio.audios = new[] { audioObject.Source(audio.idleMusic), audioObject.Source(audio.runMusic) };

        Transform canvas = Make("Canvas").transform;
        GameObject levelPanel = Make("levelPanel", canvas);
        LevelPanel look = levelPanel.Add<LevelPanel>();
        look.img = Image("img", levelPanel.transform);
        look.color = Colours();
        // Only levelPanel starts active; every other panel under the canvas is created hidden.
        GameObject gamePanel = Make("gamePanel", canvas, active: false);
        GameObject endPanel = Make("endPanel", canvas, active: false);
        EndPanel end = endPanel.Add<EndPanel>();
        end.endScoreTxt = Text("endScoreTxt", endPanel.transform);
        end.endBestTxt = Text("endBestTxt", endPanel.transform);

        lm.levelPanel = levelPanel;
        lm.gamePanel = gamePanel;
        lm.endPanel = endPanel;
        lm.startPanel = Make("startPanel", canvas, active: false);
        lm.pausePanel = Make("pausePanel", canvas, active: false);
        lm.winPanel = Make("winPanel", canvas, active: false);
        lm.selectLevelTxt = Text("selectLevelTxt", levelPanel.transform);
        lm.levelCostTxt = Text("levelCostTxt", levelPanel.transform);
        lm.levelSelectCoinTxt = Text("levelSelectCoinTxt", levelPanel.transform);
        lm.selectedButton = Button("selectedButton", levelPanel.transform);
        lm.coinTxt = Text("coinTxt", gamePanel.transform);
        lm.scoreTxt = Text("scoreTxt", gamePanel.transform);
        lm.bestScoreTxt = Text("bestScoreTxt", gamePanel.transform);

        // The manager's lane transforms come from Lanes: x = -3, -1, 1 and 3, with both spawn
        // points on the inner lanes, all children of the rig.
        FunrunPlayerManager pm = rig.Add<FunrunPlayerManager>();
        (pm.extremeLeft, pm.left, pm.right, pm.extremeRight, pm.leftSpawnPoint, pm.rightSpawnPoint) = Lanes(rig.transform);
        pm.moveSpeed = 10;
        pm.runSpeed = 8;
        pm.minSpeed = 8;
        pm.maxSpeed = 14;
        pm.duration = 3;
        pm.audioSource = rig.Source();
        pm.swipeSound = Clip("swipeSound");
        pm.player = Runner();
        // FunrunPlayer and its sounds are added to the runner prefab itself, so they travel with
        // the prefab the manager holds.
        FunrunPlayer runner = pm.player.Add<FunrunPlayer>();
        runner.waitTime = 1;
        runner.audioSource = new[] { pm.player.Source() };
        runner.obstacleSound = Clip("obstacleSound");
        runner.coinCollect = Clip("coinCollect");

        FunRoadManager road = Make("FunRoadManager").Add<FunRoadManager>();
        road.roadPrefab = new[] { EngineHost.MakePrefab(Make("roadTile1")), EngineHost.MakePrefab(Make("roadTile2")) };

        GameObject[] sets = new GameObject[10];
        for (int i = 0; i < 10; i++)
        {
            sets[i] = ObstacleSet(i);
        }
        GameObject coins = Coins();
        NextTrack first = Track(sets, coins);
        NextTrack second = Track(sets, coins);
        // NextTrack sits on a child of the track prefab, so transform.parent reaches the track
        // itself; each track then points at the other, giving a two-track cycle.
        first.track = second.transform.parent.gameObject;
        second.track = first.transform.parent.gameObject;
        Make("FirstTrack", null, 0, 0, 10).Add<FirstTrack>().track = first.transform.parent.gameObject;
    }

    /// <summary>
    /// The obstacles of level index + 1: three rows that block the outer lanes on odd levels and the inner ones on
    /// even levels; on levels 5 and 6 the rows move back and forth within those lanes.
    /// </summary>
    private static GameObject ObstacleSet(int index)
    {
        // An even index means an odd level. Index 0 (level 1) gives 3, putting the boxes at x = -3
        // and 3, the outer lanes; index 1 (level 2) gives 1, the inner lanes at -1 and 1.
        float lane = index % 2 == 0 ? 3 : 1;
        GameObject set = EngineHost.MakePrefab(Make("obstacleSet" + (index + 1)));
        for (int row = 0; row < 3; row++)
        {
            // Rows sit at z = 10, 22 and 34 on the track.
            float z = 10 + row * 12;
            GameObject block = Make("block" + (row + 1), set.transform, 0, 0, z, "Obstacle");
            // The block stays at x = 0; each 1.5-wide box is shifted by its center onto one lane,
            // so one object blocks two lanes at once.
            block.Trigger(1.5f, 1, -lane);
            block.Trigger(1.5f, 1, lane);
            // The waypoints are children of the set, not of the block, so they stay put while it
            // moves: for row 0 they lie at z = 7 and 13, three units either side.
            Transform[] wayPoints = { Make("wayPoint", set.transform, 0, 0, z - 3).transform, Make("wayPoint", set.transform, 0, 0, z + 3).transform };
            // Only index 4 (level 5) and index 5 (level 6) get a mover; the blocks of all other
            // levels stay still.
            if (index == 4)
            {
                RepeatedMove move = block.Add<RepeatedMove>();
                move.wayPoint = wayPoints;
                move.minDist = 0.1f;
                move.maxDelayTime = 1;
                move.moveSpeed = 5;
            }
            else if (index == 5)
            {
                NonStopRepeated move = block.Add<NonStopRepeated>();
                move.wayPoint = wayPoints;
                move.minDist = 0.1f;
                move.moveSpeed = 4;
            }
        }
        return set;
    }

    /// <summary>The coin prefab: a CoinSpawn whose coins lie in the inner lanes.</summary>
    private static GameObject Coins()
    {
        // The row holds four coins: z = 16 and 28, each in lanes -1 and 1.
        GameObject row = EngineHost.MakePrefab(Make("coinRow"));
        foreach (float z in new[] { 16f, 28f })
        {
            foreach (float lane in new[] { -1f, 1f })
            {
                GameObject coin = Make("coin", row.transform, lane, 0, z, "Coin");
                coin.Trigger(1, 1);
                coin.Add<CoinsScript>();
            }
        }
        GameObject coins = EngineHost.MakePrefab(Make("coins"));
        CoinSpawn spawn = coins.Add<CoinSpawn>();
        spawn.coins = new[] { row };
        spawn.spawnpoint = Make("spawnpoint", coins.transform).transform;
        return coins;
    }

    /// <summary>
    /// The track prefab, 50 long: the obstacle spawner, coins, score and speed zones, then the floor that names the
    /// next level, NextTrack and SaveMaxLevel. NextTrack's track is set to the other copy by the caller.
    /// </summary>
    private static NextTrack Track(GameObject[] sets, GameObject coins)
    {
        GameObject track = EngineHost.MakePrefab(Make("track"));
        Make("FRObstaclesSpawner", track.transform).Add<FRObstaclesSpawner>().obstacleManager = sets;
        Make("FRCoinManager", track.transform).Add<FRCoinManager>().coinManager = coins;
        // Score triggers lie at z = 5, 17 and 29. Each is 10 wide, so it spans all four lanes (x
        // from -5 to 5).
        foreach (float z in new[] { 5f, 17f, 29f })
        {
            GameObject score = Make("ScoreScript", track.transform, 0, 0, z);
            score.Trigger(10, 1);
            score.Add<ScoreScript>();
        }
        GameObject faster = Make("SpeedChange", track.transform, 0, 0, 20);
        faster.Trigger(10, 1);
        faster.Add<SpeedChange>().speedUp = true;
        GameObject slower = Make("SpeedChange", track.transform, 0, 0, 30);
        slower.Trigger(10, 1);
        slower.Add<SpeedChange>().slowDown = true;

        GameObject floor = Make("DestroyFloor", track.transform, 0, 0, 44);
        floor.Trigger(10, 1);
        DestroyFloor sign = floor.Add<DestroyFloor>();
        sign.leveltext_1 = Make("leveltext_1", floor.transform).Add<TextMeshPro>();
        sign.leveltext = Make("leveltext", floor.transform).Add<TextMeshPro>();
        sign.color = Colours();

        // NextTrack and SaveMaxLevel cover only the left runner's lanes, so that each counts once.
        GameObject next = Make("NextTrack", track.transform, 0, 0, 47);
        // Width 4 centred at x = -2 covers x = -4 to 0, that is, lanes -3 and -1 only.
        next.Trigger(4, 1, -2);
        NextTrack nextTrack = next.Add<NextTrack>();
        // The spawn point at z = 50 marks the end of the 50-unit track.
        nextTrack.spawnPoint = Make("spawnPoint", track.transform, 0, 0, 50).transform;
        GameObject save = Make("SaveMaxLevel", track.transform, 0, 0, 48);
        save.Trigger(4, 1, -2);
        save.Add<SaveMaxLevel>().waitTime = 1;
        return nextTrack;
    }
}
