using UnityEngine;

public static class WeaponFactory {

  /// <summary>
  /// Adds a weapon of that kind to the game object.
  /// </summary>
  public static Weapon GetWeapon(WeaponDescriptor descriptor, GameObject gameObject) {
    Weapon weapon = gameObject.AddComponent<Weapon>();
    weapon.SetDescriptor(descriptor);
    return weapon;
  } // GetWeapon()
}
