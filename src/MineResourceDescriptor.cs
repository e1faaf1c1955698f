/*
 * Plain data for ore: a size fixed once in the constructor, always reported as the MineResource
 * pickup type.
 */
using UnityEngine;

public class MineResourceDescriptor : Descriptor, CargoStorable, Pickupable {

  public MineResourceDescriptor(int size) {
    Size = size;
  }

  public int Size {
    get;
    private set;
  }

  public PickupableType PickupableType {
    get {
      return global::PickupableType.MineResource;
    }
  }

  public void PickedUp() {
    Debug.Log("EVER GET HERE???? picked up descriptor");

  }

}
