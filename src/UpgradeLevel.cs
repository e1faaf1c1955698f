/// <summary>
/// A weapon's upgrade; each level adds the weapon's base damage once more.
/// </summary>
public enum UpgradeLevel {
  Level0,
  Level1,
  Level2,
  Level3
}
