/*
 * Plays the game's scenes one frame at a time and checks what a player would see. Each test opens
 * a scene, sets axes, buttons or the mouse position, steps frames, then finds objects by name or
 * tag and reads their text, position or animator values. Engine, input, PlayerPrefs and
 * PlayerScript's static values are shared by all tests, so the assembly attribute turns off
 * parallel runs. The constructor resets the engine and gives each test its own data folder, which
 * Dispose deletes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test plays the scenes as the example builds them: load, set input, run frames, read.</summary>
public class GameTests : IDisposable
{
    /// <summary>
    /// xUnit builds a new instance for every test, so each test gets a fresh temporary folder.
    /// </summary>
    private readonly string folder = Directory.CreateTempSubdirectory().FullName;

    public GameTests()
    {
        Engine.Reset();
        Scenes.Register();
        // Saved files from SaveHighscores and the final score scene go under this path, and
        // Dispose deletes the folder with everything in it.
        Application.persistentDataPath = folder;
    }

    public void Dispose() => Directory.Delete(folder, true);

    private static void Run(float seconds)
    {
        // The frame count is the time divided by the frame step, rounded to the nearest whole
        // number. With a step of 0.02, Run(1) steps 50 frames. A time under half a step steps
        // none.
        for (int frames = (int)Math.Round(seconds / Time.deltaTime); frames > 0; --frames) Engine.Frame();
    }

    /// <summary>
    /// GameObject.Find returns null for a missing or inactive object, so a wrong name fails here
    /// with a NullReferenceException.
    /// </summary>
    private static string Text(string name) => GameObject.Find(name).GetComponent<TextMeshProUGUI>().text;

    private static int Scene => SceneManager.GetActiveScene().buildIndex;

    private static void Click(string name)
    {
        // The handler is invoked directly instead of simulating a pointer. The frame that follows
        // lets scene loads and panel changes take effect before the next check.
        GameObject.Find(name).GetComponent<Button>().onClick.Invoke();
        Engine.Frame();
    }

    private static void Fire()
    {
        // The button is down for exactly one frame and then released, so each call is one press.
        // Held, rapid fire is set by hand in the grenade test.
        Input.SetButton("Fire1", true);
        Engine.Frame();
        Input.SetButton("Fire1", false);
    }

    /// <summary>
    /// Targets are given in world units and converted through the main camera. Because the camera
    /// follows the player, call this after the player has stopped moving.
    /// </summary>
    private static void Aim(float x, float y) => Input.mousePosition = Camera.main.WorldToScreenPoint(new Vector3(x, y, 0));

    /// <summary>
    /// The name must match exactly, including Unity's "(Clone)" suffix on instantiated objects.
    /// </summary>
    private static int Count(string name) => Engine.Live().Count(o => o.name == name);

    /// <summary>Opens a level and runs its first frame; without spawners no enemy comes unless a test puts one.</summary>
    private static void Level(int level, bool spawners = true)
    {
        Engine.Open(level);
        if (!spawners)
        {
            // The spawners are emptied before the first frame runs, so none of them releases an
            // enemy. The spawner objects stay in the scene, which Copy relies on.
            foreach (GameObject spawner in GameObject.FindGameObjectsWithTag("EnemySpawner")) spawner.GetComponent<EnemySpawnerScript>().numberOfSpawns = 0;
        }
        Engine.Frame();
    }

    /// <summary>Takes the walls away, so that every bullet fired stays to be counted.</summary>
    private static void NoWalls()
    {
        foreach (GameObject wall in GameObject.FindGameObjectsWithTag("Wall")) wall.SetActive(false);
    }

    /// <summary>A live copy of the level's enemy prefab: 0 eye, 1 tank, 2 spitter.</summary>
    private static GameObject Copy(int enemy, float x, float y) => UnityEngine.Object.Instantiate(
        GameObject.FindGameObjectWithTag("EnemySpawner").GetComponent<EnemySpawnerScript>().enemies[enemy], new Vector3(x, y, 0), Quaternion.identity);

    /// <summary>A copy of an enemy, started by one frame.</summary>
    private static GameObject Put(int enemy, float x, float y)
    {
        GameObject made = Copy(enemy, x, y);
        // One frame lets the new enemy run its start-up code before the test acts on it.
        Engine.Frame();
        return made;
    }

    private static bool Gone(GameObject o) => !Engine.Live().Contains(o);

    private static void AssertTurned(float degrees, Quaternion rotation)
    {
        Quaternion expected = Quaternion.Euler(new Vector3(0, 0, degrees));
        // q and -q describe the same rotation, so only absolute values are compared, to two
        // decimals. For a turn about z only z and w matter. For 135°, z ≈ 0.924 and w ≈ 0.383.
        Assert.Equal(Math.Abs(expected.w), Math.Abs(rotation.w), 2);
        Assert.Equal(Math.Abs(expected.z), Math.Abs(rotation.z), 2);
    }

    private void SaveHighscores(params int[] scores) =>
        FileHandler.SaveToJson(scores.Select(s => new HighscoreType("P" + s, s)).ToList(), "Highscores.json");

    [Fact]
    public void StartButtonOpensLevelOneWithScoreZeroAndFullHealth()
    {
        // A leftover score of 7 is stored first, to show that Start begins the run at 0.
        PlayerPrefs.SetInt("CurrentScore", 7);
        Engine.Open(0);
        Engine.Frame();
        Click("Start");
        Engine.Frame();
        Assert.Equal(1, Scene);
        Assert.Equal("0", Text("ScorePointsText"));
        Assert.Equal("100", Text("HealthCounterText"));
    }

    [Fact]
    public void QuitButtonEndsTheProgram()
    {
        Engine.Open(0);
        Click("Quit");
        Assert.True(Application.quitRequested);
    }

    [Fact]
    public void HighscoresPanelShowsUpToFiveSavedRowsAndCloseClearsThem()
    {
        Engine.Open(0);
        Click("Highscores");
        // Before anything is saved, the panel opens with no rows.
        Assert.Empty(GameObject.Find("Rows").transform.Cast<Transform>());
        Click("Close");
        // Six scores are saved, but only the top five are expected: 10 is left out.
        SaveHighscores(60, 50, 40, 30, 20, 10);
        Click("Highscores");
        List<Transform> rows = GameObject.Find("Rows").transform.Cast<Transform>().ToList();
        Assert.Equal(new[] { "60", "50", "40", "30", "20" }, rows.Select(r => r.GetChild(1).GetComponent<TextMeshProUGUI>().text));
        Assert.Equal("P60", rows[0].GetChild(0).GetComponent<TextMeshProUGUI>().text);
        Click("Close");
        // Close removes the panel entirely. Reopening it gives five rows, not ten, so rows don't
        // pile up from earlier openings.
        Assert.Null(GameObject.Find("HighscorePanel"));
        Click("Highscores");
        Assert.Equal(5, GameObject.Find("Rows").transform.childCount);
    }

    [Fact]
    public void MoveAxesMoveThePlayerAndTheCameraFollows()
    {
        Level(1, spawners: false);
        GameObject player = GameObject.FindGameObjectWithTag("Player");
        Input.SetAxis("Horizontal", 1);
        Input.SetAxis("Vertical", -0.5f);
        Run(1);
        // Holding the axes at (1, -0.5) for a second should end near (10, -5), which implies about
        // ten units per second per unit of axis.
        Assert.InRange(player.transform.position.x, 9.5f, 10.1f);
        Assert.InRange(player.transform.position.y, -5.1f, -4.7f);
        // Speed is the length of the input vector: √1.25 ≈ 1.118.
        Assert.Equal(new Vector2(1, -0.5f).magnitude, player.GetComponent<Animator>().GetFloat("Speed"), 3);
        Vector3 camera = Camera.main.transform.position;
        Assert.Equal((player.transform.position.x, player.transform.position.y, -10f), (camera.x, camera.y, camera.z));
        Input.SetAxis("Horizontal", 0);
        Input.SetAxis("Vertical", 0);
        Run(0.1f);
        Assert.Equal(0, player.GetComponent<Animator>().GetFloat("Speed"));
    }

    [Fact]
    public void StartingWeaponStaysOnThePlayerAndTurnsToTheMouse()
    {
        Level(2, spawners: false);
        GameObject sniper = GameObject.Find("Sniper(Clone)");
        Input.SetAxis("Vertical", 1);
        // The player moves first, so the check shows that the weapon follows the player rather
        // than staying at the spawn point.
        Run(0.5f);
        Input.SetAxis("Vertical", 0);
        Run(0.1f);
        Vector3 player = GameObject.FindGameObjectWithTag("Player").transform.position;
        // Aiming at (-3, +3) from the player is up and to the left, which is 135°.
        Aim(player.x - 3, player.y + 3);
        Run(0.1f);
        Assert.Equal((player.x, player.y), (sniper.transform.position.x, sniper.transform.position.y));
        AssertTurned(135, GameObject.Find("SniperAim").transform.rotation);
    }

    [Fact]
    public void PistolBulletHitsOneEnemyAndTheMuzzleFlashShowsBriefly()
    {
        Level(1, spawners: false);
        // Both eyes sit on the line of fire at x = 4 and x = 5. A pistol bullet should stop at the
        // nearer one.
        GameObject near = Put(0, 4, 0), far = Put(0, 5, 0);
        Aim(10, 0);
        Fire();
        Assert.Equal(1, Count("PistolBullet(Clone)"));
        // The flash exists right after the shot and is gone within 0.1 s.
        Assert.NotNull(GameObject.Find("MuzzleFlash"));
        Run(0.1f);
        Assert.Null(GameObject.Find("MuzzleFlash"));
        Run(0.3f);
        Assert.True(Gone(near));
        Assert.False(Gone(far));
        Assert.Equal(0, Count("PistolBullet(Clone)"));
        Assert.Equal("1", Text("ScorePointsText"));
    }

    [Fact]
    public void ShootScriptKeepsCooldownClipAndReload()
    {
        Level(1, spawners: false);
        NoWalls();
        Aim(0, 5);
        Fire();
        Fire();
        Assert.Equal(1, Count("PistolBullet(Clone)"));  // the second click came within the cooldown
        // Waiting 0.25 s between presses gets past the cooldown, so six shots empty the clip.
        for (int shot = 2; shot <= 6; ++shot)
        {
            Run(0.25f);
            Fire();
        }
        Assert.Equal(6, Count("PistolBullet(Clone)"));
        Run(0.25f);
        Fire();
        Assert.Equal(6, Count("PistolBullet(Clone)"));  // the clip is empty while reloading
        // By one second later the reload has finished and firing works again.
        Run(1);
        Fire();
        Assert.Equal(7, Count("PistolBullet(Clone)"));
    }

    [Fact]
    public void SniperBulletPiercesThreeEnemiesAndAWallStopsIt()
    {
        Level(2, spawners: false);
        // Eyes at x = 3, 5, 7 and 9: the sniper bullet passes through three of them, the fourth
        // survives, and the bullet is then removed.
        GameObject[] eyes = { Put(0, 3, 0), Put(0, 5, 0), Put(0, 7, 0), Put(0, 9, 0) };
        Aim(12, 0);
        Fire();
        Run(0.6f);
        Assert.Equal(new[] { true, true, true, false }, eyes.Select(Gone));
        Assert.Equal(0, Count("SniperBullet(Clone)"));
        // Fired downward at a wall, the bullet still exists after 0.3 s and is gone by 0.7 s.
        Aim(0, -5);
        Fire();
        Run(0.3f);
        Assert.Equal(1, Count("SniperBullet(Clone)"));
        Run(0.4f);
        Assert.Equal(0, Count("SniperBullet(Clone)"));
    }

    [Fact]
    public void GrenadeStopsAtFirstContactAndItsBlastHitsEveryEnemyInside()
    {
        Level(3, spawners: false);
        // The blast should reach (5, 1.5), near the grenade's stop at the first eye, but not (4,
        // -6).
        GameObject[] eyes = { Put(0, 4, 0), Put(0, 5, 1.5f), Put(0, 4, -6) };
        Aim(4, 0);
        Input.SetButton("Fire1", true);  // rapid fire: a grenade every frame until the clip of three is empty
        Run(0.2f);
        Input.SetButton("Fire1", false);
        Assert.Equal(3, Count("GrenadeLauncherBullet(Clone)"));
        Run(0.2f);
        GameObject grenade = GameObject.Find("GrenadeLauncherBullet(Clone)");
        Vector3 stopped = grenade.transform.position;
        Run(0.2f);
        // Once it has hit something, the grenade no longer moves along x.
        Assert.Equal(stopped.x, grenade.transform.position.x);
        Assert.Equal(new[] { true, true, false }, eyes.Select(Gone));
        Run(1.5f);
        Assert.Equal(0, Count("GrenadeLauncherBullet(Clone)"));
    }

    [Fact]
    public void SpawnersReleaseTheirEnemiesNearThemOnTimeThenStop()
    {
        Level(1);
        // Health is raised so that contact with the spawned enemies can't end the level during the
        // seven seconds.
        PlayerScript.health = 100000;
        GameObject[] spawners = GameObject.FindGameObjectsWithTag("EnemySpawner");
        // No enemy exists at 0.9 s; one per spawner appears by 1 s, within 2.1 units of its
        // spawner on each axis.
        Run(0.9f);
        Assert.Empty(GameObject.FindGameObjectsWithTag("Enemy"));
        Run(0.1f);
        GameObject[] first = GameObject.FindGameObjectsWithTag("Enemy");
        Assert.Equal(2, first.Length);
        for (int i = 0; i < 2; ++i)
        {
            Vector3 offset = first[i].transform.position - spawners[i].transform.position;
            Assert.True(Math.Abs(offset.x) <= 2.1f && Math.Abs(offset.y) <= 2.1f);
        }
        // Four enemies exist after two more seconds, and there are still four later, so each
        // spawner stops after two.
        Run(2);
        Assert.Equal(4, GameObject.FindGameObjectsWithTag("Enemy").Length);
        Run(4);
        Assert.Equal(4, GameObject.FindGameObjectsWithTag("Enemy").Length);
    }

    /// <summary>Runs until the enemy's first hit, then holds it on the player: no second hit comes within a second, one comes after.</summary>
    private static void AssertHurtsAtMostOncePerSecond(GameObject enemy, int damage)
    {
        // Waits up to 300 frames for the first hit and expects exactly one hit's damage.
        for (int frame = 0; frame < 300 && Text("HealthCounterText") == "100"; ++frame) Engine.Frame();
        Assert.Equal((100 - damage).ToString(), Text("HealthCounterText"));
        Transform player = GameObject.FindGameObjectWithTag("Player").transform;
        // The enemy is pinned onto the player every frame. By frame 48 there is still no second
        // hit; by frame 100 exactly one more has landed.
        for (int frame = 1; frame <= 100; ++frame)
        {
            enemy.transform.position = player.position;
            Engine.Frame();
            if (frame == 48) Assert.Equal((100 - damage).ToString(), Text("HealthCounterText"));
        }
        Assert.Equal((100 - 2 * damage).ToString(), Text("HealthCounterText"));
    }

    [Fact]
    public void EyeChasesThePlayerHurtsTenAtMostOncePerSecondAndDiesAtOneHit()
    {
        Level(1, spawners: false);
        GameObject eye = Put(0, 4, 0);
        // The extra frame lets the eye turn. It sits at +x, so its first child should face 180°,
        // toward the player.
        Engine.Frame();
        AssertTurned(180, eye.transform.GetChild(0).rotation);
        AssertHurtsAtMostOncePerSecond(eye, 10);
        eye.GetComponent<EnemyManager>().Hit();
        Assert.Equal("1", Text("ScorePointsText"));
    }

    [Fact]
    public void TankMovesAtItsSpeedHurtsFifteenAndDiesAtTheThirdHit()
    {
        Level(1, spawners: false);
        GameObject tank = Put(1, 4, 0);
        Run(0.5f);
        // From x = 4 to about 2.5 in 0.5 s implies a speed near 3 units per second.
        Assert.InRange(tank.transform.position.x, 2.4f, 2.6f);
        AssertHurtsAtMostOncePerSecond(tank, 15);
        EnemyManager manager = tank.GetComponent<EnemyManager>();
        // Two hits score nothing; the third kills the tank and adds 8.
        manager.Hit();
        manager.Hit();
        Assert.Equal("0", Text("ScorePointsText"));
        manager.Hit();
        Assert.Equal("8", Text("ScorePointsText"));
    }

    [Fact]
    public void SpitterClosesInThenStandsAndSpitsForEightDamage()
    {
        Level(1, spawners: false);
        GameObject spitter = Put(2, 6, 0);
        Run(0.3f);
        // The spitter first walks, with isMoving set, then halts about two units from the player.
        Assert.True(spitter.GetComponent<Animator>().GetBool("isMoving"));
        Run(2);
        Assert.InRange(spitter.transform.position.x, 1.8f, 2.2f);
        Assert.False(spitter.GetComponent<Animator>().GetBool("isMoving"));
        // After 3.75 s of standing, exactly one spit exists; half a second later the player's
        // health is 92.
        Run(3.75f);
        Assert.Equal(1, Count("SpitterBullet(Clone)"));
        Run(0.5f);
        Assert.Equal("92", Text("HealthCounterText"));
        spitter.GetComponent<EnemyManager>().Hit();
        Assert.Equal("4", Text("ScorePointsText"));
    }

    [Fact]
    public void EnemyDeathScoresCountsDownMayDropAPickupAndRemovesTheEnemy()
    {
        Level(1, spawners: false);
        // All three hundred eyes stand at (3, 3). At least one pickup is required, and every
        // pickup must appear where the eyes died.
        GameObject[] eyes = Enumerable.Range(0, 300).Select(i => Copy(0, 3, 3)).ToArray();
        Engine.Frame();
        foreach (GameObject eye in eyes) eye.GetComponent<EnemyManager>().Hit();
        Assert.Equal("300", Text("ScorePointsText"));
        // With no spawns planned the count starts at zero, and each death lowers it by one: 300
        // deaths give -300.
        Assert.Equal(-300, LevelManagerScript.enemiesLeft);
        // The dead eyes are removed only after the next frame.
        Engine.Frame();
        Assert.All(eyes, eye => Assert.True(Gone(eye)));
        GameObject[] pickups = Engine.Live().Where(o => o.name.EndsWith("Pickup(Clone)")).ToArray();
        Assert.NotEmpty(pickups);
        Assert.All(pickups, pickup => Assert.Equal((3f, 3f), (pickup.transform.position.x, pickup.transform.position.y)));
    }

    [Fact]
    public void LevelEndsOnlyWhenAllPlannedSpawnsAreDeadAndCarriesTheScore()
    {
        Level(1);
        string shown = "";
        for (int frame = 0; frame < 400 && Scene == 1; ++frame)
        {
            // Enemies are collected before the frame and then given three hits each, which is
            // enough for any type. An enemy that appears during that frame is handled on the next
            // pass.
            GameObject[] seen = GameObject.FindGameObjectsWithTag("Enemy");
            Engine.Frame();
            if (Scene != 1) break;
            foreach (GameObject enemy in seen) for (int hit = 0; hit < 3; ++hit) enemy.GetComponent<EnemyManager>().Hit();
            shown = Text("ScorePointsText");
            // Between 1.5 s and 2.5 s the first two enemies are dead and two planned spawns are
            // left.
            if (Time.time > 1.5f && Time.time < 2.5f) Assert.Equal(2, LevelManagerScript.enemiesLeft);
        }
        Engine.Frame();
        Assert.Equal(2, Scene);
        // The score shown on the last frame of level 1 must be carried into level 2.
        Assert.NotEqual("0", shown);
        Assert.Equal(shown, Text("ScorePointsText"));
    }

    [Fact]
    public void DamageLowersTheHealthTextAndDeathOpensTheFinalScore()
    {
        Level(1, spawners: false);
        // One eye kill sets the score to 1. 30 damage shows 70; another 75 takes health below
        // zero.
        Put(0, 8, 8).GetComponent<EnemyManager>().Hit();
        PlayerScript.TakeDamage(30);
        Assert.Equal("70", Text("HealthCounterText"));
        PlayerScript.TakeDamage(75);
        // Two frames give the death time to switch to the final score scene, which is index 5.
        Engine.Frame();
        Engine.Frame();
        Assert.Equal(5, Scene);
        Assert.Equal("1", Text("FinalScoreText"));
    }

    [Fact]
    public void DyingOnALaterLevelSavesTheScoreShownOnce()
    {
        // A carried score of 10 plus two eye kills shows 12. The final screen must also show 12,
        // not the carried score added a second time.
        PlayerPrefs.SetInt("CurrentScore", 10);
        Level(2, spawners: false);
        Put(0, 8, 8).GetComponent<EnemyManager>().Hit();
        Put(0, 8, 8).GetComponent<EnemyManager>().Hit();
        Assert.Equal("12", Text("ScorePointsText"));
        PlayerScript.TakeDamage(100);
        Engine.Frame();
        Engine.Frame();
        Assert.Equal("12", Text("FinalScoreText"));
    }

    [Fact]
    public void FinalScoreIsAddedToHighscoresHighestFirstCutToFiveAndMenuButtonReturns()
    {
        SaveHighscores(50, 40, 30, 20, 10);
        PlayerPrefs.SetInt("CurrentScore", 35);
        Engine.Open(5);
        Engine.Frame();
        Assert.Equal("35", Text("FinalScoreText"));
        List<HighscoreType> saved = FileHandler.ReadFromJson<HighscoreType>("Highscores.json");
        // 35 goes in third, under the name "Player", and the list is cut to five, so 10 drops out.
        Assert.Equal(new[] { 50, 40, 35, 30, 20 }, saved.Select(h => h.score));
        Assert.Equal("Player", saved[2].name);
        Click("MainMenu");
        Assert.Equal(0, Scene);
    }
}
