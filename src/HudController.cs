using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Implements updates to the wrist HUD sent from elsewhere.
/// </summary>
public class HudController : MonoBehaviour, CargoHoldListener {
  
  public Text scoreText;
  public Text restartText;
  public Text gameOverText;
  public Text creditsText;
  public Text cargoText;
  public Slider healthSlider;
  public Image healthSliderImage;

  private Color originalSliderColor;

  void Start() {
    restartText.text = string.Empty;
    gameOverText.text = string.Empty;
    creditsText.text = "Credits: 0";
    cargoText.text = string.Empty;
    originalSliderColor = healthSliderImage.color;
  } // Start()

  /// <summary>
  /// Restart does the same thing as Start, so just call Start.
  /// </summary>
  void Restart() {
    // Clears the messages and resets credits text to 0, and also captures the slider colour again.
    Start();
  } // Restart()

  public void SetScore(int score) {
    scoreText.text = "Score: " + score;
  } // SetScore()

  public void ShowGameOverMessage() {
    gameOverText.text = "Game Over!";
  } // ShowGameOverMessage()

  public void SetGameOver(string message) {
    gameOverText.text = message;
  } // SetGameOver()

  public void ShowRestartMessage() {
    restartText.text = "Press 'R' to Restart";
  } // ShowRestartMessage()

  public void SetRestart(string message) {
    restartText.text = message;
  } // SetRestart()

  public void ShowKilled() {
    gameOverText.text = "Killed";
  } // ShowKilled()

  public void HideKilled() {
    gameOverText.text = string.Empty;
  } // HideKilled()

  public void SetLivesRemaining(int lives) {
    restartText.text = "Lives: " + lives;
  } // SetLivesRemaining()

  public void SetHealth(float health) {
    healthSlider.value = health;
    // The thresholds are absolute hull points, which suit the default 100-point hull.
    if (health <= 15) {
      healthSliderImage.color = Color.red;
    } else if (health <= 40) {
      healthSliderImage.color = Color.yellow;
    } else {
      healthSliderImage.color = originalSliderColor;
    }
  } // SetHealth()

  public void SetCredits(int credits) {
    creditsText.text = "Credits: " + credits.ToString();
  } // SetCredits()

  public void SetCargo(int used, int capacity) {
    cargoText.text = used.ToString() + " / " + capacity.ToString();
  } // SetCargo()

} // class HudController
