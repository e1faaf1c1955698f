/*
 * Builds a level, steps it with Level.Play and reads back the UI set by the HUD, the minimap icons
 * and the floating health bar. HUD values change only after a step of play, while HUD and bar
 * methods called directly take effect at once.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class HudTests {

  [Fact]
  public void TheWristHudShowsTheShipAndTheGame() {
    Level level = Level.Build();
    level.ship.credits = 40;
    // Credits set before the first step show once the step has run; the hull starts at 100, and an
    // empty hold shows no cargo text.
    level.Play(0.02f);
    HudController hud = level.hud;
    Assert.Equal("Credits: 40", hud.creditsText.text);
    Assert.Equal(100, hud.healthSlider.value);
    Assert.Equal(string.Empty, hud.cargoText.text);
    Assert.Same(hud, level.cargoHold.Listener);
    hud.SetScore(12);
    // Lives are written into restartText, the same Text that ShowRestartMessage later overwrites.
    hud.SetLivesRemaining(2);
    Assert.Equal(("Score: 12", "Lives: 2"), (hud.scoreText.text, hud.restartText.text));
    hud.ShowKilled();
    hud.ShowRestartMessage();
    Assert.Equal(("Killed", "Press 'R' to Restart"), (hud.gameOverText.text, hud.restartText.text));
    hud.HideKilled();
    Assert.Equal(string.Empty, hud.gameOverText.text);
  }

  [Fact]
  public void TheHealthSliderTurnsRedAt15AndYellowAt40() {
    Level level = Scene.Started();
    Color own = level.hud.healthSliderImage.color;
    // Red ends at 15 and yellow at 40: 16 is already yellow, and above 40 the image goes back to
    // its starting colour.
    foreach ((float health, Color color) in new[] { (15f, Color.red), (16f, Color.yellow), (40f, Color.yellow), (41f, own) }) {
      level.hud.SetHealth(health);
      Assert.Equal(color, level.hud.healthSliderImage.color);
    }
  }

  [Fact]
  public void MinimapIconsFollowTheirObjectsAndGoWithThem() {
    Level level = Level.Build();
    // The asteroid reuses the ship's icon prefab, so after one step there are two icons, and the
    // ship's comes first.
    level.asteroid.gameObject.AddComponent<IconMinimapSaved>().canvasPrefab = level.ship.GetComponent<IconMinimap>().spritePrefab;
    level.Play(0.02f);
    Transform icons = GameObject.Find("MinimapIcons").transform;
    Assert.Equal(2, icons.childCount);
    Assert.Equal("MinimapCamera", icons.GetChild(0).GetComponent<Canvas>().worldCamera.name);
    Assert.Equal("MinimapCamera", icons.GetChild(1).GetComponent<Canvas>().worldCamera.name);
    level.ship.transform.position = new Vector3(5, 0, 5);
    level.Play(0.02f);
    Assert.Equal(level.ship.transform.position, icons.GetChild(0).position);
    Assert.Equal(level.asteroid.transform.position, icons.GetChild(1).position);
    // Once the ship is destroyed, its icon is gone after the next step.
    Object.Destroy(level.ship.gameObject);
    level.Play(0.02f);
    Assert.Equal(1, icons.childCount);
  }

  [Fact]
  public void IconMinimapRefusesToStartWithoutAMinimapCamera() {
    Level level = Level.Build();
    GameObject.Find("MinimapCamera").GetComponent<Camera>().enabled = false;
    // With the minimap camera disabled, starting the icons throws.
    Assert.Throws<UnityException>(() => level.Play(0.02f));
  }

  /// <summary>
  /// Builds a HealthCanvas with a RectTransform and Slider and DamageText children, turns it into a
  /// prefab and puts the bar on the asteroid; its clone is found as HealthCanvas(Clone).
  /// </summary>
  private static HealthDisplayBarOldDelete Bar(Level level) {
    Canvas canvas = Level.Add<Canvas>("HealthCanvas");
    canvas.gameObject.AddComponent<RectTransform>();
    Level.Add<Slider>("Slider", canvas.gameObject);
    Level.Add<Text>("DamageText", canvas.gameObject);
    HealthDisplayBarOldDelete bar = level.asteroid.gameObject.AddComponent<HealthDisplayBarOldDelete>();
    bar.canvasPrefab = Engine.Prefab(canvas.gameObject);
    return bar;
  }

  [Fact]
  public void TheHealthBarFollowsItsObjectAndShowsHits() {
    Level level = Scene.Started();
    HealthDisplayBarOldDelete bar = Bar(level);
    // Before the bar has started: retried until it is ready.
    bar.InitHealth(50);
    level.Play(0.3f);
    GameObject canvas = GameObject.Find("HealthCanvas(Clone)");
    Slider slider = canvas.GetComponentInChildren<Slider>();
    Assert.Equal((50, 50), (slider.maxValue, slider.value));
    Vector3 screen = level.mainCamera.WorldToScreenPoint(level.asteroid.transform.position);
    Vector2 onScreen = canvas.GetComponent<RectTransform>().anchoredPosition;
    // The canvas sits at the asteroid's screen point as the main camera sees it.
    Assert.Equal((screen.x, screen.y), (onScreen.x, onScreen.y));
    bar.UpdateHealthBarAndHitDamage(30, 4, 1);
    Text text = canvas.GetComponentInChildren<Text>();
    // A hit with last argument 1 shows the damage to two decimals at size 72 in white, and the
    // text is cleared 1.6 s later.
    Assert.Equal((30, "4.00", 72, Color.white), (slider.value, text.text, text.fontSize, text.color));
    level.Play(1.6f);
    Assert.Equal(string.Empty, text.text);
    Object.Destroy(level.asteroid.transform.parent.gameObject);
    level.Play(0.02f);
    Assert.False(canvas);
  }

  [Fact]
  public void ACriticalHitShowsLargeYellowTextThatAnOlderHitDoesNotClear() {
    Level level = Scene.Started();
    HealthDisplayBarOldDelete bar = Bar(level);
    level.Play(0.02f);
    Text text = GameObject.Find("HealthCanvas(Clone)").GetComponentInChildren<Text>();
    bar.DisplayHitDamage(4, 1);
    level.Play(1);
    // A hit with last argument 2 shows larger yellow text at t = 1; at t = 1.6 the first hit's
    // clear leaves it alone, and only at t = 2.6 is it gone.
    bar.DisplayHitDamage(9, 2);
    Assert.Equal(("9.00", 120, Color.yellow), (text.text, text.fontSize, text.color));
    level.Play(0.6f);
    Assert.Equal("9.00", text.text);
    level.Play(1);
    Assert.Equal(string.Empty, text.text);
  }
}
