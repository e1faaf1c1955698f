using UnityEngine;

/// <summary>
/// A weapon on a ship, or loose in space to be picked up: fires bolts from its spawn point no faster
/// than its descriptor allows.
/// </summary>
public class Weapon : MonoBehaviour, Descriptorable<WeaponDescriptor>, Pickupable {

  public GameObject Owner { get; set; }

  private WeaponDescriptor descriptor;
  private Transform projectileSpawn;
  private UpgradeLevel upgradeLevel;
  private float nextShotTime;

  public PickupableType PickupableType {
    get {
      return global::PickupableType.Weapon;
    }
  }

  /// <summary>
  /// The damage of one bolt at the current upgrade level.
  /// </summary>
  public float Damage {
    get {
      return descriptor.Damage * (1 + (int)upgradeLevel);
    }
  }

  public void SetDescriptor(WeaponDescriptor descriptor) {
    this.descriptor = descriptor;
  }

  public WeaponDescriptor GetDescriptor() {
    return descriptor;
  }

  public void SetProjectileSpawn(Transform projectileSpawn) {
    this.projectileSpawn = projectileSpawn;
  } // SetProjectileSpawn()

  public void SetUpgradeLevel(UpgradeLevel level) {
    upgradeLevel = level;
  } // SetUpgradeLevel()

  public void Shoot() {
    if (Time.time < nextShotTime) {
      return;
    }
    nextShotTime = Time.time + descriptor.TimeBetweenShots;
    GameObject bolt = new GameObject("Bolt");
    bolt.tag = Tags.WeaponFire;
    bolt.transform.position = projectileSpawn.position;
    bolt.transform.rotation = projectileSpawn.rotation;
    bolt.AddComponent<SphereCollider>().isTrigger = true;
    bolt.AddComponent<Rigidbody>().velocity = projectileSpawn.forward * descriptor.BoltSpeed;
    bolt.AddComponent<WeaponFireDamage>().weapon = this;
  } // Shoot()

  public void PickedUp() {
    Destroy(gameObject);
  }
}
