/*
 * A hull-repair pickup: when collected, it spawns its pickup effect where it sits and destroys its
 * own object.
 */
using UnityEngine;

public class HullRepair : MonoBehaviour, Pickupable {

  public int value;
  public GameObject pickupEffect;

  public PickupableType PickupableType {
    get {
      return global::PickupableType.HullRepair;
    }
  }

  public void PickedUp() {
    Instantiate(pickupEffect, transform.position, transform.rotation);
    Destroy(gameObject);
  }
}
