/*
 * Builds ore pickups from the prefab held by the most recently started factory component. The
 * static calls rely on that Start having run first; otherwise instance is null.
 */
using UnityEngine;

public class MineResourceFactory : MonoBehaviour {

  protected static MineResourceFactory instance;

  public GameObject mineResourcesPrefab;

  void Start() {
    instance = this;
  }

  public static MineResource CreateMineResource(MineResourceDescriptor descriptor, GameObject parent) {
    GameObject mr = CreateMineResourceGameObject(parent);

    MineResource mineResource = mr.GetComponent<MineResource>();
    mineResource.SetDescriptor(descriptor);

    return mineResource;
  }

  private static GameObject CreateMineResourceGameObject(GameObject parent) {
    GameObject mr = Instantiate(instance.mineResourcesPrefab);
    // Setting the parent keeps the world position, so callers move the pickup into place
    // afterwards.
    mr.transform.parent = parent.transform;
    return mr;
  }
}
