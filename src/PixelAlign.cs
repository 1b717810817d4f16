/*
 * Places an object on a screen position snapped down to a multiple of the camera zoom and converts
 * it back to world space, keeping z. ORIGINAL snaps the object's current world position. PIXELS
 * multiplies the offsets by zoom. VIEWPORT treats the offsets as fractions of the screen. It runs
 * once in Awake and can be called again through UpdatePosition.
 */
using UnityEngine;

public class PixelAlign : MyMgr {
    public enum Metrics { ORIGINAL, PIXELS, VIEWPORT };

    public Metrics metrics;
    private int posX, posY;

    public Vector2 position = new Vector2(0f, 0f);

    public void UpdatePosition(float offsetX, float offsetY) {
        float planeX = 0f, planeY = 0f;

        if (this.metrics == Metrics.ORIGINAL) {
            Vector3 screenPos = Camera.main.WorldToScreenPoint(new Vector3(offsetX, offsetY));
            // Subtracting the remainder rounds down to a multiple of zoom; screen x 101.5 at zoom
            // 2 becomes 100.
            planeX = screenPos.x - screenPos.x % this.pixelPerfect.zoom;
            planeY = screenPos.y - screenPos.y % this.pixelPerfect.zoom;
        } else if (this.metrics == Metrics.PIXELS) {
            planeX = this.pixelPerfect.zoom * offsetX;
            planeY = this.pixelPerfect.zoom * offsetY;
        }
        else if (this.metrics == Metrics.VIEWPORT) {
            int pixX = Mathf.RoundToInt(Screen.width * offsetX);
            int pixY = Mathf.RoundToInt(Screen.height * offsetY);
            // A screen width of 1000 with offset 0.5 gives 500; at zoom 3 this becomes 498.
            planeX = pixX - pixX % this.pixelPerfect.zoom;
            planeY = pixY - pixY % this.pixelPerfect.zoom;
        }

        // Screen z 0 is used for the conversion, and the object's own z is restored afterwards.
        Vector3 world = Camera.main.ScreenToWorldPoint(new Vector3(planeX, planeY, 0f));
        world.z = this.transform.position.z;
        this.transform.position = world;
    }

    void Awake() {
        // ORIGINAL ignores the position field and starts from the transform's current position.
        if (this.metrics == Metrics.ORIGINAL) {
            this.UpdatePosition(this.transform.position.x, this.transform.position.y);
        } else {
            this.UpdatePosition(this.position.x, this.position.y);
        }
    }
}
