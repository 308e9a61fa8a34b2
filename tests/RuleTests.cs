/*
 * Checks single rules of the game's scripts on the booted game scene, stepping it frame by frame.
 * The rules covered are the die menu's texts and records, character unlocks, pausing, the Android
 * flag, the generator's speed cap and segment pick, the camera and parallax, the spider's landing,
 * colour conversion and the Deactivate timer.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GameManagerRules : GameTest
{
    [Fact]
    public void DieMenuWithoutANewBestKeepsTheOldOne()
    {
        BootGame();
        // The old best of 200 is stored before the first frame, so it is already there when the
        // run of 150 ends.
        PlayerPrefs.SetInt("Distance", 200);
        Engine.Frame();
        GameManager.instance.PlayerDie(150);
        // 61 frames outlast the die menu's delay, which SceneTests places between 55 and 65
        // frames.
        Frames(61);
        Assert.Equal("You were overcome by darkness at 150", Get<Text>("ThisDistance").text);
        Assert.Equal("Your best distance is 200", Get<Text>("BestDistance").text);
        Assert.Equal(200, PlayerPrefs.GetInt("Distance"));
    }

    /// <summary>
    /// The last two rows bracket level 8's threshold, with 491 unlocking and 490 not. The first row
    /// shows that 500 from level 0 still only reaches level 1.
    /// </summary>
    [Theory]
    [InlineData(0, 500, 1, "You Unlocked Scylez as a playable character!")]
    [InlineData(1, 150, 2, "You Unlocked Drackey as a playable character!")]
    [InlineData(8, 491, 9, "You Unlocked ? as a playable character!")]
    [InlineData(8, 490, 8, "You unlocked nothing!")]
    public void OneCharacterIsUnlockedPerDeathPastItsThreshold(int unlockLevel, int distance, int newLevel, string text)
    {
        BootGame();
        PlayerPrefs.SetInt("UnlockLevel", unlockLevel);
        Engine.Frame();
        GameManager.instance.PlayerDie(distance);
        Frames(61);
        Assert.Equal(text, Get<Text>("UnlockText").text);
        Assert.Equal(newLevel, PlayerPrefs.GetInt("UnlockLevel"));
    }

    [Fact]
    public void SelectDoesNothingOnceDead()
    {
        StartGame();
        GameManager.instance.PlayerDie(10);
        Engine.Press("Select");
        Engine.Frame();
        Assert.Equal(1, Time.timeScale);
        Assert.False(Get("PauseMenu").activeSelf);
    }

    [Fact]
    public void AndroidVersionHidesRestartTextAndSkipsTheInstructions()
    {
        WindowManager.AndroidVersion = true;
        // Booting directly, not through BootGame, leaves no Instructions record. Only the Android
        // flag then keeps the instructions hidden and time at 1, whereas without it the same boot
        // pauses at 0.
        Engine.Boot(Scenes.Build, 3);
        Engine.Frame();
        Assert.False(Get("RestartText").activeSelf);
        Assert.False(Get("Instructions").activeSelf);
        Assert.Equal(1, Time.timeScale);
    }
}

public class GeneratorRules : GameTest
{
    [Fact]
    public void TimeScaleNeverPassesTwo()
    {
        WindowManager.Difficulty = 1;
        StartGame();
        // At difficulty 1 a single spawn hits the cap of 2 and a pitch of 1.2; at difficulty 0 the
        // same spawn gives 1.015 and 1.003.
        Generator.instance.SpawnSegment(Vector2.zero);
        Assert.Equal(2, Time.timeScale);
        Assert.Equal(2, Generator.instance.GetTimeScale());
        Assert.Equal(1.2f, Get<AudioSource>("GameManager").pitch, 4);
    }

    [Fact]
    public void ThePickWrapsPastTwentyToTheFreeSegment()
    {
        StartGame();
        // Segments 4 to 20 are switched on and Segment1 off. The spawn at x 500 must then use
        // Segment1 and move its StartPosition there.
        for (int i = 4; i <= 20; i++)
        {
            Get("Segment" + i).SetActive(true);
        }
        Get("Segment1").SetActive(false);
        Generator.instance.SpawnSegment(new Vector2(500, 0));
        Assert.Equal(Get("Segment1"), Generator.instance.AS.S1);
        Assert.Equal(500, Get("Segment1").GetComponent<SegmentScript>().StartPosition.position.x, 3);
    }
}

public class CameraRules : GameTest
{
    [Fact]
    public void FocusAreaShiftsOnlyWhenTheColliderLeavesIt()
    {
        StartGame();
        Transform player = Get("Player").transform, camera = Get("Main Camera").transform;
        // At (1, 1) the collider stays in the focus area and the camera keeps its start. At (-2,
        // 5) the player has moved 3 left and 4 up, but the camera moves only 1 each way.
        player.position = new Vector3(1, 1, 0);
        Engine.Frame();
        Assert.Equal(new Vector3(0, 2.5f, -10), camera.position);
        player.position = new Vector3(-2, 5, 0);
        Engine.Frame();
        Assert.Equal(new Vector3(-1, 3.5f, -10), camera.position);
    }

    [Fact]
    public void ParallaxGoesBackToItsStartPastTwoHundredUnits()
    {
        StartGame();
        // At x 150 the layer must be away from its start. At 250, past 200 units, it goes back to
        // ParallaxStart with DistanceMoved at 0.
        Get("Player").transform.position = new Vector3(150, 1, 0);
        Engine.Frame();
        Assert.NotEqual(Get("ParallaxStart").transform.position, Get("Parallax2").transform.position);
        Get("Player").transform.position = new Vector3(250, 1, 0);
        Engine.Frame();
        Assert.Equal(Get("ParallaxStart").transform.position, Get("Parallax2").transform.position);
        Assert.Equal(0, Get<Parallax>("Parallax2").DistanceMoved);
    }

    [Fact]
    public void ParallaxPicksEverySpriteOfTheTheme()
    {
        HashSet<string> shown = new HashSet<string>();
        // Ten fresh starts of five layers each give the theme's sprite pick fifty draws in which
        // Gothic3 has to appear.
        for (int start = 0; start < 10; start++)
        {
            StartGame();
            for (int i = 1; i <= 5; i++)
            {
                shown.Add(Get<SpriteRenderer>("Parallax" + i).sprite.name);
            }
        }
        Assert.Contains("Backgrounds/Gothic3", shown);
    }
}

public class EnemyRules : GameTest
{
    [Theory]
    [InlineData(8, true)]
    [InlineData(9, true)]
    [InlineData(3, false)]
    public void SpiderLandsOnlyOnTheLayersOfItsMasks(int groundLayer, bool lands)
    {
        BootGame();
        Get("Ground").layer = groundLayer;
        // On layers 8 and 9 the spider ends up resting near y 0.5 after 60 frames; on layer 3 it
        // ends no higher than 0.49.
        Frames(60);
        Assert.Equal(lands, Get("Enemy").transform.position.y > 0.49f);
    }

    [Fact]
    public void SpiderWithTwoRaysLandsOnAnEdgeUnderItsRightSide()
    {
        BootGame();
        Get("Player").transform.position = new Vector3(5, 0, 0);
        // The ground is a unit box centred at (5.5, -0.5), so its top lies at y 0 from x 5 to 6. A
        // collider 2 high resting on it has its centre at y 1.
        Get("Ground").transform.position = new Vector3(5.5f, -0.5f, 0);
        Get<BoxCollider2D>("Ground").size = new Vector2(1, 1);
        Get<BoxCollider2D>("Enemy").size = new Vector2(1, 2);
        Get<EnemyAnim>("Enemy").RayCount = 2;
        Frames(60);
        Assert.Equal(1, Get("Enemy").transform.position.y, 2);
    }
}

public class ColorizorRules : GameTest
{
    [Fact]
    public void HsvGivesBackTheColourOfEachHueSector()
    {
        Color[] colours = { new Color(1, 0.5f, 0), new Color(0.5f, 1, 0), new Color(0, 1, 0.5f), new Color(0, 0.5f, 1),
            new Color(0.5f, 0, 1), new Color(1, 0, 0.5f), new Color(0.4f, 0.4f, 0.4f), Color.black };
        foreach (Color colour in colours)
        {
            // Six colours, one per hue sector, then a grey and black whose saturation is 0, must
            // survive the round trip within three decimals.
            Colorizor.RGBToHSV(colour, out float h, out float s, out float v);
            Assert.InRange(h, 0, 1);
            Near(colour, Colorizor.HSVToRGB(h, s, v));
        }
    }

    [Fact]
    public void HuesShiftedPastZeroOrOneWrapAround()
    {
        Near(Colorizor.HSVToRGB(0.95f, 1, 1), Colorizor.HSVToRGB(-0.05f, 1, 1));
        Near(Colorizor.HSVToRGB(0.05f, 1, 1), Colorizor.HSVToRGB(1.05f, 1, 1));
        Near(Colorizor.HSVToRGB(0.3f, 1, 1), Colorizor.HSVToRGB(1.3f, 1, 1));
    }
}

public class EffectRules : GameTest
{
    [Fact]
    public void DeactivateTimerRestartsOnRestartAndOnEnable()
    {
        StartGame();
        GameObject piece = Get("Deactivate");
        // Restart after 150 frames resets the timer, so 150 more frames leave the piece on.
        // Re-enabling resets it too, and it then goes off between 150 and 200 frames later.
        Frames(150);
        piece.GetComponent<Deactivate>().Restart();
        Frames(150);
        Assert.True(piece.activeSelf);
        piece.SetActive(false);
        piece.SetActive(true);
        Frames(150);
        Assert.True(piece.activeSelf);
        Frames(50);
        Assert.False(piece.activeSelf);
    }
}
