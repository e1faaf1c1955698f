/// <summary>
/// Something the player collects by flying into it.
/// </summary>
public interface Pickupable {

  PickupableType PickupableType { get; }

  /// <summary>
  /// Tells the item it was collected, so that it can spawn its effect and go away.
  /// </summary>
  void PickedUp();
}
