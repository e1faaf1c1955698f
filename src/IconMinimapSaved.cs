using System;
using UnityEngine;

/// <summary>
/// Note: is not used, but actually works!
/// Attach this script to an object to make it show up on a minimap.
/// Displays a sprite vertically so that it *can* be seen by a top-down camera facing DOWN (-y)
/// A game object using this script will get a canvas with a sprite that is aligned with the prefab itself and facing an intended direction to show a shape in the minimap.
/// </summary>
public class IconMinimapSaved : MonoBehaviour {

  public GameObject canvasPrefab;
  public Camera minimapCamera;

  private GameObject canvas;

	private void Start () {
    canvas = Instantiate(canvasPrefab);
    ObjectUtils.SetParentForMinimap(canvas);
    // if this breaks, this minimap feature breaks as well
    var cams = Camera.allCameras;
    // Overwrites any camera assigned in the inspector; if none is found, the world camera is set
    // to null.
    minimapCamera = Array.Find(cams, cam => cam.name == "MinimapCamera"); // Not checking for targetDisplay = 1
    Debug.Log("got minimap cam");
    // it is imperative to set a world camera to ensure the sprite renderer appear in view (otherwise will appear nowhere)
    Canvas c = canvas.GetComponent<Canvas>();
    c.worldCamera = minimapCamera;
	} // Start()

	private void Update () {
    if (canvas) {
      // update the position of the new game object spawned to match the location of the tracked game object
      Transform t = canvas.GetComponentInChildren<Transform>();
      t.position = transform.position;
    }
	} // Update()
}
