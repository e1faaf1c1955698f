// The start: does the engine's part for the game's level, which a scene file holds in the editor. It
// builds the level's objects with the game's own components, wired as the inspector wires them, and
// plays frames on the engine stand-in (stubs/UnityEngine). Prefabs are blank placeholders.
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds a playable level in code and drives it through a scripted run. Build makes the objects,
/// mostly with Add, wires the game's components together, turns templates into prefabs with
/// Engine.Prefab and keeps what Main and Print need in the public fields. Main then sets Input
/// values and calls Play in turn, each Play advancing fixed 0.02-second frames, and prints the
/// outcome of each stage. Touch hands a trigger contact to an object's scripts through SendMessage,
/// since the engine loop detects no overlaps, and Cannon with Shoot fire an enemy bolt at the ship.
/// </summary>
public class Level {

  public Camera mainCamera;
  public HudController hud;
  public PlayerController ship;
  public CargoHold cargoHold;
  public MiningLaserController laser;
  public Mineable asteroid;
  public GameObject effect;

  public static void Main() {
    Level level = Build();
    level.Play(0.1f);
    level.Print("Start");

    Input.SetAxis("Vertical", 1);
    // Aims the mouse at world (3, 0, 6): relative to the main camera that is local (3, 6, 20), and
    // at 60 pixels per unit (600 rows over twice the default size of 5) it becomes screen (580,
    // 660) with depth 20.
    Input.mousePosition = level.mainCamera.WorldToScreenPoint(new Vector3(3, 0, 6));
    level.Play(0.5f);
    Input.SetAxis("Vertical", 0);
    System.Console.WriteLine("Flew to " + level.ship.transform.position + ", heading " + level.ship.transform.rotation.eulerAngles.y.ToString("F0"));

    Input.SetButton("Fire1", true);
    level.Play(1);
    Input.SetButton("Fire1", false);
    System.Console.WriteLine("Bolts in flight: " + GameObject.FindGameObjectsWithTag(Tags.WeaponFire).Length);

    Touch(level.laser, level.asteroid);
    Input.SetButton("Jump", true);
    MineResource ore = null;
    // At most 100 rounds of 0.2 s, ten frames each, so 20 s of game time; !ore uses the engine's
    // bool conversion, so the loop stops at the first live ore piece under the Asteroids holder.
    for (int i = 0; i < 100 && !ore; i++) {
      level.Play(0.2f);
      ore = ObjectUtils.GetParentForAsteroids().GetComponentInChildren<MineResource>();
    }
    Input.SetButton("Jump", false);
    System.Console.WriteLine("Asteroid resources left: " + level.asteroid.mineableResourcesAmount + ", pieces around it: " + ObjectUtils.GetParentForAsteroids().transform.childCount);
    Touch(level.ship, ore);
    level.Play(0.1f);
    level.Print("Ore picked up");

    GameObject bolt = level.Shoot(level.Cannon(new Vector3(10, 0, 0), "Untagged"));
    // Each frame moves the bolt 20 × 0.02 = 0.4 units, so a bolt flying straight through the
    // ship's position cannot step across the 2-unit-wide band where it is within 1 unit.
    while ((bolt.transform.position - level.ship.transform.position).magnitude > 1) {
      level.Play(0.02f);
    }
    Touch(level.ship, bolt.transform);
    level.Play(0.1f);
    level.Print("Hit by an enemy bolt");
  } // Main()

  public static Level Build() {
    // Reset empties scene, clock and input and the seed fixes Random's sequence, so each Build
    // starts the same level.
    Engine.Reset();
    Random.InitState(1);
    Level level = new Level();
    level.mainCamera = Add<Camera>("Main Camera", null, new Vector3(0, 20, 0));
    level.mainCamera.tag = "MainCamera";
    level.mainCamera.transform.rotation = Quaternion.Euler(90, 0, 0);
    Camera minimapCamera = Add<Camera>("MinimapCamera", null, new Vector3(0, 100, 0));
    minimapCamera.transform.rotation = Quaternion.Euler(90, 0, 0);
    minimapCamera.orthographicSize = 50;
    // Removed from the scene, the effect is never updated or found by tag; it only serves as a
    // template.
    level.effect = Engine.Prefab(new GameObject("Effect") { tag = "Effect" });

    level.hud = Add<HudController>("Hud");
    level.hud.tag = Tags.Hud;
    GameObject hud = level.hud.gameObject;
    level.hud.scoreText = Add<Text>("ScoreText", hud);
    level.hud.restartText = Add<Text>("RestartText", hud);
    level.hud.gameOverText = Add<Text>("GameOverText", hud);
    level.hud.creditsText = Add<Text>("CreditsText", hud);
    level.hud.cargoText = Add<Text>("CargoText", hud);
    level.hud.healthSlider = Add<Slider>("HealthSlider", hud);
    level.hud.healthSlider.maxValue = 100;
    level.hud.healthSliderImage = Add<Image>("Fill", level.hud.healthSlider.gameObject);
    level.hud.healthSliderImage.color = new Color(0, 1, 0);

    Add<GameController>("GameController");
    MineResource ore = Add<MineResource>("Ore");
    ore.tag = Tags.Pickupable;
    ore.pickupEffect = level.effect;
    ore.gameObject.AddComponent<Rigidbody>();
    ore.gameObject.AddComponent<SphereCollider>().isTrigger = true;
    // The ore is configured before Prefab removes it, so each Instantiate copy carries the tag,
    // effect, Rigidbody and trigger collider.
    Add<MineResourceFactory>("MineResourceFactory").mineResourcesPrefab = Engine.Prefab(ore.gameObject);

    level.ship = Add<PlayerController>("Player");
    GameObject ship = level.ship.gameObject;
    level.ship.speed = 10;
    level.ship.playerExplosion = level.effect;
    level.ship.hitExplosion = level.effect;
    ship.AddComponent<Rigidbody>();
    ship.AddComponent<SphereCollider>();
    level.ship.shotSpawn = Add<Transform>("ShotSpawn", ship, new Vector3(0, 0, 1));
    level.cargoHold = Add<CargoHold>("CargoHold", ship);
    level.laser = Add<MiningLaserController>("MiningLaser", ship);
    level.laser.gameObject.AddComponent<LineRenderer>();
    level.laser.gameObject.AddComponent<AudioSource>();
    level.laser.gameObject.AddComponent<SphereCollider>().isTrigger = true;
    ship.AddComponent<IconMinimap>().spritePrefab = Engine.Prefab(Add<Canvas>("IconCanvas").gameObject);

    level.asteroid = Add<Mineable>("Surface", Add<Transform>("Asteroid", null, new Vector3(0, 0, 4)).gameObject);
    level.asteroid.tag = Tags.SpaceDebris;
    level.asteroid.asteroidPrefab = Engine.Prefab(Add<Rigidbody>("Shard").gameObject);
    level.asteroid.gameObject.AddComponent<MeshFilter>().mesh = new Mesh {
      vertices = new[] { new Vector3(0, 0, -1), new Vector3(1, 0, 0), new Vector3(-1, 0, 0), new Vector3(0, 0, 1) }
    };
    level.asteroid.gameObject.AddComponent<AudioSource>();
    level.asteroid.gameObject.AddComponent<SphereCollider>();
    return level;
  } // Build()

  /// <summary>
  /// A new object in the scene at that local position, holding a T (its own Transform for a Transform).
  /// </summary>
  public static T Add<T>(string name, GameObject parent = null, Vector3 position = default) where T : Component, new() {
    GameObject g = new GameObject(name);
    if (parent) {
      g.transform.parent = parent.transform;
    }
    g.transform.localPosition = position;
    // Every GameObject already holds a Transform from its constructor, so Add<Transform> returns
    // that one rather than adding a second.
    return g.GetComponent<T>() ?? g.AddComponent<T>();
  } // Add()

  /// <summary>
  /// Delivers a trigger contact of the other's collider to the target, as the physics engine does.
  /// </summary>
  public static void Touch(Component target, Component other) {
    target.gameObject.SendMessage("OnTriggerEnter", other.GetComponent<Collider>());
  } // Touch()

  /// <summary>
  /// An enemy's cannon at that point, aimed at the ship.
  /// </summary>
  public Weapon Cannon(Vector3 position, string tag) {
    Transform enemy = Add<Transform>("Enemy", null, position);
    enemy.tag = tag;
    enemy.rotation = Quaternion.LookRotation(ship.transform.position - position);
    Weapon cannon = WeaponFactory.GetWeapon(Weapons.GetWeaponDescriptor(WeaponId.CannonMarkez1), enemy.gameObject);
    cannon.Owner = enemy.gameObject;
    cannon.SetProjectileSpawn(enemy);
    return cannon;
  } // Cannon()

  /// <summary>
  /// Fires the weapon and returns its newest bolt.
  /// </summary>
  public GameObject Shoot(Weapon weapon) {
    weapon.Shoot();
    GameObject[] bolts = GameObject.FindGameObjectsWithTag(Tags.WeaponFire);
    // Scene order is creation order, so the last match is the newest bolt; with none at all, index
    // -1 throws.
    return bolts[bolts.Length - 1];
  } // Shoot()

  public void Play(float seconds) {
    // The 0.001 margin absorbs float drift: Play(0.1f) runs frames at t = 0, 0.02, 0.04, 0.06 and
    // 0.08, five in all.
    for (float t = 0; t < seconds - 0.001f; t += Time.deltaTime) {
      Engine.Frame();
    }
  } // Play()

  public void Print(string what) {
    System.Console.WriteLine(what + ": hull " + hud.healthSlider.value + ", " + hud.creditsText.text + ", cargo " + hud.cargoText.text + " " + hud.gameOverText.text);
  } // Print()
}
