using UnityEngine;

/// <summary>
/// A component the scene holds once; Instance finds it on first use.
/// </summary>
public class Singleton<T> : MonoBehaviour where T : MonoBehaviour {

  private static T instance;

  public static T Instance {
    get {
      if (!instance) {
        instance = FindObjectOfType<T>();
      }
      return instance;
    }
  } // Instance
}
