using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Builds each scene when it loads, as its scene file would: the game's components, wired as the
/// scripts expect. Prefabs and effects are plain objects with no art.
/// </summary>
public static class Scenes {

    // Loads a scene: one frame at whose end it is built, and its first frame, where it starts.
    public static void Load(string sceneName) {
        SceneManager.sceneLoaded -= Build;
        SceneManager.sceneLoaded += Build;
        SceneManager.LoadScene(sceneName);
        Engine.RunFrame();
        Engine.RunFrame();
    }

    static void Build(Scene scene, LoadSceneMode mode) {
        if (scene.name == "Main Menu") {
            new GameObject("Buttons").AddComponent<ButtonManager>();
            var title = new GameObject("Title");
            title.AddComponent<Text>();
            title.AddComponent<fade>();
            new GameObject("NetClient").AddComponent<NetClient>();
            new GameObject("NetManager").AddComponent<NetManager>();
            new GameObject("NetworkManager").AddComponent<NetworkManager>();
        } else if (scene.name == "GameOver") {
            new GameObject("Buttons").AddComponent<ButtonManager>();
        } else {
            Level(scene.name);
        }
    }

    static void Level(string level) {
        var player = new GameObject("Player") { tag = "player" };
        player.AddComponent<PlayerController>();
        player.AddComponent<Health>().health = 100;
        var sound = player.AddComponent<AudioSource>();
        player.AddComponent<detectCollisionPlayer>().sound = sound;
        var shoot = player.AddComponent<playerShoot>();
        shoot.sound = sound;

        var camera = Place(new GameObject("Camera"), 0, 0.3f, 0).AddComponent<Camera>();
        camera.transform.SetParent(player.transform);
        Serialize(player.GetComponent<PlayerMotor>(), "playerCam", camera);
        Serialize(shoot, "playerCamera", camera);
        // Bullets are on the Ignore Raycast layer, outside the shooting mask.
        Serialize(shoot, "mask", (LayerMask)~(1 << 2));

        var holder = Place(new GameObject("WeaponHolder"), 0, 0.2f, 0.7f);
        holder.AddComponent<weaponHolder>();
        holder.transform.SetParent(camera.transform);
        var bullet = Engine.Prefab(new GameObject("Bullet") { layer = 2 });
        bullet.AddComponent<Rigidbody>().useGravity = false;
        bullet.AddComponent<SphereCollider>().radius = 0.1f;
        bullet.AddComponent<DetectCollision>();
        var hitEffect = Effect("HitEffect");
        var weapons = player.GetComponent<WeaponManager>();
        weapons.weaponHolder = holder.transform;
        Serialize(weapons, "primaryWeapon", new PlayerWeapon());
        weapons.weapons = new GameObject[4];
        string[] names = { "Knife", "Pistol", "Rifle", "Sniper" };
        for (int i = 0; i < 4; i++) {
            var weapon = Engine.Prefab(new GameObject(names[i]));
            var graphics = weapon.AddComponent<WeaponGraphics>();
            graphics.muzzleFlash = weapon.AddComponent<ParticleSystem>();
            graphics.hitEffect = hitEffect;
            graphics.bullet = bullet;
            graphics.bulletSpawn = weapon.transform;
            weapons.weapons[i] = weapon;
        }

        var enemy = Engine.Prefab(new GameObject("Enemy") { tag = "enemy" });
        enemy.AddComponent<SphereCollider>();
        enemy.AddComponent<Animator>();
        enemy.AddComponent<followPlayer>().sound = enemy.AddComponent<AudioSource>();
        var spawner = new GameObject("SpawnManager").AddComponent<SpawnManager>();
        spawner.enemy = enemy;
        spawner.spawnPoints = new[] { Place(new GameObject("SpawnPoint"), -10, 0, 20).transform, Place(new GameObject("SpawnPoint"), 10, 0, 20).transform };

        var tank = Place(new GameObject("Tank") { tag = "tank" }, 0, 0, 30);
        tank.transform.rotation = Quaternion.Euler(0, 180, 0);
        tank.AddComponent<SphereCollider>().radius = 1;
        tank.AddComponent<followPlayerTank>();

        var explosion = Effect("Explosion");
        Pickup("HealthPack", "health", 4, explosion);
        Pickup("DoublePower", "doublepower", -4, explosion);

        var ai = Place(new GameObject("AIEnemy"), 8, 0, 10);
        ai.AddComponent<Animator>();
        ai.AddComponent<AI_Enemies>().sound = ai.AddComponent<AudioSource>();

        new GameObject("PauseMenu") { tag = "showonpause" };
        new GameObject("Answers").AddComponent<LoadLevel>();
        var hud = new GameObject("HUD");
        _ = level switch {
            "Level1" => (Component)hud.AddComponent<cipherCrack>(),
            "Level2" => hud.AddComponent<level2>(),
            "Level3" => hud.AddComponent<level3>(),
            _ => hud.AddComponent<level4>(),
        };
    }

    static GameObject Place(GameObject thing, float x, float y, float z) {
        thing.transform.position = new Vector3(x, y, z);
        return thing;
    }

    static GameObject Effect(string name) {
        var effect = Engine.Prefab(new GameObject(name));
        effect.AddComponent<ParticleSystem>();
        return effect;
    }

    static void Pickup(string name, string tag, float x, GameObject explosion) {
        var pickup = Place(new GameObject(name) { tag = tag }, x, 0, 6);
        pickup.AddComponent<SphereCollider>();
        var points = pickup.AddComponent<HealthPackPoints>();
        points.explosion = explosion;
        points.explodeSpot = pickup.transform;
    }

    // Sets a [SerializeField] field, as the engine's serializer does.
    static void Serialize(object target, string field, object value) =>
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
}
