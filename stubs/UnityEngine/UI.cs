// Stand-in for the Unity engine (not the engine itself): the UI components that the HUD and bars set.
namespace UnityEngine.UI {

  public class Slider : Behaviour {
    public float minValue, maxValue = 1;
    float current;
    public float value { get => current; set => current = Mathf.Clamp(value, minValue, maxValue); }
  }

  public class Text : Behaviour {
    public string text = string.Empty;
    public int fontSize = 14;
    public Color color = Color.white;
  }

  public class Image : Behaviour {
    public Color color = Color.white;
  }
}
