/*
 * Scales a text mesh from pixelSize, then sets the character size and font size so that text units
 * match screen pixels for the current camera.
 */
using UnityEngine;

public class PixelPerfectText : MyMgr {
	public float pixelSize = 8f;
    
	void Start() {
		float scale = 0.0062f/4 * pixelSize;
        this.transform.localScale = new Vector3(scale, scale, 1);

		// resize reads the scale set just above, so it must run after it.
		resize();
	}
	void Update() {
	}

	void resize() {
		float pixelHeight = Camera.main.pixelHeight;
		float sizeCamera = Camera.main.orthographicSize;

        // The camera covers twice its orthographic size over pixelHeight pixels, so this is world
        // units per screen pixel.
        float characterSize = sizeCamera*2 / pixelHeight;
		float height = 64f;

        // Dividing by the larger scale axis cancels the transform scale, and the font size then
        // gives a 64-pixel glyph height.
        textMesh.characterSize = characterSize / Mathf.Max(
			this.transform.localScale.x, this.transform.localScale.y);
        textMesh.fontSize = (int)Mathf.Round(height / textMesh.characterSize);
	}

    public void Set(string text) {
        this.textMesh.text = text;
    }
}
