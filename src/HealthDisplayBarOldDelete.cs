using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// This is an obsolete script that
/// came with the asset that was used for health bar display, but I never used.
/// Duplicate function of HealthDisplayBar.cs
/// </summary>
public class HealthDisplayBarOldDelete : MonoBehaviour {

  /// <summary>
  /// Added to the tracked object's world position before projecting, so the bar can sit above or
  /// beside it.
  /// </summary>
  public Vector3 offset = new Vector3(0.0f, 0.0f, 0.0f);
  public GameObject canvasPrefab;

  private Slider slider;
  private GameObject canvas;
  private Text damageText;
	// Use this for initialization
	private void Start () {
    canvas = Instantiate(canvasPrefab);
    // anchor stuff to the canvas instance.
    ObjectUtils.SetParentForHealthUi(canvas);
    slider = canvas.GetComponentInChildren<Slider>();
    damageText = canvas.GetComponentInChildren<Text>();
	} // Start()
	
	// Update is called once per frame
	private void Update () {
    if (canvas) {
      RectTransform rect = canvas.GetComponent<RectTransform>();
      // Converted to screen pixels each frame so the overlay canvas follows the object as it or
      // the camera moves.
      Vector3 screenPosition = Camera.main.WorldToScreenPoint(transform.position + offset);
      rect.anchoredPosition = new Vector2(screenPosition.x, screenPosition.y);
    }
	} // Update()

  public void InitHealth(float startHealth) {
    // Until Start has run there is no slider, so the call is retried after a short wait instead of
    // failing.
    if (!slider) {
      // this can happen when this health display has just been attached to the parent
      // object, we don't have a handle on the slider UI component yet (no time to do 'Start()')
      StartCoroutine(InitHealthLater(startHealth));
    } else {
      slider.maxValue = startHealth;
      slider.value = startHealth;
    }
  } // InitHealth()

  private IEnumerator InitHealthLater(float startHealth) {
    // Waits 0.1 seconds, which gives Start time to run; if the slider is still missing, this
    // retries again.
    yield return new WaitForSeconds(0.1f);
    InitHealth(startHealth);
  } // InitHealthLater()

  public void UpdateHealthBar(float health) {
    // Assumes Start has already run; before that the slider is null.
    slider.value = health;
  } // UpdateHealthBar()

  public void UpdateHealthBarAndHitDamage(float health, float damage, float randomCritDamage) {
    UpdateHealthBar(health);
    DisplayHitDamage(damage, randomCritDamage);
  } // UpdateHealthBarAndHitDamage()

	public void DisplayHitDamage(float damage, float randomCritDamage) {
    StartCoroutine(DisplayHitDamage(damage, randomCritDamage, 1.5f));
	} // DisplayHitDamage()

  private IEnumerator DisplayHitDamage(float damage, float randomCritDamage, float seconds) {
    string damageStr = damage.ToString("F2");
    // A multiplier above 1 counts as a critical hit and gets larger yellow text.
    if (randomCritDamage > 1) {
      damageText.fontSize = 120;
      damageText.color = Color.yellow;
    } else {
      damageText.color = Color.white;
      damageText.fontSize = 72;
    }
    damageText.text = damageStr;
    yield return new WaitForSeconds(seconds);
    // Only clears its own text; a newer hit that wrote different text within the 1.5 seconds stays
    // on screen.
    if (damageText.text == damageStr) {
      damageText.text = string.Empty;
    }
  } // DisplayHitDamage()

  private void OnDestroy() {
    Debug.Log("HealthDisplayBar Script was destroyed");
    if (canvas) {
      // The canvas lives under a separate UI parent, so it has to be destroyed along with this
      // object.
      Destroy(canvas);
    }
  } // OnDestroy()
}
