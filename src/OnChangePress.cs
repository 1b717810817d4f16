/*
 * Cycles a character picker on each tap. The hovered index and the selected index are stored in
 * prefs under "chsh" and "chss". A character counts as unlocked when the player's total score
 * reaches its threshold. Tapping an unlocked character selects it and shows a "selected" label.
 * Tapping a locked one shows a label naming the points still needed, and the previous selection
 * stays on the head and body sprites. Labels are cloned from highScoreTxt through two pools, one
 * label per character, and all are prepared in Start.
 */
using UnityEngine;

public class OnChangePress : MyMgr
{
    private SpriteRenderer headRenderer, bodyRenderer, iconRenderer;
    private GameObject headOffset;
    public Sprite[] charactersDisabled, charactersHeads, charactersBodies;
    public string[] charactersNames;
    public Vector2[] charactersOffsets;
    private ChangePool charactersSelectedInfo;
    private NeedPool charactersNeedPointsInfo;
    private int hovering;
    private int selected;
    private TextManager lastText;
    public int pointsStep = 2500;

    /// <summary>
    /// Returns the highest character index rather than the count; ProgressLogic caps its unlock
    /// count with it.
    /// </summary>
    public int CharactersCount()
    {
        return this.charactersHeads.Length-1;
    }

    void Start() {
        this.iconRenderer = MyMono.Find<SpriteRenderer>("changeIcon");
        this.headRenderer = MyMono.Find<SpriteRenderer>("0003_Head");
        this.bodyRenderer = MyMono.Find<SpriteRenderer>("body");
        this.headOffset = MyMono.Find("head");

        this.hovering = MyPrefs.GetInt("chsh", 0);
        this.selected = MyPrefs.GetInt("chss", 0);
        // Called before the pools exist, which is only possible because userChange is false and
        // the pools are not touched.
        this.SelectChangeIcon(false);

        this.charactersNeedPointsInfo = new NeedPool(this.highScoreTxt, this);
        this.charactersSelectedInfo = new ChangePool(this.highScoreTxt, this);

        for (int i=0; i<charactersHeads.Length; i++) {
            charactersNeedPointsInfo.prepare(i);
            charactersSelectedInfo.prepare(i);
        }
    }

    public void SelectChangeIcon(bool userChange) {
        int points = this.points.GetTotalScore();
        bool show = false;
        // hovering only grows, so the modulo wraps it; with 4 heads, hovering 5 gives index 1.
        int currentHovered = this.hovering % charactersHeads.Length;
        TextManager descr = null;
        // Counts one unlock per full pointsStep plus one at 400 points, and indices up to this
        // value are unlocked; with pointsStep 2500, 3000 points gives 1 + 1 = 2 (indices 0 to 2),
        // while 300 points gives 0 (only index 0).
        int representable = points / this.pointsStep + (points >= 400 ? 1 : 0);

        if (representable >= currentHovered) {
            // The selection changes, plays the splash effect and is saved only when the hovered
            // character differs from the current selection.
            if (this.selected != currentHovered) {
                this.selected = currentHovered;
                this.splash.Splash();
                MyPrefs.SetInt("chss", this.selected);
            }

            this.iconRenderer.sprite = this.charactersHeads[currentHovered];
            if (userChange) {
                show = true;
                descr = this.charactersSelectedInfo.look(currentHovered);
                descr.ShowText(2f);
            }
        } else {
            if (userChange) {
                show = true;
                descr = this.charactersNeedPointsInfo.look(currentHovered);
                descr.ShowText(2f);
            }

            this.iconRenderer.sprite = this.charactersDisabled[currentHovered];
        }



        // The previous label is cleared before the new one is tracked; descr stays null when
        // userChange is false, so no label remains tracked.
        if (this.lastText != null)
            this.lastText.ClearText();
        this.lastText = descr;

        // The high-score text is hidden while a description label is on screen.
        if (show && this.highScoreTxt.IsVisible())
            this.highScoreTxt.ClearText();

        // Head offset, head sprite and body sprite all follow selected, not the hovered index, so
        // these arrays need an entry for every character.
        Vector2 offset = this.charactersOffsets[this.selected];
        Vector3 pos = this.headOffset.transform.localPosition;
        pos.x = offset.x;
        pos.y = offset.y;
        this.headOffset.transform.localPosition = pos;

        this.headRenderer.sprite = this.charactersHeads[this.selected];
        this.bodyRenderer.sprite = this.charactersBodies[this.selected];
    }

    void OnMouseDown() {
        // Returns if another handler already consumed this tap; otherwise it marks the tap
        // consumed so later handlers skip it.
        if (OnTap.isConsumed()) return;
        OnTap.consume();

        this.hovering++;
        MyPrefs.SetInt("chsh", this.hovering);
        this.SelectChangeIcon(true);
    }

    /// <summary>
    /// Builds the "locked" label for one character; the threshold text matches the count in
    /// SelectChangeIcon, so key 1 needs 400 points and key 3 with pointsStep 2500 needs 2500 * 2 =
    /// 5000.
    /// </summary>
    private class NeedPool : MyPool<TextManager, int> {
        private TextManager pattern;
        private OnChangePress changePress;
        public NeedPool(TextManager pattern, OnChangePress changePress) {
            this.pattern = pattern;
            this.changePress = changePress;
        }
        public override TextManager construct(int key) {
            GameObject clone = GameObject.Instantiate(
                this.pattern.gameObject, this.pattern.gameObject.transform.position, Quaternion.identity) as GameObject;
            // The clone sits at the template's position under the same parent, so it appears where
            // highScoreTxt is.
            clone.transform.parent = this.pattern.transform.parent;
            TextManager ret = clone.GetComponent<TextManager>();
            if (key == 1)
                ret.DirectSetText("Get a total 400 points\nto unlock " + this.changePress.charactersNames[key]);
            else
                ret.DirectSetText("Get a total " + (this.changePress.pointsStep * (key-1))
                    + " points\nto unlock " + this.changePress.charactersNames[key]);
            return ret;
        }
    }
    /// <summary>
    /// Builds the "&lt;name&gt; selected" label for one character the same way NeedPool clones its
    /// template.
    /// </summary>
    private class ChangePool : MyPool<TextManager, int> {
        private TextManager pattern;
        private OnChangePress changePress;

        public ChangePool(TextManager pattern, OnChangePress changePress) {
            this.pattern = pattern;
            this.changePress = changePress;
        }
        public override TextManager construct(int key) {
            GameObject clone = GameObject.Instantiate(
                this.pattern.gameObject, this.pattern.gameObject.transform.position, Quaternion.identity) as GameObject;
            clone.transform.parent = this.pattern.transform.parent;
            TextManager ret = clone.GetComponent<TextManager>();
            ret.DirectSetText(this.changePress.charactersNames[key] + " selected");
            return ret;
        }
    }
}
