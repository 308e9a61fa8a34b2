/*
 * Plays each script through the example's scenes and checks what it leaves behind. This covers
 * scene loading via the loading scene, the first start's music and instructions, pausing,
 * restarting, power-ups, death and records, segment spawning, the camera with its parallax and
 * shakes, theme colours, the spider and the timed effects. Frame counts serve as the clock: each
 * check reads the state after a set number of Engine.Frame calls.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// What each script does in the example's scenes.
public class SceneTests : GameTest
{
    [Fact]
    public void IntroLoadsTheGameThroughTheLoadingScene()
    {
        Engine.Boot(Scenes.Build, 0);
        // One frame in the intro sets scene 3 as the target and shows the loading scene; the next
        // frame brings in the game with its Generator.
        Engine.Frame();
        Assert.Equal(3, LoadingScene.SceneToLoad);
        Assert.NotNull(Get("Loading"));
        Engine.Frame();
        Assert.NotNull(Get("Generator"));

        // Pointed at scene 1 and booted from scene 2, the loading scene leaves no objects after
        // one frame.
        LoadingScene.ChangeSceneToLoad(1);
        Engine.Boot(Scenes.Build, 2);
        Engine.Frame();
        Assert.Empty(Engine.Objects);
    }

    [Fact]
    public void FirstStartPlaysTheThemeMusicAndPausesOnTheInstructions()
    {
        WindowManager.CurrentTheme = WindowManager.LevelTheme.City;
        Engine.Boot(Scenes.Build, 3);
        // With no Instructions record, a first start shows the instructions at time scale 0 and
        // stores 1, the same value BootGame sets. The City theme picks _AquaMatrix, and both
        // power-up icons start black.
        Engine.Frame();
        AudioSource music = Get<AudioSource>("GameManager");
        Assert.Equal("Music/_AquaMatrix", music.clip.name);
        Assert.True(music.isPlaying && music.loop);
        Assert.True(Get("Instructions").activeSelf);
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(1, PlayerPrefs.GetInt("Instructions"));
        Assert.True(Get("RestartText").activeSelf);
        Assert.Equal(Color.black, Get<Image>("DoubleJump").color);
        Assert.Equal(Color.black, Get<Image>("Invincibility").color);
        Assert.False(Get("DieMenu").activeSelf);
    }

    [Fact]
    public void SelectPausesAndUnpausesAtTheGeneratorsScale()
    {
        StartGame();
        // One spawn at difficulty 0 sets a time scale of 1.015 and a pitch of 1.003. Pausing
        // halves the volume, and unpausing restores 1.015 rather than 1.
        Generator.instance.SpawnSegment(Vector2.zero);
        AudioSource music = Get<AudioSource>("GameManager");
        Engine.Press("Select");
        Engine.Frame();
        Assert.Equal(0, Time.timeScale);
        Assert.True(Get("PauseMenu").activeSelf);
        Assert.Equal(0.5f, music.volume);
        Engine.Press("Select");
        Engine.Frame();
        Assert.Equal(1.015f, Time.timeScale, 4);
        Assert.False(Get("PauseMenu").activeSelf);
        Assert.Equal(1, music.volume);
        Assert.Equal(1.003f, music.pitch, 4);
    }

    [Fact]
    public void ResetRestartsThroughTheLoadingSceneAndLoadMenuGoesToTheMenu()
    {
        StartGame();
        Generator.instance.SpawnSegment(Vector2.zero);
        // Reset puts the time scale back to 1 and reloads the game through the loading scene.
        // LoadMenu also passes through that scene and ends with no objects.
        Engine.Press("Reset");
        Engine.Frame();
        Assert.Equal(1, Time.timeScale);
        Assert.NotNull(Get("Loading"));
        Engine.Frame();
        Assert.NotNull(Get("Generator"));

        GameManager.instance.LoadMenu();
        Engine.Frame();
        Assert.NotNull(Get("Loading"));
        Engine.Frame();
        Assert.Empty(Engine.Objects);
    }

    [Fact]
    public void PowerUpsLightTheirIconsAndHoldTheMusicsPitch()
    {
        StartGame();
        GameManager manager = GameManager.instance;
        AudioSource music = Get<AudioSource>("GameManager");
        // While the power-up music plays, SetPitch(1.5) leaves the pitch at 0.65. PlayGameMusic
        // sets it back to 1, after which SetPitch applies 1.5 as given.
        manager.GetDoubleJump();
        manager.GetInvincibility();
        Assert.Equal(Color.white, Get<Image>("DoubleJump").color);
        Assert.Equal(Color.white, Get<Image>("Invincibility").color);
        manager.UseInvincibility();
        Assert.Equal(Color.black, Get<Image>("Invincibility").color);

        manager.PlayPowerUpMusic();
        manager.SetPitch(1.5f);
        Assert.Equal(0.65f, music.pitch);
        manager.PlayGameMusic();
        Assert.Equal(1, music.pitch);
        manager.SetPitch(1.5f);
        Assert.Equal(1.5f, music.pitch);
    }

    [Fact]
    public void DeathShowsTheDieMenuASecondLaterAndKeepsTheRecords()
    {
        StartGame();
        // With no best stored, 150 is a new best, so the outran message appears instead of the
        // overcome one, and 150 from level 0 unlocks Scylez. The menu is still hidden at 55 frames
        // and up by 65.
        GameManager.instance.PlayerDie(150);
        Frames(55);
        Assert.False(Get("DieMenu").activeSelf);
        Frames(10);
        Assert.True(Get("DieMenu").activeSelf);
        Assert.Equal("You outran the darkness, but not long enough", Get<Text>("ThisDistance").text);
        Assert.Equal("Your best distance is 150", Get<Text>("BestDistance").text);
        Assert.Equal("You Unlocked Scylez as a playable character!", Get<Text>("UnlockText").text);
        Assert.Equal(150, PlayerPrefs.GetInt("Distance"));
        Assert.Equal(1, PlayerPrefs.GetInt("UnlockLevel"));
    }

    [Fact]
    public void SpawnSegmentPlacesAFreeSegmentAndRetiresTheOldest()
    {
        StartGame();
        Generator generator = Generator.instance;
        GameObject oldest = generator.AS.S3, newest = generator.AS.S1;
        foreach (GameObject start in Engine.Objects.Where(o => o.name == "StartPosition").ToList())
        {
            start.SetActive(false);
        }
        // The spawn puts a segment other than the old S1 at x 100 into S1 and switches its
        // StartPosition back on. The old S1 shifts to S2, and the old S3 goes inactive and stops
        // counting as active.
        generator.SpawnSegment(new Vector2(100, 0));
        SegmentScript placed = generator.AS.S1.GetComponent<SegmentScript>();
        Assert.NotEqual(newest, placed.gameObject);
        Assert.True(placed.gameObject.activeSelf);
        Assert.Equal(100, placed.StartPosition.position.x, 3);
        Assert.True(placed.StartPosition.gameObject.activeSelf);
        Assert.Equal(newest, generator.AS.S2);
        Assert.True(generator.AS.isSegmentActive(newest));
        Assert.False(oldest.activeSelf);
        Assert.False(generator.AS.isSegmentActive(oldest));
        Assert.Equal(1.015f, generator.GetTimeScale(), 4);
        Assert.Equal(1.003f, Get<AudioSource>("GameManager").pitch, 4);
    }

    [Fact]
    public void CameraFollowsThePlayerAndMovesTheParallaxLayers()
    {
        WindowManager.CameraDistance = 5;
        StartGame();
        // CameraDistance 5 moves the camera from z -10 to -15. With the player at (30, 1) the
        // camera sits at (29, 2.5), and Parallax1 sits 2.9 behind it at x 26.1.
        Get("Player").transform.position = new Vector3(30, 1, 0);
        Engine.Frame();
        Assert.Equal(new Vector3(29, 2.5f, -15), Get("Main Camera").transform.position);
        Assert.Equal(29 - 2.9f, Get("Parallax1").transform.position.x, 3);
        Assert.StartsWith("Backgrounds/Gothic", Get<SpriteRenderer>("Parallax5").sprite.name);
    }

    [Fact]
    public void ShakesTurnTheCameraAndThenSetItBack()
    {
        StartGame();
        Transform camera = Get("Main Camera").transform;
        // CameraFollow's shake turns the camera within 10 frames and sets it back by 35;
        // CameraShake's shake is still turning it at 50 and done by 65.
        Get<CameraFollow>("Main Camera").StartShake();
        Frames(10);
        Assert.NotEqual(Quaternion.identity, camera.rotation);
        Frames(25);
        Assert.Equal(Quaternion.identity, camera.rotation);

        Get<CameraShake>("Main Camera").StartShake();
        Frames(50);
        Assert.NotEqual(Quaternion.identity, camera.rotation);
        Frames(15);
        Assert.Equal(Quaternion.identity, camera.rotation);
    }

    [Fact]
    public void ColoursFollowTheThemeAndThePlayersColour()
    {
        WindowManager.CurrentTheme = WindowManager.LevelTheme.SciFi;
        WindowManager.PlayerColor = new Color(1, 0, 0);
        WindowManager.CloudColor = Color.grey;
        StartGame();
        // With SciFi tiles and a red player, Colorizor0 comes out near (1, 0, 0.3) and Colorizor19
        // exactly (1.2, 0.2, 0.2), above 1 in red.
        SpriteRenderer piece = Get<SpriteRenderer>("Colorizor0");
        Assert.Equal("Tiles/SciFi", piece.sprite.name);
        Near(new Color(1, 0, 0.3f), piece.color);
        Assert.Equal(new Color(1.2f, 0.2f, 0.2f), Get<SpriteRenderer>("Colorizor19").color);
        Assert.Equal(Color.grey, Get<ParticleSystem>("Clouds").startColor);
        Assert.True(Get<ParticleSystem>("Clouds").isPlaying);

        SpriteRenderer changing = Get<SpriteRenderer>("ColorChange");
        Frames(12);
        Assert.Equal(Color.red, changing.color);
        Frames(13);
        Assert.Equal(Color.green, changing.color);
    }

    [Fact]
    public void SpiderFallsToTheGroundWalksToThePlayerAndJumps()
    {
        StartGame();
        EnemyAnim spider = Get<EnemyAnim>("Enemy");
        Transform enemy = spider.transform;
        // Within 60 frames the spider falls to rest at y 0.5, walks to an x between 3 and 4.9 and
        // faces 180. Its legs move on the very next frame.
        Frames(60);
        Assert.Equal(0.5f, enemy.position.y, 3);
        Assert.InRange(enemy.position.x, 3, 4.9f);
        Assert.Equal(180, spider.limb.BodyDirection);
        Quaternion leg = spider.limb.RLegTop.transform.rotation;
        Engine.Frame();
        Assert.NotEqual(leg, spider.limb.RLegTop.transform.rotation);

        EnemySpawner.instance.SpawnEnemy(Get("Player").transform);
        Assert.Equal(new Vector3(0, 1, 0), enemy.position);
        float highest = 0;
        for (int i = 0; i < 200; i++)
        {
            Engine.Frame();
            // Heights from the first 31 frames are dropped, so neither the spawn height of 1 nor
            // the fall from it can count; only a later rise above 2, a jump, passes.
            highest = i > 30 ? Math.Max(highest, enemy.position.y) : 0;
        }
        Assert.True(highest > 2, "the spider jumps once it has stood by the player");
    }

    [Fact]
    public void EffectsRunOnTheirTimers()
    {
        StartGame();
        Get("Player").transform.position = new Vector3(50, 1, 0);
        MainNoteGiver.instance.ChangeText("Run");
        GameObject flash = Get("LightningSprite");
        // At frame 122 the lightning is on with a Light sprite, within -3 to 10 of its parent, and
        // HandWall stands at 30 while ArmWiggle is turned. Distort's y scale is 1.2 less half its
        // x, so an x of 0.9 gives 0.75.
        Frames(122);
        Assert.True(flash.activeSelf);
        Assert.StartsWith("Lightning/Light", flash.GetComponent<SpriteRenderer>().sprite.name);
        Assert.InRange(flash.transform.localPosition.x, -3, 10);
        Assert.Equal(30, Get("HandWall").transform.position.x);
        Assert.NotEqual(Quaternion.identity, Get("ArmWiggle").transform.rotation);
        Vector3 squash = Get("Distort").transform.localScale;
        Assert.NotEqual(1, squash.x);
        Assert.Equal(1.2f - squash.x / 2, squash.y, 4);
        // By frame 130 the flash is off, by 190 Deactivate has switched off while the note stays,
        // and by 310 Notes is empty.
        Frames(8);
        Assert.False(flash.activeSelf);
        Frames(60);
        Assert.False(Get("Deactivate").activeSelf);
        Assert.Equal("Run", Get<Text>("Notes").text);
        Frames(120);
        Assert.Equal("", Get<Text>("Notes").text);
    }
}
