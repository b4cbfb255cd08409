/*
 * Builds the tutorial scene in code: a player manager rig that the camera follows, a touch input
 * object, and a TutManager holding the tutorial panel, its text, seven instruction images and six
 * trigger boxes.
 */
using UnityEngine;
using static Kit;

/// <summary>
/// Builds the Tutorial scene, as Unity would load it from its scene file: six lesson points along the runners' path.
/// </summary>
public static class TutorialScene
{
    public static void Build()
    {
        GameObject rig = Make("TutPlayerManager");

        GameObject camera = Make("Main Camera", null, 0, 5, -10, "MainCamera");
        camera.Add<Camera>();
        TutCameraFollow follow = camera.Add<TutCameraFollow>();
        follow.target = rig.transform;
        follow.smoothSpeed = 5;
        follow.offset = new Vector3(0, 5, -10);

        Make("TouchScript").Add<TouchScript>();

        Transform canvas = Make("Canvas").transform;
        GameObject tutPanel = Make("tutPanel", canvas);
        GameObject lesson = Make("TutManager");
        TutManager tut = lesson.Add<TutManager>();
        tut.color = Colours();
        tut.tutPanel = tutPanel;
        tut.instruction = Text("instruction", tutPanel.transform);
        tut.instructions = new GameObject[7];
        for (int i = 0; i < 7; i++)
        {
            tut.instructions[i] = Image("instructions" + i, tutPanel.transform).gameObject;
        }
        tut.boxCollider = new BoxCollider[6];
        for (int i = 0; i < 6; i++)
        {
            // All six boxes go on the TutManager object itself, each 10 wide over every lane and
            // spaced along z: i = 0 is centred at z = 10 and i = 5 at z = 60.
            tut.boxCollider[i] = lesson.Trigger(10, 1, 0, 10 + i * 10);
        }

        TutPlayerManager pm = rig.Add<TutPlayerManager>();
        (pm.extremeLeft, pm.left, pm.right, pm.extremeRight, pm.leftSpawnPoint, pm.rightSpawnPoint) = Lanes(rig.transform);
        pm.moveSpeed = 10;
        pm.player = Runner();
        // TutPlayer is added to the runner prefab itself.
        pm.player.Add<TutPlayer>();
    }
}
