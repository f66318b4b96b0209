/*
 * Checks the Game scene's runner, score, pause, ground, dino, meteors, clouds, camera shake and
 * audio by loading the scene and stepping frames with Engine.Frame. Collisions and animation
 * events are triggered directly with SendMessage rather than through physics or animation. Small
 * helpers read spawned clones, the clips a source has played and the ground tiles' z positions.
 * AssertGameOver gathers the checks shared by every way a run can end. The score tests imply 50
 * frames to a second, and the frame counts below follow from that.
 */
using System.Linq;
using EZCameraShake;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class GameTests : SceneTest
{
    static CharacterController Runner => Tagged("Player").GetComponent<CharacterController>();

    /// <summary>
    /// Instantiated copies carry Unity's "(Clone)" suffix, so a spawned prefab is found by that
    /// name.
    /// </summary>
    static bool Spawned(string name) => Object.FindObjectsOfType<GameObject>().Any(go => go.name == name + "(Clone)");

    /// <summary>
    /// Uses the played record on the source, which lists clip names in play order.
    /// </summary>
    static string[] Played(AudioSource source) => source.played.Select(clip => clip.name).ToArray();

    static float[] TileZs() => GameObject.FindGameObjectsWithTag("Ground").Select(t => t.transform.position.z).ToArray();

    /// <summary>The game-over chain: end screen, fall, dino catching, ground, trees and background stopped.</summary>
    static void AssertGameOver()
    {
        // Snapshots the tiles, steps one frame and compares the two lists, so the check proves the
        // ground has stopped moving and not just that it stood still at one moment.
        float[] tiles = TileZs();
        Engine.Frame();
        Assert.Equal(tiles, TileZs());
        Assert.True(Find<Score>().menu.activeSelf);
        Assert.Contains("fall", Tagged("PlayerGFX").GetComponent<Animator>().triggers);
        Assert.True(Tagged("Dino").GetComponent<DinoMotor>().catching);
        Assert.False(Tagged("Trees").GetComponent<Animator>().enabled);
        Assert.False(Tagged("Background").GetComponent<Animator>().enabled);
    }

    [Fact]
    public void TheRunnerRunsJumpsOnALowerHalfTapFromTheGroundOnlyDiesAndIsEaten()
    {
        Scenes.Load("Game");
        GameObject player = Tagged("Player");
        var triggers = Tagged("PlayerGFX").GetComponent<Animator>().triggers;
        Assert.Contains("run", triggers);

        // A press at y 1500 leaves the runner at height 0, while a press at y 400 makes it jump.
        // Only taps low on the screen count.
        Engine.Press(540, 1500);
        Engine.Frame();
        Assert.Equal(0f, player.transform.position.y);

        Engine.Press(540, 400);
        Engine.Frame();
        Assert.True(player.transform.position.y > 0f);
        Assert.Contains("jump", triggers);

        // Clearing the triggers makes the next assertion see only what this later press caused.
        // Five frames in, the runner is still airborne, so a second press must not jump again.
        triggers.Clear();
        Engine.Frame(5);
        Engine.Press(540, 400);
        Engine.Frame();
        Assert.DoesNotContain("jump", triggers);

        // After about 57 frames the score is past 1, and death stores it as the highscore.
        Engine.Frame(50);
        player.GetComponent<Player>().Death();
        Assert.True(PlayerPrefs.GetFloat("Highscore") > 1f);
        Assert.True(Tagged("Dino").GetComponent<DinoMotor>().catching);

        // Eated is a separate step after Death: it hides the runner and spawns the death effect.
        player.GetComponent<Player>().Eated();
        Assert.False(player.activeSelf);
        Assert.True(Spawned("DeathEffect"));
    }

    [Fact]
    public void ScoreCountsAPointAndACoinASecondAndOnDeathSavesThemRaisingOnlyABeatenHighscore()
    {
        PlayerPrefs.SetFloat("Coins", 10);
        PlayerPrefs.SetFloat("Highscore", 100);
        Scenes.Load("Game");
        var score = Find<Score>();
        // 100 frames equal two seconds, which gives a score of "2".
        Engine.Frame(100);
        Assert.Equal("2", score.scoreText.text);
        score.OnDeath();
        // Coins grow by the score, about 2.02 here, so 10 becomes 12.02. The saved highscore of
        // 100 is not beaten and stays as it is.
        Assert.Equal(12.02f, PlayerPrefs.GetFloat("Coins"), 0.01f);
        Assert.Equal(100f, PlayerPrefs.GetFloat("Highscore"));
        Assert.Equal((true, false, false, true), (score.menu.activeSelf, score.scoreText.gameObject.activeSelf, score.pause.activeSelf, score.deathMenu.gameObject.activeSelf));
        Assert.Equal("2", score.deathMenu.scoreText.text);

        // With a saved highscore of 1, the same run beats it, and the highscore becomes about
        // 2.02.
        PlayerPrefs.SetFloat("Highscore", 1);
        Scenes.Load("Game");
        Engine.Frame(100);
        Find<Score>().OnDeath();
        Assert.Equal(2.02f, PlayerPrefs.GetFloat("Highscore"), 0.01f);
    }

    [Fact]
    public void PauseFreezesTimeAndTheScoreResumeUndoesItLoadMenuUnfreezes()
    {
        Scenes.Load("Game");
        var pause = Find<PauseMenu>();
        var score = Find<Score>();
        Engine.Frame(50);
        pause.Pause();
        // While paused, the time scale is 0, so 100 more frames leave the score at the "1" earned
        // in the first 50.
        Engine.Frame(100);
        Assert.Equal((true, 0f, "1"), (pause.pauseMenuUI.activeSelf, Time.timeScale, score.scoreText.text));

        pause.Resume();
        Engine.Frame(100);
        // After resuming, 100 frames add two points, so the score goes from 1 to "3".
        Assert.Equal((false, 1f, "3"), (pause.pauseMenuUI.activeSelf, Time.timeScale, score.scoreText.text));

        pause.ClickSound();
        Assert.Equal(new[] { "Click" }, Played(AudioManager.instance.sounds[0].source));

        pause.Pause();
        // LoadMenu is called while paused, and the menu scene must open with the time scale back
        // at 1.
        pause.LoadMenu();
        Engine.Frame();
        Assert.Equal(("Menu", 1f), (SceneManager.GetActiveScene().name, Time.timeScale));
    }

    [Fact]
    public void GroundKeepsThreeTilesMovingAtTwiceTheirSpeedRecyclesThePastOneAt15AndStopsOnDeath()
    {
        Scenes.Load("Game");
        // Three tiles start 10 apart and each frame moves every tile 0.2 toward negative z.
        Assert.Equal(new[] { 0f, 10f, 20f }, TileZs());
        Engine.Frame();
        Assert.Equal(new[] { -0.2f, 9.8f, 19.8f }, TileZs(), (a, b) => System.Math.Abs(a - b) < 0.001f);

        Engine.Frame(76);
        // After 77 frames in all, each tile has moved 15.4: the tiles from 10 and 20 are at -5.4
        // and 4.6, and a Tile1 clone sits at 15 in place of the tile that started at 0.
        Assert.Equal(new[] { -5.4f, 4.6f, 15f }, TileZs(), (a, b) => System.Math.Abs(a - b) < 0.01f);
        Assert.True(Spawned("Tile1"));

        foreach (GameObject tile in GameObject.FindGameObjectsWithTag("Ground"))
        {
            // OnDeath is called on every tile, after which five more frames must not move any of
            // them.
            tile.GetComponent<TileMotor>().OnDeath();
        }
        float[] stopped = TileZs();
        Engine.Frame(5);
        Assert.Equal(stopped, TileZs());
    }

    [Fact]
    public void TheDinoCreepsCatchesFastIsPushedBackByABoxAndStopsToKeepEating()
    {
        Scenes.Load("Game");
        GameObject dino = Tagged("Dino");
        var motor = dino.GetComponent<DinoMotor>();
        float z = dino.transform.position.z;
        // At first the dino creeps 0.004 per frame.
        Engine.Frame();
        Assert.Equal(z + 0.004f, dino.transform.position.z, 0.0001f);

        motor.Catching();
        Engine.Frame();
        // Catching raises that to 0.1 per frame: 0.004 + 0.1 = 0.104 from the start.
        Assert.Equal(z + 0.104f, dino.transform.position.z, 0.0001f);

        GameObject box = Object.Instantiate(dino.GetComponent<DropBox>().box);
        dino.SendMessage("OnTriggerEnter", box.GetComponent<Collider>());
        // A box hitting the dino pushes it back by 1: 0.104 - 1 = -0.896.
        Assert.Equal(z - 0.896f, dino.transform.position.z, 0.0001f);

        motor.Eating();
        var triggers = Tagged("DinoGFX").GetComponent<Animator>().triggers;
        // The first frame after Eating may set triggers as the state changes. Clearing the
        // triggers then shows that "eating" is set again on a later frame while the position stays
        // at -0.896.
        Engine.Frame();
        triggers.Clear();
        Engine.Frame();
        Assert.Equal(z - 0.896f, dino.transform.position.z, 0.0001f);
        Assert.Contains("eating", triggers);
    }

    [Fact]
    public void TheDinoTouchingTheRunnerEndsTheGameAndItsBiteHidesTheRunner()
    {
        Scenes.Load("Game");
        Engine.Frame(10);
        // The runner's CharacterController is passed as the collider that enters the dino's
        // trigger.
        Tagged("Dino").SendMessage("OnTriggerEnter", Runner);
        Assert.True(Tagged("Dino").GetComponent<DinoMotor>().eating);
        Assert.False(Find<MeteorSpawnerOff>().spawner.activeSelf);
        AssertGameOver();

        GameObject player = Tagged("Player");
        // The bite animation event, not the touch itself, hides the runner.
        Tagged("DinoGFX").SendMessage("BiteEvent");
        Assert.False(player.activeSelf);
    }

    [Fact]
    public void TheDinoBurstsTheObstacle()
    {
        Scenes.Load("Game");
        GameObject obstacle = Find<ObstacleDestroy>().gameObject;
        // When the dino hits the obstacle, it is destroyed with an effect and sound 2, but the
        // score menu stays hidden, so the run goes on.
        obstacle.SendMessage("OnTriggerEnter", Tagged("Dino").GetComponent<Collider>());
        Engine.Frame();
        // Unity destroys objects at the end of a frame, and a destroyed object compares equal to
        // null, so the frame above is needed for this check.
        Assert.True(obstacle == null);
        Assert.True(Spawned("ObstacleEffect"));
        Assert.Equal(new[] { "ObstacleDestroy" }, Played(AudioManager.instance.sounds[2].source));
        Assert.False(Find<Score>().menu.activeSelf);
    }

    [Fact]
    public void TheRunnerBurstsTheObstacleShakesTheCameraFallsDiesAndEverythingStops()
    {
        Scenes.Load("Game");
        Engine.Frame(10);
        Vector3 rest = CameraShaker.Instance.transform.position;
        GameObject obstacle = Find<ObstacleDestroy>().gameObject;
        // When the runner hits the obstacle, the run ends and the camera is shaken away from its
        // resting position.
        obstacle.SendMessage("OnTriggerEnter", Runner);
        AssertGameOver();
        Assert.True(obstacle == null);
        Assert.NotEqual(rest, CameraShaker.Instance.transform.position);
    }

    [Fact]
    public void TheShakeMovesTheCameraAndLeavesItAtRest()
    {
        Scenes.Load("Game");
        Transform camera = CameraShaker.Instance.transform;
        Vector3 rest = camera.position;
        // Magnitude 4, roughness 4, a 0.1 s fade-in and a 1 s fade-out.
        CameraShaker.Instance.ShakeOnce(4f, 4f, .1f, 1f);
        Engine.Frame(5);
        Assert.True(Vector3.Distance(rest, camera.position) > 0.05f);
        // 60 frames, or 1.2 s, cover the fade-in and fade-out, after which the camera must be back
        // exactly where it started.
        Engine.Frame(55);
        Assert.Equal(rest, camera.position);
    }

    [Fact]
    public void AMeteorSteersToTheDinoAndBurstsOnIt()
    {
        Scenes.Load("Game");
        Transform dino = Tagged("Dino").transform;
        GameObject meteor = Object.Instantiate(Find<BTSspawner>().boxPrefab, new Vector3(0, 6, 8), Quaternion.identity);
        float distance = Vector3.Distance(meteor.transform.position, dino.position);
        // In two frames the meteor closes about 0.33 on the dino, about 0.165 per frame.
        Engine.Frame(2);
        Assert.Equal(distance - 0.33f, Vector3.Distance(meteor.transform.position, dino.position), 0.01f);

        meteor.SendMessage("OnTriggerEnter", dino.GetComponent<Collider>());
        Engine.Frame();
        Assert.True(meteor == null);
        Assert.Equal(new[] { "MeteorHit" }, Played(AudioManager.instance.sounds[1].source));
    }

    [Fact]
    public void AMeteorInTheTriggerDropsABoxAtTheDinoThatTheDinoRemoves()
    {
        Scenes.Load("Game");
        GameObject dino = Tagged("Dino");
        GameObject meteor = Object.Instantiate(Find<BTSspawner>().boxPrefab);
        Find<MeteorTrigger>().gameObject.SendMessage("OnTriggerEnter", meteor.GetComponent<Collider>());
        GameObject box = Tagged("Box");
        // The box appears at height 9 directly above the dino's z, with x set to 0.
        Assert.Equal(new Vector3(0, 9, dino.transform.position.z), box.transform.position);

        // The collision is built by hand with only gameObject set, which is all this handler
        // needs.
        box.SendMessage("OnCollisionEnter", new Collision { gameObject = dino });
        Engine.Frame();
        Assert.True(box == null);
    }

    [Fact]
    public void TheMeteorSpawnerIsOnAtStartAndOffOnDead()
    {
        Scenes.Load("Game");
        var spawnerOff = Find<MeteorSpawnerOff>();
        Assert.True(spawnerOff.spawner.activeSelf);
        Engine.Frame(10);
        spawnerOff.Dead();
        // Meteors already in flight are counted right after Dead. 50 frames later, no new ones may
        // have raised that count.
        int meteors = GameObject.FindGameObjectsWithTag("Meteor").Length;
        Engine.Frame(50);
        Assert.False(spawnerOff.spawner.activeSelf);
        Assert.True(GameObject.FindGameObjectsWithTag("Meteor").Length <= meteors);
    }

    [Fact]
    public void MeteorsSpawnEvery01To07SecondsAtASpawnPointLaunchedAlongItsUpAndLastThreeSeconds()
    {
        Scenes.Load("Game");
        var spawner = Find<BTSspawner>();
        int frames = 0;
        GameObject meteor = null;
        // Frames are stepped until the first meteor exists, up to 40 frames at most, so the loop
        // cannot run forever.
        while (meteor == null && frames < 40)
        {
            Engine.Frame();
            frames++;
            meteor = Tagged("Meteor");
        }
        // 0.1 s to 0.7 s is 5 to 35 frames. The upper bound of 37 leaves two frames of slack.
        Assert.InRange(frames, 5, 37);
        // Single also proves the meteor sits exactly on one spawn point and not on two.
        Transform point = spawner.spawnPoints.Single(p => p.position.Equals(meteor.transform.position));
        Engine.Frame();
        Vector3 velocity = meteor.GetComponent<Rigidbody2D>().velocity;
        // The velocity must equal the spawn point's up vector times 15.
        Assert.Equal(0f, Vector3.Distance(point.up * 15f, velocity), 0.001f);

        // 146 frames after spawning, at 2.92 s, the meteor still exists. Ten more frames, to 3.12
        // s, remove it.
        Engine.Frame(145);
        Assert.False(meteor == null);
        Engine.Frame(10);
        Assert.True(meteor == null);
    }

    [Fact]
    public void AFingerSwipeReplacesAMeteorWithTheGlow()
    {
        Scenes.Load("Game");
        GameObject meteor = Object.Instantiate(Find<BTSspawner>().boxPrefab);
        // Any 2D collider tagged Finger counts as a swipe.
        var finger = new GameObject("Finger") { tag = "Finger" }.AddComponent<Collider2D>();
        meteor.SendMessage("OnTriggerEnter2D", finger);
        Engine.Frame();
        Assert.True(meteor == null);
        Assert.True(Spawned("BoxGlowing"));
    }

    [Fact]
    public void CloudsWrapPastTheLeftBoundAndTheAnimatorsStopAfterTheHit()
    {
        Scenes.Load("Game");
        Transform cloud = Find<MoveLeftCycle>().transform;
        // Placed at z -7.95, just inside the left bound, so one frame carries it past.
        cloud.position = new Vector3(-13, 15, -7.95f);
        Engine.Frame();
        // Once past the bound, the cloud wraps to z 8, keeps its x, and takes a height of 15 or
        // 16.
        Assert.Equal((-13f, 8f), (cloud.position.x, cloud.position.z));
        Assert.Contains(cloud.position.y, new[] { 15f, 16f });
        Engine.Frame();
        // The next frame moves the cloud 0.1, from 8 to 7.9.
        Assert.Equal(7.9f, cloud.position.z, 0.001f);

        Find<GameOverAnim>().ObstacleHit();
        Find<BackgroundGameOverAnim>().ObstacleHit();
        Engine.Frame();
        Assert.False(Find<GameOverAnim>().GetComponent<Animator>().enabled);
        Assert.False(Find<BackgroundGameOverAnim>().GetComponent<Animator>().enabled);
    }

    [Fact]
    public void TheAudioManagerKeepsOneInstanceGivesEachSoundASourceAndPlaysByName()
    {
        Scenes.Load("Game");
        AudioManager manager = AudioManager.instance;
        Sound hit = manager.sounds[1];
        // Sound 1 must have its own source set up from its settings: volume 0.7, pitch 1.2, no
        // looping, routed to the manager's mixer group.
        Assert.Equal((hit.clip, 0.7f, 1.2f, false, manager.mixerGroup), (hit.source.clip, hit.source.volume, hit.source.pitch, hit.source.loop, hit.source.outputAudioMixerGroup));

        GameObject second = new GameObject("AudioManager");
        second.AddComponent<AudioManager>();
        // A second AudioManager is destroyed by the next frame, and the first stays as the
        // instance.
        Engine.Frame();
        Assert.True(second == null);
        Assert.Same(manager, AudioManager.instance);

        manager.Play("MeteorHit");
        Assert.Equal(new[] { "MeteorHit" }, Played(hit.source));
        // Asking for an unknown name only logs a "not found" message.
        Assert.Contains("not found", Output(() => manager.Play("None")));
    }

    [Fact]
    public void AnimationEventsAndClicksPlayTheirClips()
    {
        Scenes.Load("Game");
        GameObject playerGFX = Tagged("PlayerGFX"), dinoGFX = Tagged("DinoGFX");
        foreach (string step in new[] { "Footstep1", "Footstep2" })
        {
            playerGFX.SendMessage(step);
        }
        foreach (string step in new[] { "DinoStep1", "DinoStep2", "Bite" })
        {
            dinoGFX.SendMessage(step);
        }
        Assert.Equal(new[] { "Footstep1", "Footstep2" }, Played(playerGFX.GetComponent<AudioSource>()));
        Assert.Equal(new[] { "DinoStep1", "DinoStep2", "Bite" }, Played(dinoGFX.GetComponent<AudioSource>()));

        // The Click component in the Menu scene plays sound 0 through the audio manager.
        Scenes.Load("Menu");
        Find<Click>().ClickSound();
        Assert.Equal(new[] { "Click" }, Played(AudioManager.instance.sounds[0].source));
    }
}
