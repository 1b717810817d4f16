/*
 * Animates one pooled smoke puff. StartDym makes it visible and white at scale 1.2, places it at
 * the start point with its own z, and sets the end point and a 0.75 s lifetime. Each frame Update
 * fades it, rotates it, shrinks it and eases it toward the end point. After the lifetime it
 * releases itself back to the pool under dymIndex.
 */
using UnityEngine;

public class SplashLogic : MyMgr {
    private Vector3 randomDir, endPosition;
    private float dymienie = -1f;
    public SplashMgr.PoofPool pool;
    public int dymIndex;
    private Color transparent = new Color(1f, 1f, 1f, 0f);

    public void StartDym(Vector3 startPos, Vector3 endPos) {
        this.spriteRenderer.enabled = true;
        this.dymienie = Time.time + 0.75f;
        this.spriteRenderer.color = Color.white;
        this.transform.localScale = Vector3.one * 1.2f;
        startPos.z = this.transform.position.z;
        this.transform.position = startPos;
        endPos.z = this.transform.position.z;
        endPosition = endPos;
    }

    void Update() {
        // Lerping by deltaTime times a rate gives an exponential approach; color moves at rate 5
        // and position at rate 3, clamped so a long frame does not overshoot.
        this.spriteRenderer.color = Color.Lerp(this.spriteRenderer.color, this.transparent, Time.deltaTime * 5);
        this.transform.Rotate(0f, 0f, Time.deltaTime*-15f);
        this.transform.localScale = Vector3.Lerp(this.transform.localScale, Vector3.zero, Time.deltaTime * 0.3f);
        this.transform.position = Vector3.Lerp(this.transform.position, this.endPosition, Mathf.Clamp01(Time.deltaTime * 3f));

        // -1 marks a puff that was never started, so it is not released.
        if (this.dymienie != -1f && this.dymienie < Time.time) {
            this.pool.release(this.dymIndex, this);
        }
    }
}
