using UnityEngine;

/// <summary>
/// Keeps spawned objects under a holder of their kind, finds controllers by tag and logs contacts.
/// </summary>
public static class ObjectUtils {

  public static void SetParentForHealthUi(GameObject g) {
    g.transform.parent = GetHolder("HealthUi").transform;
  } // SetParentForHealthUi()

  public static void SetParentForMinimap(GameObject g) {
    g.transform.parent = GetHolder("MinimapIcons").transform;
  } // SetParentForMinimap()

  public static void SetParentForAsteroids(GameObject g) {
    g.transform.parent = GetParentForAsteroids().transform;
  } // SetParentForAsteroids()

  public static void SetParentForExplosions(GameObject g) {
    g.transform.parent = GetHolder("Explosions").transform;
  } // SetParentForExplosions()

  public static GameObject GetParentForAsteroids() {
    return GetHolder("Asteroids");
  } // GetParentForAsteroids()

  /// <summary>
  /// The holder of that name in the scene, made on first use.
  /// </summary>
  private static GameObject GetHolder(string name) {
    GameObject holder = GameObject.Find(name);
    if (!holder) {
      holder = new GameObject(name);
    }
    return holder;
  } // GetHolder()

  public static T GetController<T>(string tag) {
    return GameObject.FindWithTag(tag).GetComponent<T>();
  } // GetController()

  public static void LogCollider(Component self, Collider collider, string message) {
    Debug.Log(message + ": " + self.name + " / " + collider.name);
  } // LogCollider()
}
