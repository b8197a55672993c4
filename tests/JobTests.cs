/*
 * Drives the game scene by scene through typed input lines and checks its behaviour against
 * expected numbers. Load resets the static game state that survives scene loads, clears held input
 * and then loads the scene. Play hands one line to Program.Play; in these tests a leading number
 * counts frames, a bare line is one frame, and words name held keys or axis values. The helpers
 * find the player, count live components, clone the SpawnManager's enemy prefab and press Fire1
 * for one frame. Every test calls Load before it plays any input, so no test depends on the state
 * another one left.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

// The engine state is static.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// One test a job of ../shared/JOBS.md, then the rules they rest on. Each loads its scene through
/// the start's scene building and plays typed input lines through the start.
/// </summary>
public class JobTests {

    /// <summary>
    /// Health, double power, cursor, kills, unlocked weapons and time scale are statics that a
    /// scene load does not reset. Input.Set with empty arrays releases every key and axis, so
    /// nothing stays held from an earlier test.
    /// </summary>
    static void Load(string scene) {
        PlayerController.healthPoints = 100;
        PlayerController.hasDoublePower = false;
        PlayerController.doublePowerTime = 0;
        PlayerController.cursorIsFree = false;
        SpawnManager.killCount = 0;
        WeaponManager.posInUnlockArr = 1;
        Time.timeScale = 1;
        Input.Set(new string[0], new Dictionary<string, float>());
        Scenes.Load(scene);
    }

    static void Play(string line) => Program.Play(line);

    static GameObject Player => GameObject.FindGameObjectWithTag("player");

    /// <summary>
    /// Counts only live objects, so bullets (DetectCollision) and chasing enemies (followPlayer)
    /// can be counted to see whether they were spawned or have gone.
    /// </summary>
    static int Count<T>() where T : Object => Object.FindObjectsOfType<T>().Length;

    static bool InScene(Component component) => Object.FindObjectsOfType<Component>().Contains(component);

    /// <summary>
    /// Clones the first SpawnManager's enemy prefab, giving a chasing enemy at a chosen place
    /// without waiting for the spawn timer.
    /// </summary>
    static GameObject Enemy(Vector3 at, Quaternion facing) =>
        Object.Instantiate(Object.FindObjectsOfType<SpawnManager>()[0].enemy, at, facing);

    /// <summary>
    /// Ten frames with Fire1 held, then one more frame so the bullet or its hit is processed.
    /// </summary>
    static void Click() {
        Play("10 Fire1");
        Play("");
    }

    // Death counts one kill, plays the death animation and sound where there are some, and the
    // object goes 1.5 s later.
    static void DiesOnceAndGoes(Component dying, AudioSource sound) {
        Play("");
        var anim = dying.GetComponent<Animator>();
        if (sound != null) {
            Assert.True(anim.GetBool("IsDead"));
            Assert.Equal(5, anim.GetInteger("Anim State"));
            Assert.True(sound.isPlaying);
        }
        Play("70");
        Assert.Equal(1, SpawnManager.killCount);
        Assert.True(InScene(dying));
        Play("10");
        Assert.False(InScene(dying));
    }

    /// <summary>
    /// Puts the object on the player's forward axis at the given distance, close enough for the
    /// spheres to overlap, and runs one frame so the contact registers.
    /// </summary>
    static void Touch(GameObject thing, float distance) {
        thing.transform.position = new Vector3(0, 0, distance);
        Play("");
    }

    [Fact]
    public void MenusShowAndFreeTheCursor() {
        foreach (var scene in new[] { "Main Menu", "GameOver" }) {
            // The cursor is hidden and locked first, so the asserts show that loading the menu
            // itself changed it.
            Cursor.visible = false;
            Cursor.lockState = CursorLockMode.Locked;
            Load(scene);
            Assert.True(Cursor.visible);
            Assert.Equal(CursorLockMode.None, Cursor.lockState);
        }
    }

    [Fact]
    public void NewGameResetsTheWeaponsHidesTheCursorAndLoadsLevel1() {
        Load("Main Menu");
        // Set above 1 first, so the assert proves that New Game resets it.
        WeaponManager.posInUnlockArr = 3;
        Play("click newGameButton Level1");
        Assert.Equal(1, WeaponManager.posInUnlockArr);
        Assert.False(Cursor.visible);
        Assert.Equal("Level1", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void ExitLogsAndQuits() {
        Load("Main Menu");
        bool quit = false;
        Action onQuit = () => quit = true;
        var log = new StringWriter();
        var stdout = Console.Out;
        Console.SetOut(log);
        Application.quitting += onQuit;
        Play("click exitGame");
        // The quit hook and Console are put back before asserting, so a failed assert does not
        // leave Console redirected for later tests.
        Application.quitting -= onQuit;
        Console.SetOut(stdout);
        Assert.True(quit);
        Assert.Contains("Clicked", log.ToString());
    }

    [Fact]
    public void TitlePulsesOnePercentAFrameAndHidesAfter300Frames() {
        Load("Main Menu");
        var title = Object.FindObjectsOfType<Text>()[0];
        Play("49");
        // The tolerances allow a frame or two of rounding in the one percent per frame steps.
        Assert.Equal(0.5, title.color.r, 0.011);
        Play("70");
        Assert.Equal(0.8, title.color.g, 0.021);
        Play("179");
        Assert.True(title.enabled);
        Play("");
        Assert.False(title.enabled);
    }

    [Fact]
    public void MovingSprintingTurningTiltingAndJumping() {
        Load("Level1");
        var body = Player.transform;
        Play("50 Vertical=1");
        Play("");
        // After 51 frames of forward input, z is 10.
        Assert.Equal(10, body.position.z, 0.01);
        Play("10 Vertical=1 LeftShift");
        Play("");
        // Sprinting ten frames adds 3 where plain walking would add less.
        Assert.Equal(13, body.position.z, 0.01);
        Play("10 Horizontal=1 Vertical=1");
        Play("");
        // Diagonal input is normalised: with the speed of 10 shared over both axes, each axis gets
        // 10/√2 over the 0.2 s of ten frames, so x moves √2 instead of 2.
        Assert.Equal(Math.Sqrt(2), body.position.x, 0.01);
        Play("10 Mouse_X=3");
        Play("");
        // Ten frames of Mouse_X=3 must add up to a quarter turn, so forward points along +x.
        Assert.Equal(1, body.forward.x, 0.001);
        Play("40 Mouse_Y=1");
        // Forty frames of Mouse_Y would tilt past the limit, so the camera is expected to stop at
        // 85 degrees, whose sine is the forward y.
        Assert.Equal(Math.Sin(85 * Math.PI / 180), Object.FindObjectsOfType<Camera>()[0].transform.forward.y, 0.001);
        Play("Jump");
        Play("10");
        Assert.True(body.position.y > 0.5f);
        // A second Jump while still in the air must not add height, so the body stays below 2.
        Play("Jump");
        Play("10");
        Assert.True(body.position.y < 2);
        Play("100");
        // After 100 frames of gravity the body is back on the ground at exactly 0.
        Assert.Equal(0, body.position.y);
    }

    [Fact]
    public void PauseStopsMovingShootingAndSpawning() {
        Load("Level1");
        // Unlocking the pistol makes E a real weapon switch; with the menu still closed it shows
        // that E alone does not open the pause menu.
        WeaponManager.posInUnlockArr = 2;
        Play("E");
        Assert.Null(GameObject.Find("PauseMenu"));
        Play("P");
        Assert.Equal(0, Time.timeScale);
        Assert.NotNull(GameObject.Find("PauseMenu"));
        var tank = GameObject.FindGameObjectWithTag("tank").transform;
        var tankAt = tank.position;
        // With timeScale at 0, 200 frames of held input move nothing, keep the tank still and
        // spawn neither bullets nor enemies.
        Play("200 Vertical=1 Fire1");
        Assert.Equal(0, Player.transform.position.z);
        Assert.Equal(tankAt, tank.position);
        Assert.Equal(0, Count<DetectCollision>() + Count<followPlayer>());
        Play("P");
        Assert.Equal(1, Time.timeScale);
        Assert.Null(GameObject.Find("PauseMenu"));
        Play("10 Vertical=1");
        Assert.True(Player.transform.position.z > 0);
    }

    [Fact]
    public void EscapeFreesTheCursorAndStopsMovingAndShooting() {
        Load("Level1");
        // One frame of Escape frees the cursor, and a second one locks it again.
        Play("escape");
        Assert.True(Cursor.visible);
        Assert.Equal(CursorLockMode.None, Cursor.lockState);
        Play("10 Vertical=1 Fire1");
        Assert.Equal(0, Player.transform.position.z);
        Assert.Equal(0, Count<DetectCollision>());
        Play("escape");
        Assert.False(Cursor.visible);
        Assert.Equal(CursorLockMode.Locked, Cursor.lockState);
        Play("10 Vertical=1 Fire1");
        Assert.True(Player.transform.position.z > 0);
        Assert.Equal(1, Count<DetectCollision>());
    }

    [Theory]
    [InlineData(1, "Knife", "Knife")]
    [InlineData(2, "Pistol Knife", "Pistol Knife")]
    [InlineData(4, "Pistol Rifle Sniper Knife", "Sniper Rifle Pistol Knife")]
    public void EAndQStepThroughTheUnlockedWeaponsUnderTheHolder(int unlocked, string right, string left) {
        Load("Level1");
        WeaponManager.posInUnlockArr = unlocked;
        var holder = GameObject.Find("WeaponHolder").transform;
        // Exactly one weapon model exists at any time, so each switch must replace the old one.
        Assert.Equal("Knife(Clone)", Object.FindObjectsOfType<WeaponGraphics>().Single().gameObject.name);
        foreach (var (key, weapon) in right.Split(' ').Select(w => ("E", w)).Concat(left.Split(' ').Select(w => ("Q", w)))) {
            Play(key);
            Play("");
            var inHand = Object.FindObjectsOfType<WeaponGraphics>().Single();
            Assert.Equal(weapon + "(Clone)", inHand.gameObject.name);
            Assert.Equal(holder, inHand.transform.parent);
        }
    }

    [Fact]
    public void ShotsFlashSpawnAFlyingBulletAndLeaveAHitEffect() {
        Load("Level1");
        Play("10 Fire1");
        var bullet = Object.FindObjectsOfType<DetectCollision>().Single();
        // The bullet flies straight along the player's forward axis at 40 units a second.
        Assert.Equal(new Vector3(0, 0, 40), bullet.GetComponent<Rigidbody>().velocity);
        Assert.True(Player.GetComponent<WeaponManager>().getCurrentWeaponGraphics().muzzleFlash.isPlaying);
        // The hit effect is placed where the shot's ray hits, about 29 units ahead in Level1.
        Assert.Equal(29, GameObject.Find("HitEffect(Clone)").transform.position.z, 0.1);
        Play("20");
        Assert.False(InScene(bullet));

        WeaponManager.posInUnlockArr = 2;
        Play("E");
        // One frame of Fire1 with the pistol gives exactly one bullet.
        Play("Fire1");
        Assert.Equal(1, Count<DetectCollision>());
        Play("10 Fire1");
        Play("");
        int shots = Count<DetectCollision>();
        // Holding Fire1 for eleven frames fires at a limited rate: 3 to 5 bullets.
        Assert.InRange(shots, 3, 5);
        Play("5");
        // Five idle frames add no bullets, and the earlier ones are still in flight.
        Assert.Equal(shots, Count<DetectCollision>());
        Play("30");
        Play("5 Fire1");
        Play("Fire1 Q");
        Play("30");
        // After the last shots and the switch back, 30 idle frames are enough for every bullet to
        // be gone.
        Assert.Equal(0, Count<DetectCollision>());
    }

    [Fact]
    public void BulletsDamageTanksAndEnemiesTwiceUnderDoublePowerAndGo() {
        Load("Level1");
        var tank = GameObject.FindGameObjectWithTag("tank").GetComponent<followPlayerTank>();
        // Five units ahead puts the tank in the path of the shot.
        tank.transform.position = new Vector3(0, 0, 5);
        Click();
        // One bullet takes 5 of the tank's health, leaving 195, and the bullet goes on impact.
        Assert.Equal(195, tank.healthPoints);
        Assert.Equal(0, Count<DetectCollision>());
        // The tank is moved far away so that it cannot take the next shot.
        tank.transform.position = new Vector3(0, 0, 60);
        // Turned 180 degrees so that it faces the player standing at the origin.
        var enemy = Enemy(new Vector3(0, 0, 5), Quaternion.Euler(0, 180, 0)).GetComponent<followPlayer>();
        PlayerController.hasDoublePower = true;
        Click();
        Assert.Equal(40, enemy.healthPoints);
        Assert.Equal(0, Count<DetectCollision>());
    }

    [Fact]
    public void ShotPickupsExplodeOnlyAtZeroOrBelow() {
        Load("Level1");
        var pack = GameObject.FindGameObjectWithTag("health");
        pack.transform.position = new Vector3(0, 0, 5);
        var points = pack.GetComponent<HealthPackPoints>();
        points.health = 10;
        Click();
        // One hit takes 5 of the pack's health, going from 10 to 5, and the pack does not explode.
        Assert.Equal(5, points.health);
        Assert.Null(GameObject.Find("Explosion(Clone)"));
        // The second hit brings it to 0, which removes the pack and leaves an explosion.
        Click();
        Assert.NotNull(GameObject.Find("Explosion(Clone)"));
        Assert.Null(GameObject.FindGameObjectWithTag("health"));
        // The explosion is gone 150 frames later.
        Play("150");
        Assert.Null(GameObject.Find("Explosion(Clone)"));
    }

    [Fact]
    public void ContactsCostHealthHealCappedGiveDoublePowerAndEndTheGame() {
        Load("Level1");
        // At 0.9 the enemy's sphere overlaps the player's, so one frame is one contact, which
        // costs 10 health and sets attack state 4.
        var enemy = Enemy(new Vector3(0, 0, 0.9f), Quaternion.identity);
        Play("");
        Assert.Equal(90, PlayerController.healthPoints);
        Assert.Equal(4, enemy.GetComponent<Animator>().GetInteger("Anim State"));
        Touch(GameObject.FindGameObjectWithTag("tank"), 1.4f);
        // A tank contact costs 40: 90 goes to 50.
        Assert.Equal(50, PlayerController.healthPoints);

        var pack = GameObject.FindGameObjectWithTag("health");
        // A second pack at z 40 is kept out of reach so that the cap can be tested after the first
        // is used up.
        var spare = Object.Instantiate(pack, new Vector3(0, 0, 40), Quaternion.identity);
        Touch(pack, -0.5f);
        // A pack heals 25, from 50 to 75, and is used up.
        Assert.Equal(75, PlayerController.healthPoints);
        Assert.Null(GameObject.Find("HealthPack"));
        PlayerController.healthPoints = 140;
        Touch(spare, -0.5f);
        // 140 plus 25 would be 165, but health is capped at 150.
        Assert.Equal(150, PlayerController.healthPoints);

        Touch(GameObject.FindGameObjectWithTag("doublepower"), -0.5f);
        Assert.True(PlayerController.hasDoublePower);
        Assert.Null(GameObject.FindGameObjectWithTag("doublepower"));

        PlayerController.healthPoints = 10;
        // An enemy contact costs 10 and brings health from 10 to 0, which ends the game; health is
        // back at 100 after the GameOver scene loads.
        Enemy(new Vector3(0, 0, -0.9f), Quaternion.identity);
        Play("");
        Assert.Equal(100, PlayerController.healthPoints);
        Assert.Equal("GameOver", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void DoublePowerLasts600Frames() {
        Load("Level1");
        PlayerController.hasDoublePower = true;
        // After 599 frames double power is still on; the 600th frame turns it off.
        Play("599");
        Assert.True(PlayerController.hasDoublePower);
        Play("");
        Assert.False(PlayerController.hasDoublePower);
    }

    [Fact]
    public void EnemiesChaseThePlayerAndDieOnce() {
        Load("Level1");
        var enemy = Enemy(new Vector3(10, 0, 0), Quaternion.identity).GetComponent<followPlayer>();
        Play("100");
        var before = enemy.transform.position;
        Play("");
        var step = enemy.transform.position - before;
        // Measured one frame apart after 100 frames of chasing: 3 units a second over a 0.02 s
        // frame is a step of 0.06, aimed within about 18 degrees of the player.
        Assert.Equal(3 * 0.02, step.magnitude, 0.001);
        Assert.True(Vector3.Dot(step.normalized, (Player.transform.position - before).normalized) > 0.95f);

        enemy.healthPoints = 0;
        // The frame in which the enemy dies plays the death sound on its first AudioSource.
        Play("");
        var sound = enemy.sound;
        // The sound is swapped for a fresh AudioSource, so the check after the death shows the
        // death sound does not play a second time.
        enemy.sound = enemy.gameObject.AddComponent<AudioSource>();
        DiesOnceAndGoes(enemy, sound);
        Assert.False(enemy.sound.isPlaying);
    }

    [Fact]
    public void TanksChaseThePlayerAndDieOnce() {
        Load("Level1");
        var tank = GameObject.FindGameObjectWithTag("tank").GetComponent<followPlayerTank>();
        float z = tank.transform.position.z;
        Play("50");
        // The tank closes 3 units in 50 frames, about 3 units a second.
        Assert.Equal(z - 3, tank.transform.position.z, 0.01);
        tank.healthPoints = 0;
        DiesOnceAndGoes(tank, null);
    }

    [Fact]
    public void AnEnemySpawnsEvery3SecondsAtASpawnPoint() {
        Load("Level1");
        // No enemy yet after 140 frames.
        Play("140");
        Assert.Equal(0, Count<followPlayer>());
        Play("20");
        // By frame 160 (past 3 s, or 150 frames) one enemy stands at a spawn point 10 units to one
        // side.
        Assert.Equal(10, Math.Abs(Object.FindObjectsOfType<followPlayer>().Single().transform.position.x), 1.0);
        Play("150");
        // By frame 310 the second spawn has come.
        Assert.Equal(2, Count<followPlayer>());
    }

    [Fact]
    public void TheAIEnemyOnlyTurnsWithTheMouseAndDiesOnce() {
        Load("Level1");
        var ai = Object.FindObjectsOfType<AI_Enemies>().Single();
        var at = ai.transform.position;
        Play("10 Mouse_X=3");
        Play("");
        // The AI enemy turns with the mouse just as the player does, a quarter turn for ten frames
        // of Mouse_X=3, but it does not move and stays in animation state 1.
        Assert.Equal(1, ai.transform.forward.x, 0.001);
        Assert.Equal(at, ai.transform.position);
        Assert.Equal(1, ai.GetComponent<Animator>().GetInteger("Anim State"));
        ai.healthPoints = 0;
        DiesOnceAndGoes(ai, ai.sound);
    }

    [Fact]
    public void PuzzleAnswersUnlockAndLoadOrCostHealth() {
        Load("Level1");
        Play("click loadScene Level2");
        // A right answer raises the unlocked weapons to 2 and loads the next level.
        Assert.Equal(2, WeaponManager.posInUnlockArr);
        Assert.Equal("Level2", SceneManager.GetActiveScene().name);
        Play("");
        // Escape frees the cursor so that the answer buttons can be clicked.
        Play("escape");
        Play("click HandleWrongAnswer");
        // A wrong answer costs 50 health and locks and hides the cursor again.
        Assert.Equal(50, PlayerController.healthPoints);
        Assert.Equal(CursorLockMode.Locked, Cursor.lockState);
        Assert.False(Cursor.visible);
        Assert.False(PlayerController.cursorIsFree);
    }

    [Fact]
    public void EachLevelShowsItsHud() {
        for (int level = 1; level <= 4; level++) {
            Load("Level" + level);
            // The HUD is the only GUI box, and its text starts with the kill count, health, double
            // power flag and the level's heading.
            Assert.StartsWith("Kills: 0 HP: 100 2xPOW: False\n\nLevel " + level + ": ", GUI.boxes.Single());
        }
    }

    [Fact]
    public void TheMenuListensForBroadcastsOnUdp47777() {
        Load("Main Menu");
        var client = Object.FindObjectsOfType<NetClient>().Single();
        Assert.True(client.isClient && client.running);
        // While the menu's client runs, it holds the port, so binding it again throws.
        Assert.Throws<SocketException>(() => new UdpClient(47777));
        // One byte is sent to the port, and a frame then runs with the packet waiting.
        using (var sender = new UdpClient()) sender.Send(new byte[] { 1 }, 1, "localhost", 47777);
        Play("");
        Load("Level1");
        // After the scene changes the port can be bound again, which shows that the client let go
        // of it.
        new UdpClient(47777).Dispose();
    }
}
