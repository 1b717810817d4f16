/*
 * In Awake, places the object relative to a screen side, with x and y handled independently.
 * PIXELS measures positionX or positionY in half-zoom steps from the chosen edge. PERCENT uses
 * that fraction of the screen from the chosen edge. NONE keeps the object's current world
 * coordinate. The result is converted to world space with the object's own z.
 */
using UnityEngine;

public class SideAlign : MyMgr {
    public enum AlignXSide { LEFT, RIGHT };
    public enum AlignYSide { TOP, BOTTOM };
    public enum AlignType { NONE, PERCENT, PIXELS };

    public AlignXSide xSide;
    public bool debug = false;
    public float positionX = 0.5f;
    public AlignType xType = AlignType.PERCENT;
    public float positionY = 0.5f;
    public AlignType yType = AlignType.PERCENT;
    public AlignYSide ySide = AlignYSide.BOTTOM;

    void Awake() {
        // Pixel offsets use half the zoom; at zoom 4, a PIXELS RIGHT offset of 10 on a 1080-wide
        // screen gives 1080 - 20 = 1060.
        float zoom = this.pixelPerfect.zoom / 2;
        float posX = 0;
        float posY = 0;

        if (this.xType == AlignType.PIXELS) {
            if (this.xSide == AlignXSide.RIGHT)
                posX = Screen.width - zoom * this.positionX;
            else if (this.xSide == AlignXSide.LEFT) {
                posX = zoom * this.positionX;
            }
        } else if (this.xType == AlignType.PERCENT) {
            if (this.xSide == AlignXSide.RIGHT)
                posX = Screen.width * (1 - this.positionX);
            else if (this.xSide == AlignXSide.LEFT) {
                posX = Screen.width * this.positionX;
            }
        }

        if (this.yType == AlignType.PIXELS) {
            if (this.ySide == AlignYSide.TOP)
                posY = Screen.height - zoom * this.positionY;
            else if (this.ySide == AlignYSide.BOTTOM) {
                posY = zoom * this.positionY;
            }
        } else if (this.yType == AlignType.PERCENT) {
            if (this.ySide == AlignYSide.TOP)
                posY = Screen.height * (1-this.positionY);
            else if (this.ySide == AlignYSide.BOTTOM) {
                posY = Screen.height * this.positionY;
            }
        }

        Vector3 world = Camera.main.ScreenToWorldPoint(new Vector3(posX, posY, 0));
        // For NONE the screen coordinate stayed 0, and this replaces the converted value with the
        // current one.
        if (this.xType == AlignType.NONE)
            world.x = this.transform.position.x;
        if (this.yType == AlignType.NONE)
            world.y = this.transform.position.y;
        world.z = this.transform.position.z;
        this.transform.position = world;
    }

    /// <summary>
    /// Round to nearest unit.
    /// </summary>
    /// <returns>Unit same pixel as the param was on.</returns>
    public float RoundToNearestPixel(float unityUnits) {
        // Assumes 100 pixels per unit; 1.234 becomes 123.4, rounds to 123 and returns 1.23.
        float valueInPixels = unityUnits * 100;
        valueInPixels = Mathf.RoundToInt(valueInPixels);

        float roundedUnityUnits = valueInPixels / 100f;
        return roundedUnityUnits;
    }
}
