using UnityEngine;
using Xunit;

// The engine stand-in holds one scene at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the example's level for a test, as the engine starts a scene.
/// </summary>
public static class Scene {

  public static Level Started() {
    Level level = Level.Build();
    level.Play(0.02f);
    return level;
  }

  public static MineResource Ore(int size) {
    return MineResourceFactory.CreateMineResource(new MineResourceDescriptor(size), ObjectUtils.GetParentForAsteroids());
  }

  public static void Collide(Level level, Vector3 relativeVelocity, Rigidbody other = null) {
    Collider collider = (other ? other.gameObject : new GameObject("Wall")).AddComponent<SphereCollider>();
    level.ship.gameObject.SendMessage("OnCollisionEnter", new Collision { collider = collider, relativeVelocity = relativeVelocity });
  }
}
