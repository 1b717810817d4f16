/*
 * When correctCamera is set, chooses an integer zoom from the screen size and sets the
 * orthographic size so that one source pixel (pixelToUnit per unit) covers zoom screen pixels.
 */
using UnityEngine;

public class PixelPerfect : MonoBehaviour {
    public bool correctCamera = false;
    public float pixelToUnit = 100;
    public float zoom = 1;

    public float nominalWidth = 192;
    public float nominalHeight = 320;

    public float layoutHeight = 600f;
    public float layoutWidth = 380f;

    void Awake() {
        if (!this.correctCamera) return;
        // Takes the larger of the rounded ratios; on 1080x1920 the ratios are 1920/320 = 6 and
        // 1080/192 = 5.625, which rounds to 6, so zoom is 6 and the size is 1920/100/2/6 = 1.6.
        this.zoom = Mathf.Max(
            Mathf.RoundToInt(Screen.height / this.nominalHeight),
            Mathf.RoundToInt(Screen.width / this.nominalWidth)
        );
        Camera.main.orthographicSize = (Screen.height / this.pixelToUnit / 2f) / zoom;
    }
}
