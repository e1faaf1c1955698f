/// <summary>
/// Told by a cargo hold each time what it holds changes.
/// </summary>
public interface CargoHoldListener {

  void SetCargo(int used, int capacity);
}
