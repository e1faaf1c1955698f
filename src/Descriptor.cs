/// <summary>
/// The kind of the classes that describe a good (ore, weapon) apart from the object that carries it.
/// </summary>
public interface Descriptor {
}
