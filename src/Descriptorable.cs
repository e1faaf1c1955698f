/// <summary>
/// An object that carries a descriptor of what it is.
/// </summary>
public interface Descriptorable<T> where T : Descriptor {

  T GetDescriptor();
}
