/*
 * Holds the jump button while the laser touches an asteroid, then checks how much is mined, which
 * pieces break off and when mining stops.
 */
using UnityEngine;
using Xunit;

public class MiningTests {

  [Fact]
  public void HoldingJumpMinesTheAsteroidInsideTheLaser() {
    Level level = Scene.Started();
    Level.Touch(level.laser, level.asteroid);
    Input.SetButton("Jump", true);
    level.Play(1);
    // The asteroid's vertex nearest to the laser.
    Assert.Equal(new Vector3(0, 0, 3), level.laser.GetComponent<LineRenderer>().positions[1]);
    Assert.True(level.laser.GetComponent<AudioSource>().isPlaying);
    Assert.True(level.asteroid.GetComponent<AudioSource>().isPlaying);
    // About five calls a second, each taking power 1 × difficulty 0.5.
    float left = level.asteroid.mineableResourcesAmount;
    Assert.InRange(left, 97.5f, 98f);
    Transform pieces = ObjectUtils.GetParentForAsteroids().transform;
    MineResource ore = pieces.GetComponentInChildren<MineResource>();
    // Each broken-off ore has a size from 1 to 4 and uses the level's pickup effect, and every
    // piece is scaled between 0.1 and 2.
    Assert.InRange(ore.GetDescriptor().Size, 1, 4);
    Assert.Same(level.effect, ore.pickupEffect);
    Assert.True(pieces.childCount > 1);
    for (int i = 0; i < pieces.childCount; i++) {
      Assert.InRange(pieces.GetChild(i).localScale.x, 0.1f, 2f);
    }

    // Leaving the asteroid's own collider ends mining, so another second with jump held takes
    // nothing.
    level.laser.gameObject.SendMessage("OnTriggerExit", level.asteroid.GetComponent<Collider>());
    level.Play(1);
    Assert.Equal(left, level.asteroid.mineableResourcesAmount);
  }

  [Fact]
  public void AnEmptyAsteroidIsNoLongerMined() {
    Level level = Scene.Started();
    level.asteroid.mineableResourcesAmount = 0.5f;
    Level.Touch(level.laser, level.asteroid);
    Input.SetButton("Jump", true);
    // One call takes the last 0.5, and after that no further pieces break off.
    level.Play(0.3f);
    int pieces = ObjectUtils.GetParentForAsteroids().transform.childCount;
    level.Play(1);
    Assert.Equal(0, level.asteroid.mineableResourcesAmount);
    Assert.Equal(pieces, ObjectUtils.GetParentForAsteroids().transform.childCount);
  }

  [Fact]
  public void LeavingAnotherAsteroidKeepsTheTarget() {
    Level level = Scene.Started();
    Mineable other = Level.Add<Mineable>("OtherSurface");
    other.gameObject.AddComponent<SphereCollider>();
    other.tag = Tags.SpaceDebris;
    Level.Touch(level.laser, level.asteroid);
    // Leaving a different debris collider keeps the laser on its target, which then loses the
    // usual amount.
    level.laser.gameObject.SendMessage("OnTriggerExit", other.GetComponent<Collider>());
    Input.SetButton("Jump", true);
    level.Play(1);
    Assert.InRange(level.asteroid.mineableResourcesAmount, 97.5f, 98f);
  }
}
