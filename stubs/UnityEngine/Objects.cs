// Stand-in for the Unity engine (not the engine itself): objects, components and transforms.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

  public class Object {
    public virtual string name { get; set; }
    internal bool destroyed;
    internal virtual bool Alive => !destroyed;
    public static implicit operator bool(Object o) => o != null && o.Alive;

    // A clone of the object, its components and children, live in the scene.
    public static GameObject Instantiate(GameObject original) {
      GameObject copy = new GameObject(original.name + "(Clone)") { tag = original.tag };
      Transform from = original.transform, to = copy.transform;
      to.localPosition = from.localPosition;
      to.localRotation = from.localRotation;
      to.localScale = from.localScale;
      foreach (Component c in original.components.Where(c => c != from)) {
        // Fields are copied shallowly, so a reference to another part of the original still points
        // there; Unity retargets references within the cloned hierarchy to the clone.
        copy.components.Add(c.Copy(copy));
      }
      foreach (Transform child in from.children) {
        Instantiate(child.gameObject).transform.Attach(to);
      }
      return copy;
    }

    public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation) {
      GameObject copy = Instantiate(original);
      copy.transform.position = position;
      copy.transform.rotation = rotation;
      return copy;
    }

    // At the end of the frame, with its children.
    public static void Destroy(GameObject obj) => Engine.dying.Add(obj);

    public static T FindObjectOfType<T>() where T : Object => Engine.Live<T>().FirstOrDefault();
  }

  public class GameObject : Object {
    public string tag = "Untagged";
    public readonly Transform transform;
    internal readonly List<Component> components = new List<Component>();

    public GameObject(string name = "GameObject") {
      this.name = name;
      transform = AddComponent<Transform>();
      Engine.scene.Add(this);
    }

    public T AddComponent<T>() where T : Component, new() {
      // No Awake or OnEnable runs here, nor later in the frame loop, unlike Unity, which calls
      // them as the component is added.
      T component = new T { gameObject = this };
      components.Add(component);
      return component;
    }

    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

    public T GetComponentInChildren<T>() {
      T found = GetComponent<T>();
      foreach (Transform child in transform.children) {
        if (found == null) found = child.gameObject.GetComponentInChildren<T>();
      }
      return found;
    }

    public T GetComponentInParent<T>() {
      T found = GetComponent<T>();
      return found != null || !transform.parent ? found : transform.parent.gameObject.GetComponentInParent<T>();
    }

    // Calls the method of that name, private ones included, on each of its scripts.
    public void SendMessage(string methodName, object value = null) {
      foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToList()) {
        behaviour.Call(methodName, value);
      }
    }

    public static GameObject Find(string name) => Engine.scene.FirstOrDefault(g => g.name == name);
    /// <summary>
    /// A tag that is not defined gives null here, unlike Unity, which throws UnityException for it.
    /// </summary>
    public static GameObject FindWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();
    public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.scene.Where(g => g.tag == tag).ToArray();
  }

  public class Component : Object {
    public GameObject gameObject { get; internal set; }
    public Transform transform => gameObject.transform;
    public string tag { get => gameObject.tag; set => gameObject.tag = value; }
    public override string name { get => gameObject.name; set => gameObject.name = value; }
    internal override bool Alive => gameObject.Alive;
    public T GetComponent<T>() => gameObject.GetComponent<T>();
    public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
    public T GetComponentInParent<T>() => gameObject.GetComponentInParent<T>();

    internal virtual Component Copy(GameObject owner) {
      Component copy = (Component)MemberwiseClone();
      copy.gameObject = owner;
      return copy;
    }
  }

  public class Behaviour : Component {
    public bool enabled = true;
  }

  public class MonoBehaviour : Behaviour {
    internal bool started;

    internal override Component Copy(GameObject owner) {
      MonoBehaviour copy = (MonoBehaviour)base.Copy(owner);
      copy.started = false;
      return copy;
    }

    public void StartCoroutine(IEnumerator routine) => Engine.Resume(this, routine);

    internal void Call(string methodName, object value = null) {
      MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
      method?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, method.GetParameters().Length == 0 ? null : new[] { value }, null);
    }
  }

  // A child keeps its pose relative to its parent.
  public class Transform : Component {
    Transform parentTransform;
    internal readonly List<Transform> children = new List<Transform>();
    public Vector3 localPosition;
    public Quaternion localRotation = Quaternion.identity;
    public Vector3 localScale = Vector3.one;

    Vector3 lossyScale => parent ? Vector3.Scale(parent.lossyScale, localScale) : localScale;

    public Vector3 position {
      get => parent ? parent.TransformPoint(localPosition) : localPosition;
      set => localPosition = parent ? parent.InverseTransformPoint(value) : value;
    }

    public Quaternion rotation {
      get => parent ? parent.rotation * localRotation : localRotation;
      set => localRotation = parent ? Quaternion.Inverse(parent.rotation) * value.unit : value.unit;
    }

    public Vector3 forward => rotation * Vector3.forward;
    public Vector3 right => rotation * Vector3.right;
    public int childCount => children.Count;
    public Transform GetChild(int index) => children[index];

    public Vector3 TransformPoint(Vector3 point) => position + rotation * Vector3.Scale(lossyScale, point);

    public Vector3 InverseTransformPoint(Vector3 point) {
      Vector3 scale = lossyScale;
      return Vector3.Scale(new Vector3(1 / scale.x, 1 / scale.y, 1 / scale.z), Quaternion.Inverse(rotation) * (point - position));
    }

    // Setting a parent keeps the world pose.
    public Transform parent {
      get => parentTransform;
      set {
        Vector3 p = position;
        Quaternion r = rotation;
        Attach(value);
        position = p;
        rotation = r;
      }
    }

    internal void Attach(Transform newParent) {
      parentTransform?.children.Remove(this);
      parentTransform = newParent;
      newParent?.children.Add(this);
    }
  }

  /// <summary>
  /// Here a separate component; in Unity RectTransform derives from Transform and takes the place
  /// of a UI object's Transform.
  /// </summary>
  public class RectTransform : Component {
    public Vector2 anchoredPosition;
  }
}
