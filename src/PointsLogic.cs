/*
 * Holds the round score, the high score ("mhs") and the running total ("mts"), with the last two
 * kept in prefs. Each Up call awards 1 to pointRange points depending on how long the player has
 * kept tapping without long pauses. It also floats a "+n" label taken from a preallocated grid of
 * pointTimes labels for each value. CheckScoreResult is meant to run once per finished round,
 * because it adds the round score to the total.
 */
using UnityEngine;

public class PointsLogic : MyMgr {
    private int score;
    private int highScorePts;
    private int totalScore;
    private float startedClicking, lastClick;
    private TextMesh[] pointsMeshes;
    private int[] rotationPoints;
    private int pointTimes = 10;
    private int pointRange = 5;
    private float timeStep = 3f;

    void Awake() {
        this.highScorePts = MyPrefs.GetInt("mhs", 0);
        this.totalScore = MyPrefs.GetInt("mts", 0);

        TextMesh pattern = MyMono.Find<TextMesh>("pointUp");
        // 10 labels for each of 5 values; label i shows +(i/10 + 1), so 0 to 9 show +1 and 40 to
        // 49 show +5.
        pointsMeshes = new TextMesh[pointTimes * pointRange];
        rotationPoints = new int[pointRange];

        for (int i=0; i<pointsMeshes.Length; i++) {
            GameObject clone = GameObject.Instantiate(
                pattern.gameObject, pattern.transform.position, Quaternion.identity) as GameObject;
            TextMesh textMesh = clone.GetComponent<TextMesh>();
            textMesh.text = "+" + (i/pointTimes + 1);
            pointsMeshes[i] = textMesh;
        }
    }

    /// <summary>
    /// Returns true only for a new high score; a score of zero leaves the total unchanged.
    /// </summary>
    public bool CheckScoreResult(int score) {
        bool ret = false;
        if (score > this.highScorePts) {
            ret = true;
            this.highScorePts = score;
            MyPrefs.SetInt("mhs", this.highScorePts);
        }
        if (score != 0) {
            this.totalScore += score;
            MyPrefs.SetInt("mts", this.totalScore);
        }
        return ret;
    }

    public int GetHighScore() {
        return this.highScorePts;
    }
    public int GetTotalScore() {
        return this.totalScore;
    }

    public void Up() {
        // At 99999 the call returns without scoring or animating.
        if (score >= 99999) return;

        float diff = Time.time - this.lastClick;
        if (diff > 0.5f) {
            // Each started half-second of pause takes 3 s off the streak; a 1.2 s gap gives
            // ceil(2.4) * 3 = 9 s, and the start is clamped to now, so the first tap of a session
            // scores +1.
            float jump = Mathf.Ceil(diff/0.5f) * this.timeStep;
            this.startedClicking += jump;
            if (this.startedClicking > Time.time)
                this.startedClicking = Time.time;
        }

        lastClick = Time.time;
        float took = Time.time - this.startedClicking;
        // Streak length is capped at pointRange * timeStep = 15 s.
        if (took > pointRange * timeStep) {
            this.startedClicking = Time.time - pointRange*timeStep;
            took = Time.time - this.startedClicking;
        }

        // A 7 s streak gives round(2.33) = 2, so +3 points; 15 s gives 5, which is clamped to 4,
        // so +5.
        int tickIdx = Mathf.Clamp(Mathf.RoundToInt(took / timeStep), 0, pointRange-1);
        // Rotates through the 10 labels of that value, so up to 10 identical labels can animate at
        // once.
        int nextTick = (rotationPoints[tickIdx] + 1) % pointTimes;
        TextMesh singlePoint = pointsMeshes[tickIdx*pointTimes + nextTick];
        Vector3 position = this.shuffler.transform.position;
        position.x += Random.Range(-0.2f, 0.2f);
        position.y += Random.Range(0f, 0.1f);
        singlePoint.gameObject.transform.position = position;
        Color col = singlePoint.renderer.material.color;
        // Opacity is reset because the previous fade left the reused label transparent.
        col.a = 1f;
        singlePoint.renderer.material.color = col;
        iTween.FadeTo(singlePoint.gameObject, iTween.Hash("alpha", 0f, "time", 1f));
        iTween.MoveBy(singlePoint.gameObject, iTween.Hash("y", 0.1f, "time", 1f));

        rotationPoints[tickIdx] = nextTick;

        // The points added match the label shown, tickIdx + 1.
        this.Set(score+=tickIdx+1);
    }

    public int GetScore() {
        return this.score;
    }

    public void Reset() {
        this.Set(0);
    }

    public void Set(int sc) {
        score = sc;
        this.textPrinter.Set(score.ToString());
    }
}
