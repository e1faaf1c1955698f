using UnityEngine;

/// <summary>
/// Credits left behind by a kill.
/// </summary>
public class KillToken : MonoBehaviour, Pickupable {

  public int value;
  public GameObject pickupEffect;

  public PickupableType PickupableType {
    get {
      return global::PickupableType.Credits;
    }
  }

  public void PickedUp() {
    Instantiate(pickupEffect, transform.position, transform.rotation);
    Destroy(gameObject);
  }
}
