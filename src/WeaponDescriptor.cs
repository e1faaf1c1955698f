/// <summary>
/// What a kind of weapon does, and the room it takes in a hold.
/// </summary>
public class WeaponDescriptor : Descriptor, CargoStorable {

  public WeaponDescriptor(float damage, float timeBetweenShots, float boltSpeed, int size) {
    Damage = damage;
    TimeBetweenShots = timeBetweenShots;
    BoltSpeed = boltSpeed;
    Size = size;
  }

  public float Damage {
    get;
    private set;
  }

  public float TimeBetweenShots {
    get;
    private set;
  }

  public float BoltSpeed {
    get;
    private set;
  }

  public int Size {
    get;
    private set;
  }
}
