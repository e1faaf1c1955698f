using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// A ship's hold: keeps goods up to its capacity and tells its listener what it holds.
/// </summary>
public class CargoHold : MonoBehaviour {

  /// <summary>
  /// Set in the inspector.
  /// </summary>
  public int capacity = 10;

  private List<CargoStorable> cargo = new List<CargoStorable>();

  public CargoHoldListener Listener { get; set; }

  private int Used {
    get { return cargo.Sum(item => item.Size); }
  }

  public bool CanStore(CargoStorable item) {
    return Used + item.Size <= capacity;
  } // CanStore()

  public void Store(CargoStorable item) {
    cargo.Add(item);
    if (Listener != null) {
      Listener.SetCargo(Used, capacity);
    }
  } // Store()
}
