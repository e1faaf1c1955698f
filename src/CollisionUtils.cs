using UnityEngine;

public static class CollisionUtils {

  /// <summary>
  /// The damage of an impact: the relative speed, times the other body's mass where it has a Rigidbody.
  /// </summary>
  public static float CalculateDamageFromCollision(Collision collision) {
    float damage = collision.relativeVelocity.magnitude;
    if (collision.rigidbody) {
      damage *= collision.rigidbody.mass;
    }
    return damage;
  } // CalculateDamageFromCollision()
}
