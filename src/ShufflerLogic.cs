/*
 * Handles the tappable shuffler object. A tap in READY switches to GO, hides the how-to text and
 * enables floating. Every tap in GO scores and extends the timer. SetEnabled turns the floater's
 * movement on after 1.2 s or off at once. AdjustToStartPosition and ShufflerReset set a target
 * that Update lerps toward for one second.
 */
using UnityEngine;

public class ShufflerLogic : MyMgr
{
    private bool state;
    private Vector3 adjust;
    private float adjustTime;
    private float startedAdjustAt;

    void Start()
    {
        this.shufflerFloater.floatingEnabled = false;
    }

    public void ShufflerReset()
    {
        this.adjust = Vector3.zero;
        // Targets the world origin for one second; progress is measured from startedAdjustAt,
        // which this method does not set.
        this.adjustTime = Time.time + 1;
    }

    void Update()
    {
        if (adjustTime > Time.time)
        {
            // The blend factor grows by 0.25 per second since startedAdjustAt and is clamped to 1.
            float progress = Mathf.Clamp01((Time.time - this.startedAdjustAt) * 0.25f);
            this.transform.position = Vector3.Lerp(this.transform.position, this.adjust, progress);
        }
    }

    /// <summary>
    /// The first tap after READY starts the round; each tap in GO scores and adds time.
    /// </summary>
    void OnMouseDown()
    {
        if (OnTap.isConsumed()) return;
        OnTap.consume();

        if (this.gameplay.gameState == GameplayLogic.State.READY)
        {
            this.gameplay.gameState = GameplayLogic.State.GO;
            this.howTo.ClearText();
            this.SetEnabled(true);
        }
        // Runs after the READY branch, so the tap that starts the round also scores and adds time.
        if (this.gameplay.gameState == GameplayLogic.State.GO)
        {
            this.points.Up();
            this.progress.UpTime();
        }
    }

    public void AdjustToStartPosition()
    {
        this.startedAdjustAt = Time.time;
        this.adjust = this.shufflerFloater.CalculatePosition();
        this.adjustTime = Time.time + 1;
    }

    public bool SetEnabled(bool value)
    {
        // Returns false and does nothing when the state is unchanged.
        if (this.state == value) return false;
        this.state = value;

        if (value)
        {
            this.delay(1.2f, delegate()
            {
                // Reads state when the delay fires, so a disable within 1.2 s keeps floating off.
                this.shufflerFloater.floatingEnabled = this.state;
            });
        }
        else
        {
            this.shufflerFloater.floatingEnabled = false;
        }

        return true;
    }
}
