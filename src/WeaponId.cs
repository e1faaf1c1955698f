/// <summary>
/// Keys the Weapons table, which holds CannonMarkez1 only.
/// </summary>
public enum WeaponId {
  CannonMarkez1
}
