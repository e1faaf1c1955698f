using UnityEngine;

/// <summary>
/// What a vendor may do with a buyer.
/// </summary>
public interface BuyerInteractionDelegate {

  void AddCredits(int amount);

  void RemoveCredits(int amount);

  void TransferGoodsToBuyer(Component c);

  void FixHull(int hullPoints);

  void UpgradeWeapon(UpgradeLevel level);

  GameObject GetBuyerGameObject();
}
