/*
 * Runs once at start and moves the object horizontally so that the sprite's half-width, converted
 * to screen pixels, fits inside the right screen edge, keeping its y and z.
 */
using UnityEngine;

public class AlignToRight : MyMono {
	 void Start() {
		Bounds bounds = spriteRenderer.sprite.bounds;
		float zoom = Camera.main.GetComponent<PixelPerfect>().zoom;
		// Half-width in units, times 100 and times zoom, gives screen pixels; for example, extents
		// 0.5 at zoom 2 gives 100 pixels.
		float localMargin = zoom * bounds.extents.x * 100;
		float x = Screen.width - localMargin;
		Vector3 world = screenToWorld(x, Screen.height * 0.5f, 0);
		world.z = this.transform.position.z;
        world.y = this.transform.position.y;
		this.transform.position = world;
	}
	
	void Update() {
	}
}
