// The host's part in place of the engine's scene files: builds each scene (0 main menu, 1 to 4
// levels, 5 final score) and its prefabs in code from the game's scripts. Pickups and art are blank.
using System;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public static class Scenes
{
    public const int PlayerLayer = 8, PlayerBulletLayer = 9, EnemyLayer = 10, EnemyBulletLayer = 11;

    public static void Register()
    {
        Physics2D.IgnoreLayerCollision(PlayerLayer, PlayerBulletLayer);
        Physics2D.IgnoreLayerCollision(PlayerBulletLayer, PlayerBulletLayer);
        Physics2D.IgnoreLayerCollision(EnemyLayer, EnemyBulletLayer);
        Physics2D.IgnoreLayerCollision(EnemyBulletLayer, EnemyBulletLayer);
        Engine.Register(0, MainMenu);
        for (int level = 1; level <= 4; ++level)
        {
            int number = level;
            Engine.Register(level, () => Level(number));
        }
        Engine.Register(5, FinalScore);
    }

    static GameObject Make(string name, Transform parent = null, string tag = "Untagged")
    {
        GameObject made = new GameObject(name) { tag = tag };
        made.transform.parent = parent;
        return made;
    }

    static TextMeshProUGUI Text(string name, string text, Transform parent = null)
    {
        TextMeshProUGUI shown = Make(name, parent).AddComponent<TextMeshProUGUI>();
        shown.text = text;
        return shown;
    }

    static void Press(GameObject button, Action onClick) => button.AddComponent<Button>().onClick.AddListener(onClick);

    static void MainMenu()
    {
        Make("MainMenuConfig").AddComponent<MainMenuConfigScript>();
        GameObject start = Make("Start");
        Press(start, start.AddComponent<StartButtonScript>().StartGame);

        GameObject row = Make("HighscoreRow");
        Text("Name", "", row.transform);
        Text("Score", "", row.transform);
        Engine.Prefab(row);
        GameObject panel = Make("HighscorePanel");
        Text("Title", "Highscores", panel.transform);
        Make("Rows", panel.transform);
        GameObject highscores = Make("Highscores");
        HighscorePanelScript panelScript = highscores.AddComponent<HighscorePanelScript>();
        Engine.Set(panelScript, "highscorePanel", panel);
        Engine.Set(panelScript, "highscoreElement", row);
        Press(highscores, panelScript.OpenHighscorePanel);
        Press(Make("Close", panel.transform), panelScript.CloseHighscorePanel);
        panel.SetActive(false);

        GameObject quit = Make("Quit");
        Press(quit, quit.AddComponent<QuitButtonScript>().Quit);
    }

    static void FinalScore()
    {
        TextMeshProUGUI score = Text("FinalScoreText", "");
        score.gameObject.AddComponent<LoadFinalScoreScript>().scorePoints = score;
        GameObject mainMenu = Make("MainMenu");
        Press(mainMenu, mainMenu.AddComponent<MainMenuButtonScript>().LoadMainMenu);
    }

    static void Level(int level)
    {
        GameObject player = Body(Make("Player", tag: "Player"), PlayerLayer, 0.5f, false);
        player.AddComponent<Animator>();
        player.AddComponent<PlayerScript>();
        GameObject camera = Make("Main Camera", tag: "MainCamera");
        camera.transform.position = new Vector3(0, 0, -10);
        camera.AddComponent<Camera>();
        camera.AddComponent<CameraFollowPlayerScript>();
        Text("ScorePointsText", "0");
        Text("HealthCounterText", "100");
        Make("LevelManager").AddComponent<LevelManagerScript>();

        GameObject grenade = Bullet<GrenadeLauncherBulletScript>("GrenadeLauncherBullet", PlayerBulletLayer);
        GameObject blastArea = Body(Make("BlastArea", grenade.transform), PlayerBulletLayer, 2.5f, true);
        blastArea.AddComponent<GrenadeBlastAreaScript>();
        blastArea.SetActive(false);
        Engine.Prefab(grenade);
        GameObject[] weapons =
        {
            Weapon<PistolShootScript>("Pistol", Bullet<PistolBulletScript>("PistolBullet", PlayerBulletLayer), shoot => { shoot.useReload = true; shoot.clipSize = 6; }),
            Weapon<SniperShootScript>("Sniper", Bullet<SniperBulletScript>("SniperBullet", PlayerBulletLayer), shoot => shoot.cooldown = 0.5f),
            Weapon<GrenadeLauncherShootScript>("GrenadeLauncher", grenade, shoot => { shoot.rapidFire = shoot.useReload = true; shoot.clipSize = 3; shoot.reloadTime = 2; }),
        };
        WeaponManagerScript weaponManager = Make("WeaponManager").AddComponent<WeaponManagerScript>();
        Engine.Set(weaponManager, "startingWeapon", weapons[(level - 1) % 3]);
        weaponManager.weaponPickups = new[] { Engine.Prefab(Make("PistolPickup")), Engine.Prefab(Make("SniperPickup")), Engine.Prefab(Make("GrenadeLauncherPickup")) };

        GameObject eye = Enemy<EyeScript, EyeManagerScript>("Eye");
        Make("EyeBall", eye.transform);
        Engine.Set(eye.GetComponent<EyeScript>(), "speed", 500f);
        GameObject tank = Enemy<TankScript, TankManagerScript>("Tank");
        Engine.Set(tank.GetComponent<TankScript>(), "speed", 3f);
        GameObject spitter = Enemy<SpitterScript, SpitterManagerScript>("Spitter");
        spitter.AddComponent<Animator>();
        spitter.GetComponent<SpitterScript>().bullet = Bullet<SpitterBulletScript>("SpitterBullet", EnemyBulletLayer);
        GameObject[] enemies = { Engine.Prefab(eye), Engine.Prefab(tank), Engine.Prefab(spitter) };
        foreach (Vector3 at in new[] { new Vector3(-6, 5, 0), new Vector3(6, -5, 0) })
        {
            EnemySpawnerScript spawner = Make("EnemySpawner", tag: "EnemySpawner").AddComponent<EnemySpawnerScript>();
            spawner.transform.position = at;
            spawner.enemies = enemies;
            spawner.numberOfSpawns = 1 + level;
            spawner.secondsBetweenSpawn = 2;
        }
        for (int i = 0; i < 8; ++i)  // eight round walls overlap in a ring whose inside edge is 10 units out
        {
            GameObject wall = Body(Make("Wall", tag: "Wall"), 0, 12, false);
            wall.transform.position = new Vector3(22 * (float)Math.Cos(i * Math.PI / 4), 22 * (float)Math.Sin(i * Math.PI / 4), 0);
        }
    }

    static GameObject Body(GameObject made, int layer, float radius, bool trigger)
    {
        made.layer = layer;
        Collider2D collider = made.AddComponent<Collider2D>();
        collider.radius = radius;
        collider.isTrigger = trigger;
        made.AddComponent<Rigidbody2D>();
        return made;
    }

    static GameObject Bullet<T>(string name, int layer) where T : MonoBehaviour, new()
    {
        GameObject bullet = Body(Make(name), layer, 0.15f, true);
        bullet.AddComponent<T>();
        return Engine.Prefab(bullet);
    }

    /// <summary>A root that stays on the player, its child turning to the mouse with the muzzle flash and the shoot script.</summary>
    static GameObject Weapon<T>(string name, GameObject bullet, Action<T> setUp) where T : MonoBehaviour, new()
    {
        GameObject weapon = Make(name);
        weapon.AddComponent<AttachWeaponScript>();
        GameObject aim = Make(name + "Aim", weapon.transform);
        aim.AddComponent<FollowMouseScript>();
        Make("MuzzleFlash", aim.transform);
        T shoot = Make(name + "Shoot", aim.transform).AddComponent<T>();
        Engine.Set(shoot, "bullet", bullet);
        setUp(shoot);
        return Engine.Prefab(weapon);
    }

    static GameObject Enemy<TMove, TManager>(string name) where TMove : MonoBehaviour, new() where TManager : EnemyManager, new()
    {
        GameObject enemy = Body(Make(name, tag: "Enemy"), EnemyLayer, 0.5f, false);
        enemy.AddComponent<TMove>();
        enemy.AddComponent<TManager>();
        return enemy;
    }
}
