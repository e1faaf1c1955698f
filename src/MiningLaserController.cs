/*
 * While Jump is held, this fires a mining laser at the mineable whose trigger the ship is inside.
 * Trigger enter and exit set and clear currentMineable. Update advances two timers, redraws the
 * beam to the target's nearest vertex, and calls Mineable.Mine up to mineFrequency times per
 * second. Releasing Jump stops the sound and hides the beam.
 */
using UnityEngine;

public class MiningLaserController : MonoBehaviour {

  private Mineable currentMineable;
  private LineRenderer miningLaserLine;
  private AudioSource laserSound;

  private float effectsTimer = 0f;
  private float mineTimer = 0f;

  public float minePower = 1f;
  public int mineFrequency = 5;

  private float timeBetweenEffects = 0.05f;
  private float effectsDisplayTime = 0.25f;
  private float mineCallsTime;
  
  void Start() {
    miningLaserLine = GetComponent<LineRenderer>();
    // With the default of 5, Mine runs at most every 0.2 s. A frequency of 0 makes this float
    // division infinite, so Mine never fires.
    mineCallsTime = 1.0f / mineFrequency;
    laserSound = GetComponent<AudioSource>();
  }

  void Update() {
    effectsTimer += Time.deltaTime;
    mineTimer += Time.deltaTime;

    if (Input.GetButton("Jump")) {
      // With no mineable, the target is the laser's own position; Mine then resets its timer but
      // mines nothing.
      Vector3 mineTarget = transform.position;
      if (currentMineable) {
        if (!laserSound.isPlaying) {
          laserSound.Play();
        }
        mineTarget = currentMineable.GetNearestMinePoint(transform.position);
      }
      if (effectsTimer >= timeBetweenEffects && (Time.timeScale != 0)) {
        MineEffects();
      }
      if (mineTimer >= mineCallsTime) {
        Mine(mineTarget);
      }
    } else {
      if (laserSound.isPlaying) {
        laserSound.Stop();
      }
      StopMineEffects();
    }

    // This hides the beam once effectsTimer passes 0.05 × 0.25 = 0.0125 s after the last redraw,
    // so each redraw shows for about one frame at 60 fps.
    if (effectsTimer >= timeBetweenEffects * effectsDisplayTime) {
      StopMineEffects();
    }
  }

  private void OnTriggerEnter(Collider other) {
    if (other.tag == Tags.SpaceDebris) {
      CheckMineableEntered(other.gameObject);
    }
  }

  private void OnTriggerExit(Collider other) {
    if (other.tag == Tags.SpaceDebris) { // SpaceDebris, Sphere, Capsule, Mine
      ObjectUtils.LogCollider(this, other, "MiningLaserController OnTriggerExit");
      CheckMineableExit(other.gameObject);
    }
  }

  public void CheckMineableEntered(GameObject gameObject) {
    Mineable mineable = gameObject.GetComponent<Mineable>();
    if (mineable) {
      Debug.Log("entered mineable: " + mineable.gameObject.name);
      currentMineable = mineable;
    }
  }

  public void CheckMineableExit(GameObject gameObject) {
    // when a mineable goes away, make sure we don't have a handle
    Mineable mineable = gameObject.GetComponent<Mineable>();
    // This clears the target only when the exiting object is the current one, so leaving an older
    // mineable keeps the newer target.
    if (mineable && mineable == currentMineable) {
      Debug.Log("mineable set to null");
      currentMineable = null; // get rid of this bad boy because we are too far from it to use it now
    }
  }

  private void MineEffects() {
    // mine then start mining process -> play laser effect
    if (currentMineable) {
      effectsTimer = 0;
      miningLaserLine.enabled = true;

      miningLaserLine.SetPosition(0, transform.position);
      miningLaserLine.SetPosition(1, currentMineable.GetNearestMinePoint(transform.position));
    } else {
      StopMineEffects();
    }
  }

  private void Mine(Vector3 mineableHitPoint) {
    mineTimer = 0;
    if (currentMineable) {
      currentMineable.Mine(minePower, mineableHitPoint, transform.position);
    }
  }

  private void StopMineEffects() {
    miningLaserLine.enabled = false;
  }

}
