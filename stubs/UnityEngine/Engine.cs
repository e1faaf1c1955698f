// Stand-in for the Unity engine (not the engine itself): the player loop, time, input and logging.
// Engine, Input.SetButton, Input.SetAxis and Input.mousePosition's setter are the host's side, for the start and the tests.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

  public static class Engine {
    internal static readonly List<GameObject> scene = new List<GameObject>();
    internal static readonly List<GameObject> dying = new List<GameObject>();
    static readonly List<(MonoBehaviour owner, IEnumerator routine, float until)> routines = new List<(MonoBehaviour, IEnumerator, float)>();

    // The components of type T on the objects in the scene.
    internal static IEnumerable<T> Live<T>() => scene.SelectMany(g => g.components).OfType<T>();

    // Empties the scene, the clock and the input, for a new level.
    public static void Reset() {
      scene.ForEach(g => g.destroyed = true);
      scene.Clear();
      dying.Clear();
      routines.Clear();
      Time.time = 0;
      Input.Reset();
    }

    // Takes an object and its children out of the scene, as a template for Instantiate.
    public static GameObject Prefab(GameObject template) {
      scene.Remove(template);
      template.transform.children.ForEach(child => Prefab(child.gameObject));
      return template;
    }

    // Plays one frame: Start where due, FixedUpdate and the physics step, Update, coroutines, then destruction.
    public static void Frame() {
      Time.time += Time.deltaTime;
      List<MonoBehaviour> behaviours = Live<MonoBehaviour>().Where(b => b.enabled).ToList();
      foreach (MonoBehaviour behaviour in behaviours.Where(b => !b.started)) {
        behaviour.started = true;
        behaviour.Call("Start");
      }
      behaviours.ForEach(b => b.Call("FixedUpdate"));
      foreach (Rigidbody body in Live<Rigidbody>().ToList()) {
        body.position += body.velocity * Time.deltaTime;
      }
      behaviours.ForEach(b => b.Call("Update"));
      foreach (var waiting in routines.Where(r => Time.time >= r.until).ToList()) {
        routines.Remove(waiting);
        if (waiting.owner) Resume(waiting.owner, waiting.routine);
      }
      while (dying.Count > 0) {
        GameObject g = dying[0];
        dying.RemoveAt(0);
        Kill(g);
      }
    }

    internal static void Resume(MonoBehaviour owner, IEnumerator routine) {
      if (routine.MoveNext()) {
        routines.Add((owner, routine, Time.time + (routine.Current is WaitForSeconds wait ? wait.seconds : Time.deltaTime)));
      }
    }

    static void Kill(GameObject g) {
      if (g.destroyed) return;
      g.transform.children.ToList().ForEach(child => Kill(child.gameObject));
      g.components.OfType<MonoBehaviour>().ToList().ForEach(b => b.Call("OnDestroy"));
      g.destroyed = true;
      g.transform.Attach(null);
      scene.Remove(g);
    }
  }

  public static class Time {
    public static float time { get; internal set; }
    public static float deltaTime => 0.02f;
    public static float timeScale = 1;
  }

  public static class Input {
    static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
    public static Vector3 mousePosition;
    public static bool GetButton(string buttonName) => GetAxis(buttonName) != 0;
    public static float GetAxis(string axisName) => axes.GetValueOrDefault(axisName);
    public static void SetButton(string buttonName, bool down) => axes[buttonName] = down ? 1 : 0;
    public static void SetAxis(string axisName, float value) => axes[axisName] = value;

    internal static void Reset() {
      axes.Clear();
      mousePosition = Vector3.zero;
    }
  }

  public static class Debug {
    public static void Log(object message) => System.Console.Error.WriteLine(message);
    // Pauses the editor; there is none here.
    public static void Break() { }
  }

  public class WaitForSeconds {
    internal readonly float seconds;
    public WaitForSeconds(float seconds) { this.seconds = seconds; }
  }

  public class UnityException : System.Exception {
    public UnityException(string message) : base(message) { }
  }
}
