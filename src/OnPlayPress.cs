/*
 * Drives the Play button. Start shows the menu buttons; when there is no score button, the Play
 * and Change buttons are moved 0.2 units right. A tap plays the click sound, consumes an ad and
 * clears every menu label. It then hands InterposeFade two delegates: one resets the round (timer,
 * how-to text, shuffler position, points), and one shows the in-game texts, sets READY and shows
 * ads.
 */
using UnityEngine;

public class OnPlayPress : MyMgr {
    void Start() {
        if (this.scoreBtn != null) {
            this.scoreBtn.ShowText(-1);
        } else {
            playBtn.SetX(playBtn.transform.position.x + 0.2f, false);
            changeBtn.SetX(changeBtn.transform.position.x + 0.2f, false);
        }
        this.playBtn.ShowText(-1);
        this.changeBtn.ShowText(-1);
    }

    void OnMouseDown() {
        if (OnTap.isConsumed()) return;
        OnTap.consume();

        this.click.audio.Play();
        ads.ConsumeAd();

        playBtn.ClearText();
        changeBtn.ClearText();
        if (this.scoreBtn != null)
            this.scoreBtn.ClearText();
        gameoverTxt.ClearText();
        highScoreTxt.ClearText();
        rateBtn.ClearText();
        shareBtn.ClearText();
        gamesBtn.ClearText();

        // The first delegate resets round state; the second puts up the HUD and arms the game.
        gameplay.InterposeFade(delegate() {
            titleTxt.ClearText();
            progress.ResetTime();
            howTo.ShowText(-1f);
            shuffler.ShufflerReset();

            if (pointsTxt.IsVisible())
                pointsTxt.ClearText();
            points.Reset();
        }, delegate() {
            progressTxt.ShowText(-1);
            pointsTxt.ShowText(-1);

            // READY lets the next shuffler tap switch to GO and start the round.
            gameplay.gameState = GameplayLogic.State.READY;
            ads.ShowAds();
        });
    }
}
