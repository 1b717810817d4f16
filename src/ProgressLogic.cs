/*
 * Runs the round timer bar. UpTime is called on each tap and ResetTime before each round. Update
 * turns the bar red, scales it to the remaining fraction of nominalTimeleft and, when time runs
 * out, performs game over. Game over covers sound, ads, state, camera shake, scores, character
 * unlock reporting and the delayed menu buttons. The bar's SpriteRenderer is looked up lazily by
 * ensureSr, which also records the bar's default x and width.
 */
using UnityEngine;

public class ProgressLogic : MyMgr {
    private float width = 0;
    private SpriteRenderer sr;

    private float defaultX;

    private float timeleft = 0f;
    public float nominalTimeleft = 20f;
    private float timeTicker = 0f;
    private bool userEnabled = false;

    private string postacie = "postaList";
    public MyPrefs.PrefVal postacieVal;

    void Start() {
        this.postacieVal = MyPrefs.GetVal(postacie, 0);

    }

    void Update() {
        // Checking sr first means Update does nothing until ensureSr has run once.
        if (this.sr != null && this.userEnabled) {
            // UpTime sets the color to white, so each tap flashes the bar white before it drifts
            // back to red.
            this.ensureSr().color = Color.Lerp(this.sr.color, Color.red, Time.deltaTime * 8);
            float inPercent = this.HowManyTimeLeft();
            // HowManyTimeLeft floors at 0, so this is exact once the deadline has passed.
            if (inPercent == 0) {
                this.sr.renderer.enabled = false;
                this.end.Play();
                if (ads.HasReadyAd()) {
                    this.delay(1f, delegate() {
                        ads.ConsumeAd();
                    });
                }
                this.gameplay.gameState = GameplayLogic.State.GAME_OVER;
                iTween.ShakePosition(Camera.main.gameObject,
                    iTween.Hash("amount", Vector3.one*0.04f, "time", 0.4f));
                this.shuffler.SetEnabled(false);

                string highScoreLine = null;
                // CheckScoreResult also adds the round score to the total, so the unlock count
                // below already includes this round.
                if (this.points.CheckScoreResult(this.points.GetScore()))
                    highScoreLine = "New High Score!";
                else
                    highScoreLine = "High Score: " + this.points.GetHighScore();

                // Characters unlocked as SelectChangeIcon counts them, one per full pointsStep plus
                // one at 400, capped at the highest index; 400 points or more adds bit 2, and each
                // index i from 2 up adds bit 1<<i.
                int repTotalPoints = this.points.GetTotalScore() / this.changeMgr.pointsStep
                    + (this.points.GetTotalScore() >= 400 ? 1 : 0);
                // With pointsStep 2500 and a total of 6000, the count is 2 + 1 = 3; the bits
                // passed to sum are then 2, 4 and 8.
                repTotalPoints = Mathf.Min(this.changeMgr.CharactersCount(), repTotalPoints);

                if (this.points.GetTotalScore() >= 400)
                    this.postacieVal.sum(2);

                for (int i=2; i<=repTotalPoints; i++) {
                    this.postacieVal.sum(1 << i);
                }

                // Achievements are sent only when the value changed or is not yet confirmed, and
                // only if statsMgr exists.
                if (this.postacieVal.hasChanged() || !this.postacieVal.isConfirmed()) {
                    if (this.statsMgr != null) {
                        this.statsMgr.SendAchivements(this.postacieVal, this.postacieVal.getConfirmed());
                    }
                }

                if (this.statsMgr != null) {
                    this.statsMgr.SendScoreToLeaderboard();
                }

                // Refreshes the picker now that the total has grown, which can unlock the hovered
                // character.
                this.changeMgr.SelectChangeIcon(false);
                highScoreLine += "\nTotal: " + this.points.GetTotalScore();
                this.highScore.textMesh.text = highScoreLine;
                this.progressTxt.ClearText();
                this.levelUpTxt.ClearText();
                this.highScoreTxt.ShowText(-1);
                this.gameoverTxt.ShowText(-1);
                this.delay(1f, delegate() {
                    this.ads.HideAds();
                    this.playBtn.ShowText(-1);
                    this.changeBtn.ShowText(-1);
                    if (this.scoreBtn != null)
                        this.scoreBtn.ShowText(-1);
                    bool playedWell = false;
                    // The games button appears once the total reaches one pointsStep; the rate
                    // button comes 0.5 s later if this round scored at least 400 or that condition
                    // held.
                    if (this.points.GetTotalScore() >= this.changeMgr.pointsStep) {
                        this.gamesBtn.ShowText(-1);
                        playedWell = true;
                    }
                    if (this.points.GetHighScore() >= 450)
                        shareBtn.ShowText(-1);

                    this.delay(0.5f, delegate() {
                        if (this.points.GetScore() >= 400f || playedWell) {
                            this.rateBtn.ShowText(-1);
                        }
                    });
                });

                // Clearing userEnabled stops Update from repeating game over on later frames.
                this.userEnabled = false;
            } else {
                this.SetValue(inPercent);
            }
        }
    }

    public void UpTime() {
        this.ensureSr().color = Color.white;
        // Time is added only while the remaining time is below nominal; at nominal 20, 18 s left
        // gains time but 21 s does not.
        if (this.timeleft - Time.time < this.nominalTimeleft) {
            this.timeleft += this.levelMgr.GetTimeUp();
        }
        // On the round's first tap the deadline becomes now + 10 s, which overwrites anything
        // added just above.
        if (!this.userEnabled) {
            this.userEnabled = true;
            this.timeleft = Time.time + this.nominalTimeleft * 0.5f;
        }
    }

    public void ResetTime() {
        this.ensureSr().renderer.enabled = true;
        this.userEnabled = false;
        // The half-full bar matches the half-nominal deadline set on the first tap.
        this.SetValue(0.5f);
    }

    private SpriteRenderer ensureSr() {
        if (this.sr == null) {
            this.sr = MyMono.Find<SpriteRenderer>("bar");
            this.defaultX = this.sr.transform.position.x;
            this.width = this.sr.sprite.bounds.size.x;
        }
        return this.sr;
    }

    public float HowManyTimeLeft() {
        float ret = Mathf.Max(0f, this.timeleft - Time.time);
        // Returns the fraction of nominal time; 5 s left of 20 gives 0.25, and it can exceed 1,
        // which SetValue clamps.
        return ret / this.nominalTimeleft;
    }

    public void SetValue(float complete) {
        Vector3 scale = this.ensureSr().gameObject.transform.localScale;
        scale.x = Mathf.Clamp01(complete);
        this.sr.gameObject.transform.localScale = scale;

        // The bar is shifted left by half the width it lost; with width 2, defaultX 0 and scale
        // 0.25 it moves to -0.75.
        float needX = this.defaultX - this.width * (1-scale.x) / 2;
        Vector3 pos = this.sr.gameObject.transform.position;
        pos.x = needX;
        this.sr.gameObject.transform.position = pos;
    }
}
