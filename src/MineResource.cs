/*
 * An ore pickup whose type and size come from its MineResourceDescriptor. The factory or Start
 * supplies that descriptor, and collecting it spawns an effect and destroys the object.
 */
using UnityEngine;

public class MineResource : MonoBehaviour, Descriptorable<MineResourceDescriptor>, Pickupable {

  private MineResourceDescriptor descriptor;

  public GameObject pickupEffect;

  /** Implement Pickupable via descriptor */
  public PickupableType PickupableType {
    get {
      return descriptor.PickupableType;
    }
  }

  /// <summary>
  /// Size via descriptor
  /// </summary>
  public int Size {
    get {
      return descriptor.Size;
    }        
  }

  void Start() {
    // The size-1 fallback is used only when no descriptor was set, so one passed to SetDescriptor
    // right after instantiation, before Start runs, is kept.
    if (descriptor == null) {
      descriptor = new MineResourceDescriptor(1);
    }
  }

  public void SetDescriptor(MineResourceDescriptor descriptor) {
    this.descriptor = descriptor;
  }

  public MineResourceDescriptor GetDescriptor() {
    return descriptor;
  }

  public void PickedUp() {
    Instantiate(pickupEffect, transform.position, transform.rotation);
    Destroy(gameObject);
  }

  void OnDestroy() {
    descriptor = null;
  }

}
