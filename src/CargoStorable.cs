/// <summary>
/// A good that takes Size units of room in a cargo hold.
/// </summary>
public interface CargoStorable {

  int Size { get; }
}
