/// <summary>
/// Kinds of pickup; KillToken reports Credits and a loose Weapon reports Weapon.
/// </summary>
public enum PickupableType {
  Credits,
  MineResource,
  Weapon,
  HullRepair
}
