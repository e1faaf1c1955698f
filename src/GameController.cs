/// <summary>
/// The scene's one game controller: shows the end of the game on the HUD.
/// </summary>
public class GameController : Singleton<GameController> {

  public void Killed() {
    ObjectUtils.GetController<HudController>(Tags.Hud).ShowGameOverMessage();
  } // Killed()
}
