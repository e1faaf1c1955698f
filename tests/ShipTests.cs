/*
 * Drives the ship through Level.Play with simulated axes, buttons and pointer, then checks flight,
 * firing, damage, pickups and vendor trades through the ship's fields and the HUD. Hits arrive
 * either as trigger contacts from Level.Touch or as collision messages from Scene.Collide, and the
 * HUD slider and texts are read back as the visible result.
 */
using UnityEngine;
using Xunit;

public class ShipTests {

  [Fact]
  public void ThrustAndThePointerFlyTheShip() {
    Level level = Scene.Started();
    Input.SetAxis("Vertical", 1);
    // The pointer lies far along +x and turns the ship to about 90 degrees of yaw, while the
    // vertical axis drives it along z.
    Input.mousePosition = level.mainCamera.WorldToScreenPoint(new Vector3(1000, 0, 0));
    level.Play(2);
    Assert.True(level.ship.transform.position.z > 5);
    // A thrust of 10 a step, bled by 0.95, settles near 3.8 rather than growing to 20.
    Assert.InRange(level.ship.GetComponent<Rigidbody>().velocity.z, 3.6f, 3.8f);
    Assert.InRange(level.ship.transform.rotation.eulerAngles.y, 89, 91);
  }

  [Fact]
  public void TheShipIsPulledToThePlaneUprightItsSpinCalmsAndYawTurnsIt() {
    Level level = Scene.Started();
    Transform ship = level.ship.transform;
    Rigidbody body = level.ship.GetComponent<Rigidbody>();
    // In one 0.02 s step the height falls from 1 to 0.8, the 20 degree pitch eases back, Yaw adds
    // about 4 degrees and a spin of 5 drops to 4.9.
    Input.mousePosition = level.mainCamera.WorldToScreenPoint(new Vector3(0, 0, 10));
    Input.SetAxis("Yaw", 1);
    ship.position = new Vector3(0, 1, 0);
    ship.rotation = Quaternion.Euler(20, 0, 0);
    body.angularVelocity = new Vector3(0, 5, 0);
    level.Play(0.02f);
    Assert.Equal(0.8f, ship.position.y, 3);
    Assert.InRange(ship.rotation.eulerAngles.x, 10, 19);
    Assert.InRange(ship.rotation.eulerAngles.y, 3, 5);
    Assert.Equal(4.9f, body.angularVelocity.y, 3);
  }

  [Fact]
  public void Fire1ShootsTheCannonAndFire2TheSecondWeapon() {
    Level level = Scene.Started();
    level.ship.UpgradeWeapon(UpgradeLevel.Level1);
    Input.SetButton("Fire1", true);
    level.Play(0.02f);
    GameObject bolt = GameObject.FindWithTag(Tags.WeaponFire);
    Assert.Same(level.ship.weapon, bolt.GetComponent<WeaponFireDamage>().weapon);
    // A Level1 upgrade gives the bolt 20 damage; it spawns at shotSpawn as a trigger moving
    // forward at 20.
    Assert.Equal(20, bolt.GetComponent<WeaponFireDamage>().GetDamage());
    Assert.True(bolt.GetComponent<Collider>().isTrigger);
    Assert.Equal(level.ship.shotSpawn.position, bolt.transform.position);
    Assert.Equal(level.ship.shotSpawn.forward * 20, bolt.GetComponent<Rigidbody>().velocity);

    // With Fire1 released, only the second weapon fires, and its bolt is found after the first
    // one, which is still in flight.
    Weapon second = WeaponFactory.GetWeapon(Weapons.GetWeaponDescriptor(WeaponId.CannonMarkez1), new GameObject("Spare"));
    level.ship.SetWeapon2(second);
    Input.SetButton("Fire1", false);
    Input.SetButton("Fire2", true);
    level.Play(0.02f);
    GameObject[] bolts = GameObject.FindGameObjectsWithTag(Tags.WeaponFire);
    Assert.Equal(2, bolts.Length);
    Assert.Same(second, bolts[1].GetComponent<WeaponFireDamage>().weapon);
  }

  [Fact]
  public void TheCannonFiresAtItsOwnRateAndFire2WithoutAWeaponDoesNothing() {
    Level level = Scene.Started();
    Input.SetButton("Fire1", true);
    Input.SetButton("Fire2", true);
    // Fire2 is held too, but with no second weapon only the cannon's bolts appear.
    level.Play(1);
    // One shot every 0.25 s.
    Assert.Equal(4, GameObject.FindGameObjectsWithTag(Tags.WeaponFire).Length);
  }

  [Fact]
  public void AnEnemyBoltDamagesTheHullKnocksTheShipBackAndIsRemoved() {
    Level level = Scene.Started();
    // The bolt comes from a cannon at x = 10, so the knock-back sends the ship towards negative x;
    // hull and slider drop from 100 to 90, the bolt is removed and one explosion is added.
    GameObject bolt = level.Shoot(level.Cannon(new Vector3(10, 0, 0), "Untagged"));
    Level.Touch(level.ship, bolt.transform);
    level.Play(0.02f);
    Assert.Equal(90, level.ship.hullHealthCurrent);
    Assert.Equal(90, level.hud.healthSlider.value);
    Assert.True(level.ship.GetComponent<Rigidbody>().velocity.x < 0);
    Assert.False(bolt);
    Assert.Equal(1, GameObject.Find("Explosions").transform.childCount);
  }

  [Fact]
  public void TurretBoltsLeaveTheHullAlone() {
    Level level = Scene.Started();
    // A bolt from a Turret-tagged cannon costs no hull and is not removed.
    GameObject bolt = level.Shoot(level.Cannon(new Vector3(10, 0, 0), Tags.Turret));
    Level.Touch(level.ship, bolt.transform);
    level.Play(0.02f);
    Assert.Equal(100, level.ship.hullHealthCurrent);
    Assert.True(bolt);
  }

  [Fact]
  public void BumpingDamagesTheHullByTheImpactAndTheOtherBodysMass() {
    Level level = Scene.Started();
    Rigidbody rock = Level.Add<Rigidbody>("Rock");
    rock.mass = 2;
    // The impact speed of (3, 0, 4) is 5, and with the rock's mass of 2 the hit costs 10; the
    // second wall has no Rigidbody and costs 5, taking the slider from 90 to 85.
    Scene.Collide(level, new Vector3(3, 0, 4), rock);
    Assert.Equal(90, level.hud.healthSlider.value);
    Scene.Collide(level, new Vector3(3, 0, 4));
    Assert.Equal(85, level.hud.healthSlider.value);
  }

  [Fact]
  public void AtZeroHullTheShipExplodesAndTheGameIsOver() {
    Level level = Scene.Started();
    // An impact speed of 100 takes the whole hull, so after the next step the ship is gone, one
    // explosion is added and the HUD shows Game Over!
    Scene.Collide(level, new Vector3(0, 0, 100));
    level.Play(0.02f);
    Assert.False(level.ship);
    Assert.Equal(1, GameObject.Find("Explosions").transform.childCount);
    Assert.Equal("Game Over!", level.hud.gameOverText.text);
  }

  [Fact]
  public void TheShipPicksUpCreditsRepairsOreAndWeapons() {
    Level level = Scene.Started();
    KillToken token = Level.Add<KillToken>("Token");
    token.value = 25;
    HullRepair repair = Level.Add<HullRepair>("Repair");
    repair.value = 30;
    token.pickupEffect = repair.pickupEffect = level.effect;
    GameObject looseWeapon = new GameObject("LooseWeapon");
    WeaponFactory.GetWeapon(Weapons.GetWeaponDescriptor(WeaponId.CannonMarkez1), looseWeapon);
    Component[] items = { token, repair, Scene.Ore(3), looseWeapon.transform };
    // From 90, the repair of 30 leaves the slider at 100, not 120.
    level.ship.hullHealthCurrent = 90;
    foreach (Component item in items) {
      item.tag = Tags.Pickupable;
      item.gameObject.AddComponent<SphereCollider>().isTrigger = true;
      Level.Touch(level.ship, item);
    }
    level.Play(0.02f);
    Assert.Equal("Credits: 25", level.hud.creditsText.text);
    Assert.Equal(100, level.hud.healthSlider.value);
    Assert.Equal("5 / 10", level.hud.cargoText.text);
    Assert.All(items, item => Assert.False(item));
    Assert.Equal(3, GameObject.FindGameObjectsWithTag("Effect").Length);
  }

  [Fact]
  public void AFullHoldRefusesOreAndTheOreStays() {
    Level level = Scene.Started();
    MineResource tooMuch = Scene.Ore(1);
    // After the first two ores the hold reads 10 / 10, so the size-1 ore is refused and is still
    // alive.
    foreach (MineResource ore in new[] { Scene.Ore(4), Scene.Ore(6), tooMuch }) {
      Level.Touch(level.ship, ore);
    }
    level.Play(0.02f);
    Assert.Equal("10 / 10", level.hud.cargoText.text);
    Assert.True(tooMuch);
  }

  [Fact]
  public void AVendorTradesWithTheShipAsItsBuyer() {
    Level level = Scene.Started();
    BuyerInteractionDelegate buyer = level.ship.GetComponent<BuyerInteractionDelegate>();
    buyer.AddCredits(100);
    buyer.RemoveCredits(30);
    Assert.Equal("Credits: 70", level.hud.creditsText.text);
    level.ship.hullHealthCurrent = 60;
    // Credits go 100 − 30 = 70 and the hull 60 + 20 = 80, and a Level2 upgrade raises the weapon's
    // damage to 30, against 20 at Level1.
    buyer.FixHull(20);
    Assert.Equal(80, level.hud.healthSlider.value);
    buyer.UpgradeWeapon(UpgradeLevel.Level2);
    Assert.Equal(30, level.ship.weapon.Damage);
    Assert.Same(level.ship.gameObject, buyer.GetBuyerGameObject());

    Weapon sold = WeaponFactory.GetWeapon(Weapons.GetWeaponDescriptor(WeaponId.CannonMarkez1), new GameObject("Vendor"));
    // A weapon handed over as goods becomes the ship's Fire2 weapon and fires from the same
    // shotSpawn.
    buyer.TransferGoodsToBuyer(sold);
    Input.SetButton("Fire2", true);
    level.Play(0.02f);
    GameObject bolt = GameObject.FindWithTag(Tags.WeaponFire);
    Assert.Same(sold, bolt.GetComponent<WeaponFireDamage>().weapon);
    Assert.Equal(level.ship.shotSpawn.position, bolt.transform.position);
  }
}
