using UnityEngine;

/// <summary>
/// Boundary for movement, on x and y plane limiting player to a "world space".
/// </summary>
[System.Serializable]
public class Boundary {
  /// <summary>
  /// Set in the inspector.
  /// </summary>
  public float xMin, xMax, zMin, zMax;
}

/// <summary>
/// Control the lifecyle of the player as well as the general movement and shooting.
/// </summary>
public class PlayerController : MonoBehaviour, BuyerInteractionDelegate {

  public float speed;
  public float tilt;
  public float turnSmoothing = 50.0f;
  public float velocityBleed = 0.95f;
  public Boundary boundary;

  public float hullHealth = 100.0f;
  public Transform shotSpawn;
  public Weapon weapon;
  public Weapon weapon2; // left shift button

  public float hullHealthCurrent;

  public GameObject playerExplosion;
  public GameObject hitExplosion;

  private GameController gameController;
  private HudController hudController;
  
  private Vector3 movement;

  public int credits;

  private float lastYawTime = -99999f;

  /// <summary>
  /// Get the game controller reference
  /// </summary>
  void Start() {
    hullHealthCurrent = hullHealth;
    // The HUD must exist before Credits is set below, since the setter writes to it.
    gameController = Singleton<GameController>.Instance;
    hudController = ObjectUtils.GetController<HudController>(Tags.Hud);
    hudController.SetHealth(hullHealthCurrent);
    // once the component is available, set it
    CargoHold cargoHold = GetComponentInChildren<CargoHold>();
    // The HUD shows cargo changes through the listener once the hold is connected.
    if (cargoHold) cargoHold.Listener = hudController;

    // Any weapon assigned in the inspector is replaced by the default cannon.
    weapon = WeaponFactory.GetWeapon(Weapons.GetWeaponDescriptor(WeaponId.CannonMarkez1), gameObject);
    weapon.SetProjectileSpawn(shotSpawn);
    weapon.Owner = gameObject;

    // Goes through the setter only to push the inspector value to the HUD.
    Credits = credits; // updates the credit count on the hud
  } // Start()

  /// <summary>
  /// Gets the Fire1 Button input to shoot.
  /// </summary>
  void Update() {
    // Note: left mouse is Fire1
    if (Input.GetButton("Fire1")) {
      weapon.Shoot();
    }
    // Note: shift key is Fire2
    if (Input.GetButton("Fire2") && weapon2 != null) {
      // The secondary weapon is optional and comes from a shop or SetWeapon2.
      weapon2.Shoot();
    }
  } // Update()

  /// <summary>
  /// Gets the horizontal and vertical from "Horizontal" and "Verical" to determine movement.
  /// Move() handles movement logic.
  /// </summary>
  void FixedUpdate() {
    // axis, 0, -1 or 1, discrete depending on how the input is given
    float moveHorizontal = Input.GetAxis("Horizontal");
    float moveVertical = Input.GetAxis("Vertical");
    float yaw = Input.GetAxis("Yaw");

    Move(moveHorizontal, moveVertical);
    
    // Mouse aim sets the rotation first, and yaw is then applied on top.
    RotateByUserPoint();
    YawRotate(yaw);
    CalmAngularSpinning();
    // These corrections run last, after movement and rotation, to pull the ship back onto the y =
    // 0 plane and upright.
    FixYMovement();
    FixXZRotation();

  } // FixedUpdate()

  /// <summary>
  /// Keeps the translational rotation x and z at 0.
  /// </summary>
  private void FixXZRotation() {
    Vector3 rotation = GetComponent<Rigidbody>().rotation.eulerAngles;
    // Euler angles are given from 0 to 360, so a small negative tilt shows up as about 355 and
    // also passes this check.
    if (Mathf.Abs(rotation.x) > 5 || Mathf.Abs(rotation.z) > 5) {
      Quaternion originZRotation = Quaternion.Euler(0, rotation.y, 0);
      // Eases back at half of deltaTime per step, so it corrects slowly rather than snapping.
      Quaternion toRotation = Quaternion.Lerp(GetComponent<Rigidbody>().rotation, originZRotation, 0.5f * Time.deltaTime);
      GetComponent<Rigidbody>().MoveRotation(toRotation);
    }
  } // FixXZRotation()

  /// <summary>
  /// Ensures that the y axis will always be 0.
  /// </summary>
  private void FixYMovement() {
    // A dead zone of 0.1 avoids correcting every step; beyond it, 20% of the offset is removed per
    // physics step.
    if (GetComponent<Rigidbody>().position.y < -0.1f || GetComponent<Rigidbody>().position.y > 0.1f) {
      GetComponent<Rigidbody>().position = Vector3.Lerp(GetComponent<Rigidbody>().position, new Vector3(GetComponent<Rigidbody>().position.x, 0f, GetComponent<Rigidbody>().position.z), 0.2f);
    }
  } // FixYMovement()

  /// <summary>
  /// Reduce the angular velocity over time to give it a sense of sliding in space.
  /// </summary>
  private void CalmAngularSpinning() {
    // Lerping toward zero by deltaTime removes about 2% per step at 50 Hz.
    GetComponent<Rigidbody>().angularVelocity = Vector3.Lerp(GetComponent<Rigidbody>().angularVelocity, Vector3.zero, Time.deltaTime);
  } // CalmAngularSpinning()

  private void Move(float h, float v) {
    Vector3 movement = new Vector3(h, 0.0f, v);
    GetComponent<Rigidbody>().AddForce(movement * speed);
    // apply some counter force to prevent sliding in space forever
    GetComponent<Rigidbody>().velocity = GetComponent<Rigidbody>().velocity * velocityBleed; // multiplying bleeds some velocity away over time slowly
  } // Move()

  private void RotateByUserPoint() {
    Plane plane = new Plane(Vector3.up, transform.position);
    Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);

    float rayDistance = 0f;
    float rotateSpeed = 10.0f;

    // Raycast fails when the ray is parallel to or points away from the plane; the rotation is
    // then left as it is.
    if (plane.Raycast(ray, out rayDistance)) {
      Vector3 mousePoint = ray.GetPoint(rayDistance);
      // Turns the gun of the player to the mouse
      Quaternion targetRotation = Quaternion.LookRotation(mousePoint - transform.position);
      transform.rotation = Quaternion.Slerp(transform.rotation, targetRotation, rotateSpeed * Time.deltaTime);
    }
  } // RotateByUserPoint()

  /// <summary>
  /// Rotate yaw according to the user, based on the A and E keys.
  /// </summary>
  /// <param name="rotate">Amount to rotate the yaw by (e.g. -1, 0 for no input, 1, etc).</param>
  private void YawRotate(float rotate) {
    float rotateSpeed = 200.0f;
    // Skipped on zero input so that lastYawTime only marks real yaw.
    if (rotate != 0) { // stop unecessary muwhahaha, changes the rotation and the last yaw time
      // rotate the player towards the intended dir
      Vector3 rotateBy = new Vector3(0, rotate * rotateSpeed, 0);
      Quaternion yawStep = Quaternion.Euler(rotateBy * Time.deltaTime); // convert to quaternion
      GetComponent<Rigidbody>().MoveRotation(GetComponent<Rigidbody>().rotation * yawStep); // apply to rigidbody instead, so that collisions can have an impact
      // Remember last rotation amount to determine later if the ship went backwards (e.g support visual juice of rotation)
      lastYawTime = Time.time;
    }
  }

  /// <summary>
  /// Rotate the ship model based on moving forward, back and so on based on dot product of movement input and facing forward.
  /// Theoretically could support moving sideways too...
  /// + the space wars juice to rotate Z when the player rotates on y (yaw axis) while moving...
  /// </summary>
  /// <param name="horizontal">A or D key movement  (-1, 0, 1)</param>
  /// <param name="vertical">W or S key movement (-1, 0, 1)</param>
  /// <param name="strafing"></param>
  private void RotatingTowardsMovement(float horizontal, float vertical, bool strafing) {
    if (!strafing) {
      if (horizontal != 0 || vertical != 0) {  // if no movement was commanded, no rotation to do too
        // Movement-based turning is suppressed for 1.5 s after the last yaw.
        if (Time.time - lastYawTime >= 1.5) { // if we yawed (rotated), do not use the horizontal/vertical movement to rotate in space
          // determines the dir
          Vector3 dir = new Vector3(horizontal, 0, vertical);
          if (dir != Vector3.zero) {
            // below is desired dir
            float forwardStrafe = Vector3.Dot(dir.normalized, transform.right.normalized);
            float rotateAmount = 20f;
            Quaternion strafeRoll = Quaternion.Euler(0, 0, -forwardStrafe * rotateAmount);
            // DO NOT UTILIZE THE Y AXIS (it will not be "0" and create near-zero but non-zero sliding)
            Quaternion intendedDir = Quaternion.LookRotation(dir, Vector3.up);
            intendedDir *= strafeRoll;
            // Use spherical interpolation to make a less robotic style of rotation
            Quaternion toRotation = Quaternion.Lerp(GetComponent<Rigidbody>().rotation, intendedDir, turnSmoothing * Time.deltaTime);
            GetComponent<Rigidbody>().MoveRotation(toRotation);
          }
        }
      }
    }
  } // RotatingTowardsMovement()

  /// <summary>
  /// Ensures that the other game object was not a boundary or proximity collider.
  /// When the collider was not either of those, assume it is a player-hitting object.
  /// Update the damage dealt to the player with damage dealt by the weapon's fire.
  /// </summary>
  /// <param name="other">The colliding object (could be the player as well).</param>
  void OnTriggerEnter(Collider other) {
    // These are trigger volumes with no damage meaning, so they are ignored before any tag
    // handling.
    if (other.tag == Tags.Boundary || other.tag == Tags.Proximity || other.tag == Tags.EnemySpawnPoints || other.tag == Tags.EnemyInternals || other.tag == Tags.ShopStation) {
      return; // do not assist with boundary check or internals of enemies
    }
    if (other.tag == Tags.WeaponFire) {
      ObjectUtils.LogCollider(this, other, "weap hit player");
      WeaponFireDamage weaponFireDamage = other.gameObject.GetComponent<WeaponFireDamage>();
      // Shots fired from turrets never harm the player.
      if (weaponFireDamage.weapon.Owner.tag == Tags.Turret) {
        Debug.Log("shot by turret!");
        return; // nvm, turrets cannot damage player, it is just an arm of the player to shoot bullets (could protect the player from stuff if they acted like bullet mattah)
      }

      // Knockback is the projectile's velocity times its mass, and it is applied as a force.
      GetComponent<Rigidbody>().AddForce(other.gameObject.GetComponent<Rigidbody>().velocity * other.gameObject.GetComponent<Rigidbody>().mass);

      UpdateDamage(weaponFireDamage, other.GetComponent<Rigidbody>().position);

      // Called after the damage is applied; what it does to the projectile is decided by
      // WeaponFireDamage.
      weaponFireDamage.Impacted(gameObject);

      GameObject exp = Instantiate(hitExplosion, Vector3.Lerp(transform.position, other.transform.position, 0.5f), other.transform.rotation);
      ObjectUtils.SetParentForExplosions(exp);
    } else if (other.tag == Tags.Pickupable) {
      // Assumes every object tagged as pickupable carries a Pickupable component.
      PickupItems(other.gameObject.GetComponent<Pickupable>());
    } else {
      ObjectUtils.LogCollider(this, other, "PlayerController not anticipated");
    }
  } // OnTriggerEnter()

  /// <summary>
  /// Utilize the Pickupable interface to allow some object to be collected.
  /// Invoke that object to "know" it was picked up.
  /// </summary>
  /// <param name="pickupable"></param>
  private bool PickupItems(Pickupable pickupable) {
    Debug.Log("pickup");
    bool pickedUp = false;
    switch (pickupable.PickupableType) {
      case PickupableType.Credits:
        Debug.Log("creditss");
        // Assumes that the Credits type is only reported by KillToken.
        KillToken killToken = pickupable as KillToken;
        AddCredits(killToken.value);
        pickedUp = true;
        break;
      case PickupableType.MineResource:
        CargoHold cargoHold = GetComponentInChildren<CargoHold>();
        if (cargoHold) {
          Descriptorable<MineResourceDescriptor> mineResourceDescriptorable = pickupable as Descriptorable<MineResourceDescriptor>;
          // When the hold is full or missing, nothing is picked up and the item stays in the
          // world.
          if (cargoHold.CanStore(mineResourceDescriptorable.GetDescriptor())) {
            cargoHold.Store(mineResourceDescriptorable.GetDescriptor());
            pickedUp = true;
          }
        }
        break;
      case PickupableType.Weapon:
        Debug.Log("PICKUP Weapon NOT IMPLEMENTED YET");
        CargoHold cargoHoldWpn = GetComponentInChildren<CargoHold>();
        Descriptorable<WeaponDescriptor> weaponDescriptorable = pickupable as Descriptorable<WeaponDescriptor>;
        if (cargoHoldWpn && cargoHoldWpn.CanStore(weaponDescriptorable.GetDescriptor())) {
          cargoHoldWpn.Store(weaponDescriptorable.GetDescriptor());
          pickedUp = true;
        }
        break;
      case PickupableType.HullRepair:
        Debug.Log("hull");
        HullRepair hullRepair = pickupable as HullRepair;
        FixHull(hullRepair.value);
        pickedUp = true;
        break;
    }
    // PickedUp usually destroys the item, so it runs only after the item has been stored.
    if (pickedUp) {
      pickupable.PickedUp();
    }
    return pickedUp;
  } // PickupItems()

  /// <summary>
  /// Pass a damage value and position so that we can spawn an explosion at 0 health.
  /// </summary>
  /// <param name="weaponFireDamage">Damage received from a weapon's fire.</param>
  private void UpdateDamage(WeaponFireDamage weaponFireDamage, Vector3 position) {
    UpdateDamage(weaponFireDamage.GetDamage(), position);
  } // UpdateDamage()

  private void UpdateDamage(float damage, Vector3 position) {
    bool wasAlive = hullHealthCurrent > 0;
    hullHealthCurrent -= damage;
    hudController.SetHealth(hullHealthCurrent);
    // Only the hit that takes the hull to zero kills, so later hits in the same frame don't.
    if (wasAlive && hullHealthCurrent <= 0) {
      GameObject exp = Instantiate(playerExplosion, position, Quaternion.identity);
      ObjectUtils.SetParentForExplosions(exp);
      gameController.Killed();
      // Destroying the ship also ends its HUD updates.
      Destroy(gameObject); // Destroy our Player because it's hullHealth hit 0 
    }
  } // UpdateDamage()

  void OnCollisionEnter(Collision collision) {
    float damage = CollisionUtils.CalculateDamageFromCollision(collision);
    // Collision damage always counts, including from asteroids and enemies.
    UpdateDamage(damage, transform.position); // ignore collision spot, just spawn where at
  } // OnCollisionEnter()

  public void AddCredits(int amount) {
    Credits += amount;
  } // AddCredits()

  public int Credits {
    get { return credits; }
    private set {
      credits = value;
      hudController.SetCredits(credits);
    }
  } // Credits

  public void RemoveCredits(int amount) {
    // No lower bound, so credits can go negative.
    Credits -= amount;
  } // RemoveCredits()

  /// <summary>
  /// Transfer a component, to allow the player to obtain an upgrade from a vendor (weapon, cargo hold, etc)
  /// </summary>
  /// <param name="c">The component to transfer.</param>
  public void TransferGoodsToBuyer(Component c) {
    // A bought weapon always goes to the secondary slot.
    if (c is Weapon) {
      weapon2 = c as Weapon;
      weapon2.SetProjectileSpawn(shotSpawn);
    }
  } // TransferGoodsToBuyer()

  public void TransferGoodsFromBuyer(Component c) {

  } // TransferGoodsFromBuyer()

  public void SetWeapon2(Weapon weapon) {
    this.weapon2 = weapon;
    weapon2.SetProjectileSpawn(shotSpawn);
  } // SetWeapon2()

  public void UpgradeWeapon(UpgradeLevel level) {
    weapon.SetUpgradeLevel(level);
  } // UpgradeWeapon()

  public void FixHull(int hullPoints) {
    hullHealthCurrent += hullPoints;
    if (hullHealthCurrent > hullHealth) {
      hullHealthCurrent = hullHealth;
    }
    hudController.SetHealth(hullHealthCurrent);
  } // FixHull()

  public GameObject GetBuyerGameObject() {
    return gameObject;
  } // GetBuyerGameObject()
  
}
