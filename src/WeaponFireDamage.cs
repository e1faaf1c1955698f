using UnityEngine;

/// <summary>
/// Carried by a bolt: the weapon that fired it, and what the bolt does when it hits.
/// </summary>
public class WeaponFireDamage : MonoBehaviour {

  public Weapon weapon;

  public float GetDamage() {
    return weapon.Damage;
  } // GetDamage()

  public void Impacted(GameObject hit) {
    Destroy(gameObject);
  } // Impacted()
}
