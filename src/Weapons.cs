using System.Collections.Generic;

/// <summary>
/// The table of the weapons there are.
/// </summary>
public static class Weapons {

  private static readonly Dictionary<WeaponId, WeaponDescriptor> descriptors = new Dictionary<WeaponId, WeaponDescriptor> {
    { WeaponId.CannonMarkez1, new WeaponDescriptor(10f, 0.25f, 20f, 2) }
  };

  public static WeaponDescriptor GetWeaponDescriptor(WeaponId id) {
    return descriptors[id];
  } // GetWeaponDescriptor()
}
