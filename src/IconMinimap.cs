using System;
using UnityEngine;

/// <summary>
/// Attach this script to an object to make it show up on a minimap.
/// Displays a sprite vertically so that it *can* be captured by a top-down camera facing DOWN (-y)
/// A game object using this script will get a canvas with a sprite that is aligned with the prefab itself and facing an intended direction to show a shape in the minimap.
/// </summary>
public class IconMinimap : MonoBehaviour {

  public GameObject spritePrefab;

  private Camera minimapCamera;
  private GameObject icon;
  private Transform iconTransform;

	private void Start () {
    icon = Instantiate(spritePrefab);
    // Because GetComponentInChildren includes the object itself, this is the icon root's own
    // Transform.
    iconTransform = icon.GetComponentInChildren<Transform>();
    ObjectUtils.SetParentForMinimap(icon);
    // if this breaks, this minimap feature breaks as well
    var cams = Camera.allCameras;
    // Matched by object name only, so renaming the camera in the scene breaks every minimap icon.
    minimapCamera = Array.Find(cams, cam => cam.name == "MinimapCamera"); // Not checking for targetDisplay = 1
    if (!minimapCamera) {
      // Pauses the editor before the exception, so the missing camera is noticed right away.
      Debug.Break();
      throw new UnityException("must have a MinimapCamera");
    }
    // it is imperative to set a world camera to ensure the sprite renderer appear in view (otherwise will appear nowhere)
    Canvas canvas = icon.GetComponentInParent<Canvas>();
    // Without a world camera the canvas does not draw the sprite on the minimap.
    canvas.worldCamera = minimapCamera;
	}

  private void Update () {
    if (icon) {
      // Only the position is copied; the icon keeps its own rotation so that it still faces the
      // minimap camera.
      iconTransform.position = transform.position; // update the position of the sprite to mirror the parent tracked game object
    }
  } // Update() 

  private void OnDestroy() {
    if (icon) {
      // The icon is parented elsewhere, so it would outlive this object without this call.
      Destroy(icon);
    }
  } // OnDestroy()

} // class IconMinimap
