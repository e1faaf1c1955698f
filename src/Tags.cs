/// <summary>
/// The tag names given to objects in the editor and compared by the scripts.
/// </summary>
public static class Tags {
  public const string Hud = "Hud";
  public const string Boundary = "Boundary";
  public const string Proximity = "Proximity";
  public const string EnemySpawnPoints = "EnemySpawnPoints";
  public const string EnemyInternals = "EnemyInternals";
  public const string ShopStation = "ShopStation";
  public const string WeaponFire = "WeaponFire";
  public const string Turret = "Turret";
  public const string Pickupable = "Pickupable";
  public const string SpaceDebris = "SpaceDebris";
} // class Tags
