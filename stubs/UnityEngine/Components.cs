// Stand-in for the Unity engine (not the engine itself): cameras, physics, sound, lines, meshes and canvases.
using System.Linq;

namespace UnityEngine {

  // A plain orthographic camera looking along its forward.
  public class Camera : Behaviour {
    public float orthographicSize = 5;
    /// <summary>
    /// Fixed at 800 by 600 here; Unity reports the real size of the camera's target.
    /// </summary>
    public int pixelWidth = 800, pixelHeight = 600;
    public static Camera main => allCameras.FirstOrDefault(c => c.tag == "MainCamera");
    public static Camera[] allCameras => Engine.Live<Camera>().Where(c => c.enabled).ToArray();
    float pixelsPerUnit => pixelHeight / (2 * orthographicSize);

    public Vector3 WorldToScreenPoint(Vector3 position) {
      Vector3 local = transform.InverseTransformPoint(position);
      return new Vector3(local.x * pixelsPerUnit + pixelWidth / 2f, local.y * pixelsPerUnit + pixelHeight / 2f, local.z);
    }

    public Ray ScreenPointToRay(Vector3 position) {
      Vector3 local = new Vector3((position.x - pixelWidth / 2f) / pixelsPerUnit, (position.y - pixelHeight / 2f) / pixelsPerUnit, 0);
      return new Ray(transform.TransformPoint(local), transform.forward);
    }
  }

  public class Rigidbody : Component {
    public float mass = 1;
    public Vector3 velocity, angularVelocity;
    public Vector3 position { get => transform.position; set => transform.position = value; }
    public Quaternion rotation { get => transform.rotation; set => transform.rotation = value; }
    // A force over the fixed step.
    public void AddForce(Vector3 force) => velocity += force / mass * Time.deltaTime;
    public void MoveRotation(Quaternion rot) => rotation = rot;
  }

  // Contacts are delivered by the host with SendMessage; no overlaps are detected.
  public class Collider : Component {
    public bool isTrigger;
  }

  public class SphereCollider : Collider { }

  public class Collision {
    public Collider collider;
    public Vector3 relativeVelocity;
    public GameObject gameObject => collider.gameObject;
    public Rigidbody rigidbody => collider.GetComponent<Rigidbody>();
  }

  public class AudioSource : Behaviour {
    public bool isPlaying { get; private set; }
    /// <summary>
    /// Only sets a flag; Unity also plays the clip and clears isPlaying when it ends, which never
    /// happens here.
    /// </summary>
    public void Play() => isPlaying = true;
    public void Stop() => isPlaying = false;
  }

  public class LineRenderer : Behaviour {
    public readonly Vector3[] positions = new Vector3[2];
    public void SetPosition(int index, Vector3 position) => positions[index] = position;
  }

  public class Mesh {
    public Vector3[] vertices;
  }

  public class MeshFilter : Component {
    public Mesh mesh;
  }

  public class Canvas : Behaviour {
    public Camera worldCamera;
  }
}
