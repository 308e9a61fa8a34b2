/*
 * Builds each scene of the game from its build index: Build has the shape of the scene builder
 * that Engine.Boot takes, and it creates the game objects in code and wires their fields by hand.
 * Index 0 makes the intro object and points it at scene 3, index 2 makes the loading object, index
 * 3 builds the whole game scene through BuildGame, and any other index makes nothing. Each
 * GameObject registers itself with the engine when constructed, so Get can find it by name
 * afterwards. Several groups of fields follow a numbered or named pattern and are filled by
 * reflection, so a name missing from the target class makes GetField return null and the following
 * SetValue throw.
 */
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

// The scenes of the build, made in code as the scene files would hold them.
public static class Scenes
{
    public static void Build(int index)
    {
        // Logged for every index, including those that build nothing.
        Console.WriteLine("Scene " + index + " loaded");
        switch (index)
        {
            case 0:
                // Sets the intro's SceneToLoad field to 3, the index whose case calls BuildGame.
                Make<NJIntroScript>("NJIntro").SceneToLoad = 3;
                break;
            case 1:
                break; // the menu is not part of this code
            case 2:
                Make<LoadingScene>("Loading");
                break;
            case 3:
                BuildGame();
                break;
        }
    }

    // An object of the scene by name, active or not.
    public static GameObject Get(string name) => Engine.Objects.FirstOrDefault(o => o.name == name);

    /// <summary>
    /// Creates a named object, optionally parented, placed at x, y, z relative to that parent, or
    /// in world space when there is none.
    /// </summary>
    static GameObject Make(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0)
    {
        GameObject gameObject = new GameObject(name);
        // Passing false keeps the stored local position as is; the position is set after
        // parenting, so it is read relative to the parent: Segment5 lands at local x 120 under
        // Generator.
        gameObject.transform.SetParent(parent?.transform, false);
        gameObject.transform.localPosition = new Vector3(x, y, z);
        return gameObject;
    }

    /// <summary>
    /// Makes a new object holding one component T and returns that component; callers use
    /// .gameObject when they need the object itself.
    /// </summary>
    static T Make<T>(string name, GameObject parent = null) where T : Component, new() => Make(name, parent).AddComponent<T>();

    static void BuildGame()
    {
        // Player at y 1 with a 1 by 2 box spans y 0 to 2, so its bottom meets the top of Ground,
        // which spans y -1 to 0.
        GameObject player = Make("Player", null, 0, 1);
        BoxCollider2D playerCollider = player.AddComponent<BoxCollider2D>();
        playerCollider.size = new Vector2(1, 2);
        player.AddComponent<PlayerController>().playerCollider = playerCollider;

        GameObject gameManager = Make("GameManager");
        gameManager.AddComponent<AudioSource>();
        GameManager manager = gameManager.AddComponent<GameManager>();
        // The UI pieces are children of GameManager, so they are only active in the hierarchy
        // while it is.
        manager.Invincibility = Make<Image>("Invincibility", gameManager).gameObject;
        manager.DoubleJump = Make<Image>("DoubleJump", gameManager).gameObject;
        manager.RestartText = Make<Text>("RestartText", gameManager).gameObject;
        manager.DieMenu = Make("DieMenu", gameManager);
        manager.ThisDistance = Make<Text>("ThisDistance", manager.DieMenu);
        manager.BestDistance = Make<Text>("BestDistance", manager.DieMenu);
        manager.UnlockText = Make<Text>("UnlockText", manager.DieMenu);
        manager.PauseMenu = Make("PauseMenu", gameManager);
        manager.PauseMenu.SetActive(false);
        manager.Instructions = Make("Instructions", gameManager);
        manager.Instructions.SetActive(false);

        Generator generator = Make<Generator>("Generator");
        // Twenty segments 30 units apart: Segment1 at x 0, Segment20 at x 570. Each StartPosition
        // sits 15 units left of its segment, so Segment2's is at world x 15.
        for (int i = 1; i <= 20; i++)
        {
            GameObject segment = Make("Segment" + i, generator.gameObject, 30 * (i - 1));
            segment.AddComponent<SegmentScript>().StartPosition = Make("StartPosition", segment, -15).transform;
            // Segments 4 to 20 start inactive, so the scene load skips their Awake and OnEnable
            // until something activates them.
            segment.SetActive(i <= 3);
            // Fills the public fields Segmetn1 to Segmetn20 by name, spelling as the Generator
            // class has it.
            typeof(Generator).GetField("Segmetn" + i).SetValue(generator, segment);
        }
        // The order is reversed: S1 gets Segment3 at x 60, and S3 gets Segment1 at x 0.
        generator.AS = new Generator.ActiveSegments { S1 = generator.Segmetn3, S2 = generator.Segmetn2, S3 = generator.Segmetn1 };

        // CameraStart is a separate root at the camera's starting position, so it does not move
        // when the camera's transform changes.
        GameObject cameraStart = Make("CameraStart", null, 0, 0, -10);
        GameObject camera = Make("Main Camera", null, 0, 0, -10);
        CameraFollow follow = camera.AddComponent<CameraFollow>();
        follow.focusAreaSize = new Vector2(3, 5);
        follow.initialCameraPos = cameraStart.transform;
        // ParallaxStart sits at local z 20 under the camera, which is world z 10 while the camera
        // is at z -10.
        GameObject parallaxStart = Make("ParallaxStart", camera, 0, 0, 20);
        for (int i = 1; i <= 5; i++)
        {
            Parallax parallax = Make<SpriteRenderer>("Parallax" + i, camera).gameObject.AddComponent<Parallax>();
            parallax.transform.localPosition = parallaxStart.transform.localPosition;
            parallax.startLocation = parallaxStart.transform;
            // Every public string[] field of Parallax gets three paths; a field named ParalaxCity
            // would get Backgrounds/City1, Backgrounds/City2 and Backgrounds/City3.
            foreach (FieldInfo field in typeof(Parallax).GetFields().Where(f => f.FieldType == typeof(string[])))
            {
                string theme = "Backgrounds/" + field.Name.Replace("Paralax", "");
                field.SetValue(parallax, new[] { theme + "1", theme + "2", theme + "3" });
            }
            // Fills CameraFollow's P1 to P5 with the five layers in order.
            typeof(CameraFollow).GetField("P" + i).SetValue(follow, parallax);
        }
        CameraShake shake = camera.AddComponent<CameraShake>();
        shake.Camera = camera;
        shake.initialCameraPos = cameraStart.transform;

        GameObject ground = Make("Ground", null, 0, -0.5f);
        // Layer 8 matches enemyAnim.LM below (1 << 8 = 256), so raycasts made with that mask hit
        // this ground. The box spans x -500 to 500.
        ground.layer = 8;
        ground.AddComponent<BoxCollider2D>().size = new Vector2(1000, 1);
        GameObject enemy = Make("Enemy", null, 5, 3);
        enemy.AddComponent<BoxCollider2D>();
        EnemyAnim enemyAnim = enemy.AddComponent<EnemyAnim>();
        enemyAnim.LM = 1 << 8;
        // 1 << 9 = 512 selects layer 9, which no object built here uses.
        enemyAnim.LM2 = 1 << 9;
        // Kept as an object so that, if Limbs is a struct, every SetValue below lands on the same
        // boxed copy, which is then written back; if it is a class, the same instance is used
        // throughout.
        object limb = enemyAnim.limb;
        // Each public GameObject field of Limbs gets a new child of Enemy named after the field.
        foreach (FieldInfo field in typeof(EnemyAnim.Limbs).GetFields().Where(f => f.FieldType == typeof(GameObject)))
        {
            field.SetValue(limb, Make(field.Name, enemy));
        }
        enemyAnim.limb = (EnemyAnim.Limbs)limb;
        enemyAnim.limb.LimbAngleModifier = 1;
        Make<EnemySpawner>("EnemySpawner").Enemy = enemy;

        LightningSpawner lightning = Make<LightningSpawner>("Lightning");
        lightning.LightningSprite = Make<SpriteRenderer>("LightningSprite", lightning.gameObject).gameObject;
        lightning.Light1 = Resources.Load<Sprite>("Lightning/Light1");
        lightning.Light2 = Resources.Load<Sprite>("Lightning/Light2");
        lightning.Light3 = Resources.Load<Sprite>("Lightning/Light3");
        Make("HandWall", null, -20).AddComponent<HandWallBanding>();
        GameObject notes = Make("Notes");
        notes.AddComponent<MainNoteGiver>().NoteText = notes.AddComponent<Text>();

        // Three colorizers with IDs 0, 4 and 19. Each public string field gets a path under Tiles
        // with SpriteString removed from its name, so GroundSpriteString would become
        // Tiles/Ground.
        foreach (int id in new[] { 0, 4, 19 })
        {
            Colorizor piece = Make<SpriteRenderer>("Colorizor" + id).gameObject.AddComponent<Colorizor>();
            piece.ID = id;
            foreach (FieldInfo field in typeof(Colorizor).GetFields().Where(f => f.FieldType == typeof(string)))
            {
                field.SetValue(piece, "Tiles/" + field.Name.Replace("SpriteString", ""));
            }
        }
        Make<SpriteRenderer>("ColorChange").gameObject.AddComponent<ColorChange>();
        Make<ArmWiggle>("ArmWiggle");
        Make<Distort>("Distort");
        Make<Deactivate>("Deactivate").WaitTime = 3;
        Make<ParticleSystem>("Clouds").gameObject.AddComponent<ParticleColorizor>();
    }
}
