using UnityEngine;

public class Mineable : MonoBehaviour {

  private AudioSource miningSound;
  
  public float mineableResourcesAmount = 100;
  public float mineDifficulty = 0.5f;
  public float shardScaleMin = 0.1f;
  public float shardScaleMax = 2f;
  public float forceMin = 100;
  public float forceMax = 1000f;
  public int asteroidsMin;
  public int asteroidsMax = 4;
  public float asteroidDirectionRandRange = 0.5f;

  public GameObject asteroidPrefab;
  public GameObject orePrefab;

  private void Start() {
    miningSound = GetComponent<AudioSource>();
  }

  public void Mine(float power, Vector3 mineableHitPoint, Vector3 miningLaserOrigin) {
    // Once the resources reach zero, further calls only log; the amount can dip below zero by one
    // last hit.
    if (mineableResourcesAmount <= 0) {
      Debug.Log("out of mining resources");
    } else {
      if (!miningSound.isPlaying) {
        miningSound.Play();
      }
      // For example, power 1 at difficulty 0.5 removes 0.5, so 100 resources last 200 mining
      // calls.
      mineableResourcesAmount -= power * mineDifficulty;
      // instantiate asteroids
      // offset from the mining hit to make asteroids more visible, save the original middle to spawn the pickupable
      Vector3 hitPointY0 = mineableHitPoint - (mineableHitPoint - miningLaserOrigin) * 0.01f;  // might unoffset too much if the mining laser arrives from different dir (e.g. under player)
      // Flattened to y = 0, the play plane that the ship is also held to.
      hitPointY0 = new Vector3(hitPointY0.x, 0, hitPointY0.z);
      // The integer Random.Range excludes the maximum, so with the defaults it spawns 0 to 3
      // shards.
      int spawnAsteroids = Random.Range(asteroidsMin, asteroidsMax);
      for (int i = 0; i < spawnAsteroids; i++) {
        float scaleMultiplyBy = Random.Range(shardScaleMin, shardScaleMax);
        GameObject asteroidShard = Instantiate(asteroidPrefab, hitPointY0, new Quaternion());
        ObjectUtils.SetParentForAsteroids(asteroidShard);
        Vector3 scale = asteroidShard.transform.localScale;
        // The shard's scale is the prefab's scale times a factor between shardScaleMin and
        // shardScaleMax.
        asteroidShard.transform.localScale = new Vector3(scale.x * scaleMultiplyBy, scale.y * scaleMultiplyBy, scale.z * scaleMultiplyBy);
        Rigidbody rb = asteroidShard.GetComponent<Rigidbody>();
        Vector3 direction = (miningLaserOrigin - mineableHitPoint).normalized;  // note: flipped, from mineable pt to laser origin
        float randRange = asteroidDirectionRandRange;
        // Each component is jittered by plus or minus the range and left unnormalized, so the push
        // strength varies by direction.
        direction = new Vector3(Random.Range(direction.x - randRange, direction.x + randRange), 0, Random.Range(direction.z - randRange, direction.z + randRange));
        rb.AddForce(direction * Random.Range(forceMin, forceMax));
      }

      // About a 10% chance per mining call to drop ore.
      if (Random.value > .9f) {
        Debug.Log("ORE!");
        // Size is 1 to 4, because the upper bound is exclusive.
        MineResourceDescriptor ore = new MineResourceDescriptor(Random.Range(1, 5));
        MineResource mineResource = MineResourceFactory.CreateMineResource(ore, ObjectUtils.GetParentForAsteroids());
        GameObject orePickup = mineResource.gameObject;
        orePickup.transform.position = hitPointY0;
        Rigidbody rb = orePickup.GetComponent<Rigidbody>();
        Vector3 direction = (miningLaserOrigin - mineableHitPoint).normalized;  // note: flipped, from mineable pt to laser origin
        float randRange = asteroidDirectionRandRange;
        direction = new Vector3(Random.Range(direction.x - randRange, direction.x + randRange), 0, Random.Range(direction.z - randRange, direction.z + randRange));
        rb.AddForce(direction * Random.Range(forceMin, forceMax));
      }
    }
  }

  /// <summary>
  /// Assumes that the surface collider of a mineable has parent, and that the transform parent has the mineable.
  /// </summary>
  public Transform GetTransformForSurfaceCollider() {
    // Relies on this component sitting on a child of the asteroid root.
    return transform.parent.transform;
  } // GetTransformForSurfaceCollider()

  /// <summary>
  /// Get the nearest mineable game object's nearest mine point to this point.
  /// </summary>
  /// <param name="nearTo">Point to evaluate how near a nearest mine point can be made.</param>
  /// <returns>The nearest mine point of this mineable to the given point.</returns>
  public Vector3 GetNearestMinePoint(Vector3 nearTo) {
    // Moved into local space because mesh vertices are local; the result is converted back at the
    // end.
    nearTo = transform.InverseTransformPoint(nearTo);
    GameObject g = transform.parent.gameObject;
    // Reading .mesh creates a per-object copy of the mesh on first access.
    Mesh mesh = g.GetComponentInChildren<MeshFilter>().mesh;
    float minDistSq = Mathf.Infinity;
    Vector3 nearestVertex = Vector3.zero;
    // A linear scan over all vertices on every call, and this runs several times per frame while
    // the laser is held.
    foreach (Vector3 v in mesh.vertices) {
      Vector3 diff = nearTo - v;
      float distSq = diff.sqrMagnitude;
      if (distSq < minDistSq) {
        minDistSq = distSq;
        nearestVertex = v;
      }
    }
    return transform.TransformPoint(nearestVertex);
  }

} // class Mineable
