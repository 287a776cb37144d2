/*
 * Lays out and animates four corner markers around a central marker, then places top and bottom
 * rank lines where the corners end up. Active and ActiveMulti snap the corners to a fixed
 * rectangle around the centre and hide the children of this object's first child. Beat and
 * MultiBeat move the corners outward in two chained tweens, starting from wherever the corners
 * are, such as where Active left them. They end in Finish or FinishMulti, which place the lines,
 * show the score bar and stop this object's Animator. Shine and ShineMulti replay the line
 * animation.
 */
using UnityEngine;

public class RankArea : MonoBehaviour {

	void Start () {
	
	}
	
	/// <summary>
	/// Solo uses the single player's objects; every other scene uses player 1's duel objects, and
	/// player 2's corners are reset alongside them.
	/// </summary>
	public void Active() {
        // Each corner centre sits half the width and half the height from the full marker's
        // centre; with full at (10, 20), botLeft lands at (-55.5, -45) and topRight at (75.5, 85).
        float width = 131.0f;
        float height = 130.0f;

        RectTransform full;
        RectTransform topLeft;
        RectTransform topRight;
        RectTransform botLeft;
        RectTransform botRight;
        if (GameManager.CurrentScene == GameScene.PLAY_SOLO) {
            full = FaceDanceManager.Instance.objects.beatFull;
            topLeft = FaceDanceManager.Instance.objects.beatTopLeft;
            topRight = FaceDanceManager.Instance.objects.beatTopRight;
            botLeft = FaceDanceManager.Instance.objects.beatBotLeft;
            botRight = FaceDanceManager.Instance.objects.beatBotRight;
        } else {
            full = DuelManager.Instance.player1.objects.beatFull;
            topLeft = DuelManager.Instance.player1.objects.beatTopLeft;
            topRight = DuelManager.Instance.player1.objects.beatTopRight;
            botLeft = DuelManager.Instance.player1.objects.beatBotLeft;
            botRight = DuelManager.Instance.player1.objects.beatBotRight;

            // Player 2's corners get the same layout around player 2's own full marker, so both
            // duel frames start alike before Beat spreads them.
            var p2 = DuelManager.Instance.player2.objects;
            p2.beatBotLeft.localPosition = new Vector3(p2.beatFull.localPosition.x - width / 2.0f, p2.beatFull.localPosition.y - height / 2.0f, p2.beatBotLeft.localPosition.z);
            p2.beatBotRight.localPosition = new Vector3(p2.beatFull.localPosition.x + width / 2.0f, p2.beatFull.localPosition.y - height / 2.0f, p2.beatBotRight.localPosition.z);
            p2.beatTopLeft.localPosition = new Vector3(p2.beatFull.localPosition.x - width / 2.0f, p2.beatFull.localPosition.y + height / 2.0f, p2.beatTopLeft.localPosition.z);
            p2.beatTopRight.localPosition = new Vector3(p2.beatFull.localPosition.x + width / 2.0f, p2.beatFull.localPosition.y + height / 2.0f, p2.beatTopRight.localPosition.z);
        }

        // Only x and y are set; each corner keeps its own z, and the full marker itself is read
        // but never moved.
        botLeft.localPosition = new Vector3(full.localPosition.x - width / 2.0f, full.localPosition.y - height / 2.0f, botLeft.localPosition.z);
        botRight.localPosition = new Vector3(full.localPosition.x + width / 2.0f, full.localPosition.y - height / 2.0f, botRight.localPosition.z);
        topLeft.localPosition = new Vector3(full.localPosition.x - width / 2.0f, full.localPosition.y + height / 2.0f, topLeft.localPosition.z);
        topRight.localPosition = new Vector3(full.localPosition.x + width / 2.0f, full.localPosition.y + height / 2.0f, topRight.localPosition.z);

        // Needs at least one child under this object; every active child of that first child is
        // switched off, and inactive ones are skipped.
        foreach (Transform child in transform.GetChild(0).transform) {
            if (child.gameObject.activeSelf) {
                child.gameObject.SetActive(false);
            }
        }
	}

    /// <summary>
    /// Same corner layout and child hiding as Active, but on MultiUiManager's objects, with no
    /// scene check and no second player.
    /// </summary>
    public void ActiveMulti() {
        float width = 131.0f;
        float height = 130.0f;

        RectTransform full = MultiUiManager.Instance.objects.beatFull;
        RectTransform topLeft = MultiUiManager.Instance.objects.beatTopLeft;
        RectTransform topRight = MultiUiManager.Instance.objects.beatTopRight;
        RectTransform botLeft = MultiUiManager.Instance.objects.beatBotLeft;
        RectTransform botRight = MultiUiManager.Instance.objects.beatBotRight;

        botLeft.localPosition = new Vector3(full.localPosition.x - width / 2.0f, full.localPosition.y - height / 2.0f, botLeft.localPosition.z);
        botRight.localPosition = new Vector3(full.localPosition.x + width / 2.0f, full.localPosition.y - height / 2.0f, botRight.localPosition.z);
        topLeft.localPosition = new Vector3(full.localPosition.x - width / 2.0f, full.localPosition.y + height / 2.0f, topLeft.localPosition.z);
        topRight.localPosition = new Vector3(full.localPosition.x + width / 2.0f, full.localPosition.y + height / 2.0f, topRight.localPosition.z);

        foreach (Transform child in transform.GetChild(0).transform) {
            if (child.gameObject.activeSelf) {
                child.gameObject.SetActive(false);
            }
        }
    }
	/// <summary>
	/// Runs two tween phases per frame: first a vertical spread, then a move out toward the root's
	/// sides. Solo moves one frame; any other scene moves both duel frames at once.
	/// </summary>
	public void Beat() {
        if (GameManager.CurrentScene == GameScene.PLAY_SOLO) {
            RectTransform topLeft = FaceDanceManager.Instance.objects.beatTopLeft;
            RectTransform topRight = FaceDanceManager.Instance.objects.beatTopRight;
            RectTransform botLeft = FaceDanceManager.Instance.objects.beatBotLeft;
            RectTransform botRight = FaceDanceManager.Instance.objects.beatBotRight;
            RectTransform root = GameObject.FindWithTag("Root").GetComponent<RectTransform>();

            // Phase one lifts the top pair and drops the bottom pair by half of BEAT_DISTANCE
            // each, so the vertical gap grows by the full distance; with a distance of 100 the
            // tops go up 50 and the bottoms go down 50. Targets are computed from the current
            // positions when Beat is called.
            LeanTween.move(topLeft, new Vector3(topLeft.transform.localPosition.x, topLeft.transform.localPosition.y + FaceDanceManager.BEAT_DISTANCE / 2.0f, topLeft.transform.localPosition.z), 0.5f);
            LeanTween.move(topRight, new Vector3(topRight.transform.localPosition.x, topRight.transform.localPosition.y + FaceDanceManager.BEAT_DISTANCE / 2.0f, topRight.transform.localPosition.z), 0.5f);
            LeanTween.move(botLeft, new Vector3(botLeft.transform.localPosition.x, botLeft.transform.localPosition.y - FaceDanceManager.BEAT_DISTANCE / 2.0f, botLeft.transform.localPosition.z), 0.5f);
            // Only the bottom-right tween carries the completion handler; all four start together
            // and share the 0.5 s duration, so its end stands for the group.
            LeanTween.move(botRight, new Vector3(botRight.transform.localPosition.x, botRight.transform.localPosition.y - FaceDanceManager.BEAT_DISTANCE / 2.0f, botRight.transform.localPosition.z), 0.5f).setOnComplete(() => {
                // The y is read inside the callback, after phase one, so the corners keep their
                // spread height. The x target puts each corner's outer edge on the root's edge:
                // with a root 1080 wide and a corner 100 wide, the left pair goes to -490 and the
                // right pair to 490.
                LeanTween.move(topLeft, new Vector3(-root.sizeDelta.x / 2.0f + topLeft.sizeDelta.x / 2.0f, topLeft.transform.localPosition.y, topLeft.transform.localPosition.z), 0.5f);
                LeanTween.move(topRight, new Vector3(root.sizeDelta.x / 2.0f - topRight.sizeDelta.x / 2.0f, topRight.transform.localPosition.y, topRight.transform.localPosition.z), 0.5f);
                LeanTween.move(botLeft, new Vector3(-root.sizeDelta.x / 2.0f + botLeft.sizeDelta.x / 2.0f, botLeft.transform.localPosition.y, botLeft.transform.localPosition.z), 0.5f);
                LeanTween.move(botRight, new Vector3(root.sizeDelta.x / 2.0f - botRight.sizeDelta.x / 2.0f, botRight.transform.localPosition.y, botRight.transform.localPosition.z), 0.5f).setOnComplete(() => {
                    // Finish runs only after both phases have completed.
                    Finish();
                });
            });
        }
        else {
            RectTransform topLeft1 = DuelManager.Instance.player1.objects.beatTopLeft;
            RectTransform topRight1 = DuelManager.Instance.player1.objects.beatTopRight;
            RectTransform botLeft1 = DuelManager.Instance.player1.objects.beatBotLeft;
            RectTransform botRight1 = DuelManager.Instance.player1.objects.beatBotRight;
            // The root is looked up by tag on each call, so an active object tagged Root with a
            // RectTransform must exist.
            RectTransform root = GameObject.FindWithTag("Root").GetComponent<RectTransform>();

            LeanTween.move(topLeft1, new Vector3(topLeft1.transform.localPosition.x, topLeft1.transform.localPosition.y + FaceDanceManager.BEAT_DISTANCE / 2.0f, topLeft1.transform.localPosition.z), 0.5f);
            LeanTween.move(topRight1, new Vector3(topRight1.transform.localPosition.x, topRight1.transform.localPosition.y + FaceDanceManager.BEAT_DISTANCE / 2.0f, topRight1.transform.localPosition.z), 0.5f);
            LeanTween.move(botLeft1, new Vector3(botLeft1.transform.localPosition.x, botLeft1.transform.localPosition.y - FaceDanceManager.BEAT_DISTANCE / 2.0f, botLeft1.transform.localPosition.z), 0.5f);
            LeanTween.move(botRight1, new Vector3(botRight1.transform.localPosition.x, botRight1.transform.localPosition.y - FaceDanceManager.BEAT_DISTANCE / 2.0f, botRight1.transform.localPosition.z), 0.5f).setOnComplete(() => {
                // Duel frames use a quarter of the root width instead of half: with a root 1080
                // wide and a corner 100 wide, the targets are -220 and 220.
                LeanTween.move(topLeft1, new Vector3(-root.sizeDelta.x / 4.0f + topLeft1.sizeDelta.x / 2.0f, topLeft1.transform.localPosition.y, topLeft1.transform.localPosition.z), 0.5f);
                LeanTween.move(topRight1, new Vector3(root.sizeDelta.x / 4.0f - topRight1.sizeDelta.x / 2.0f, topRight1.transform.localPosition.y, topRight1.transform.localPosition.z), 0.5f);
                LeanTween.move(botLeft1, new Vector3(-root.sizeDelta.x / 4.0f + botLeft1.sizeDelta.x / 2.0f, botLeft1.transform.localPosition.y, botLeft1.transform.localPosition.z), 0.5f);
                // Only player 1's chain calls Finish, and Finish also copies player 1's line
                // positions onto player 2's lines.
                LeanTween.move(botRight1, new Vector3(root.sizeDelta.x / 4.0f - botRight1.sizeDelta.x / 2.0f, botRight1.transform.localPosition.y, botRight1.transform.localPosition.z), 0.5f).setOnComplete(() => {
                    Finish();
                });
            });

            // player 2
            RectTransform topLeft2 = DuelManager.Instance.player2.objects.beatTopLeft;
            // Player 2 runs the same two phases on its own corners and reuses the same root; its
            // second phase has no completion handler.
            RectTransform topRight2 = DuelManager.Instance.player2.objects.beatTopRight;
            RectTransform botLeft2 = DuelManager.Instance.player2.objects.beatBotLeft;
            RectTransform botRight2 = DuelManager.Instance.player2.objects.beatBotRight;

            LeanTween.move(topLeft2, new Vector3(topLeft2.transform.localPosition.x, topLeft2.transform.localPosition.y + FaceDanceManager.BEAT_DISTANCE / 2.0f, topLeft2.transform.localPosition.z), 0.5f);
            LeanTween.move(topRight2, new Vector3(topRight2.transform.localPosition.x, topRight2.transform.localPosition.y + FaceDanceManager.BEAT_DISTANCE / 2.0f, topRight2.transform.localPosition.z), 0.5f);
            LeanTween.move(botLeft2, new Vector3(botLeft2.transform.localPosition.x, botLeft2.transform.localPosition.y - FaceDanceManager.BEAT_DISTANCE / 2.0f, botLeft2.transform.localPosition.z), 0.5f);
            LeanTween.move(botRight2, new Vector3(botRight2.transform.localPosition.x, botRight2.transform.localPosition.y - FaceDanceManager.BEAT_DISTANCE / 2.0f, botRight2.transform.localPosition.z), 0.5f).setOnComplete(() => {
                LeanTween.move(topLeft2, new Vector3(-root.sizeDelta.x / 4.0f + topLeft2.sizeDelta.x / 2.0f, topLeft2.transform.localPosition.y, topLeft2.transform.localPosition.z), 0.5f);
                LeanTween.move(topRight2, new Vector3(root.sizeDelta.x / 4.0f - topRight2.sizeDelta.x / 2.0f, topRight2.transform.localPosition.y, topRight2.transform.localPosition.z), 0.5f);
                LeanTween.move(botLeft2, new Vector3(-root.sizeDelta.x / 4.0f + botLeft2.sizeDelta.x / 2.0f, botLeft2.transform.localPosition.y, botLeft2.transform.localPosition.z), 0.5f);
                LeanTween.move(botRight2, new Vector3(root.sizeDelta.x / 4.0f - botRight2.sizeDelta.x / 2.0f, botRight2.transform.localPosition.y, botRight2.transform.localPosition.z), 0.5f);
            });
        }
	}

    /// <summary>
    /// The same two phases as solo Beat, but on MultiUiManager's corners, measured against the
    /// object tagged MultiRoot and using half its width. The chain ends in FinishMulti.
    /// </summary>
    public void MultiBeat() {
        RectTransform topLeftMul = MultiUiManager.Instance.objects.beatTopLeft;
        RectTransform topRightMul = MultiUiManager.Instance.objects.beatTopRight;
        RectTransform botLeftMul = MultiUiManager.Instance.objects.beatBotLeft;
        RectTransform botRightMul = MultiUiManager.Instance.objects.beatBotRight;
        RectTransform rootMul = GameObject.FindWithTag("MultiRoot").GetComponent<RectTransform>();

        LeanTween.move(topLeftMul, new Vector3(topLeftMul.transform.localPosition.x, topLeftMul.transform.localPosition.y + FaceDanceManager.BEAT_DISTANCE / 2.0f, topLeftMul.transform.localPosition.z), 0.5f);
        LeanTween.move(topRightMul, new Vector3(topRightMul.transform.localPosition.x, topRightMul.transform.localPosition.y + FaceDanceManager.BEAT_DISTANCE / 2.0f, topRightMul.transform.localPosition.z), 0.5f);
        LeanTween.move(botLeftMul, new Vector3(botLeftMul.transform.localPosition.x, botLeftMul.transform.localPosition.y - FaceDanceManager.BEAT_DISTANCE / 2.0f, botLeftMul.transform.localPosition.z), 0.5f);
        LeanTween.move(botRightMul, new Vector3(botRightMul.transform.localPosition.x, botRightMul.transform.localPosition.y - FaceDanceManager.BEAT_DISTANCE / 2.0f, botRightMul.transform.localPosition.z), 0.5f).setOnComplete(() => {
            LeanTween.move(topLeftMul, new Vector3(-rootMul.sizeDelta.x / 2.0f + topLeftMul.sizeDelta.x / 2.0f, topLeftMul.transform.localPosition.y, topLeftMul.transform.localPosition.z), 0.5f);
            LeanTween.move(topRightMul, new Vector3(rootMul.sizeDelta.x / 2.0f - topRightMul.sizeDelta.x / 2.0f, topRightMul.transform.localPosition.y, topRightMul.transform.localPosition.z), 0.5f);
            LeanTween.move(botLeftMul, new Vector3(-rootMul.sizeDelta.x / 2.0f + botLeftMul.sizeDelta.x / 2.0f, botLeftMul.transform.localPosition.y, botLeftMul.transform.localPosition.z), 0.5f);
            LeanTween.move(botRightMul, new Vector3(rootMul.sizeDelta.x / 2.0f - botRightMul.sizeDelta.x / 2.0f, botRightMul.transform.localPosition.y, botRightMul.transform.localPosition.z), 0.5f).setOnComplete(() => {
                FinishMulti();
            });
        });
    }

	/// <summary>
	/// Places the rank lines from the corners' final heights, records those heights in GameValue
	/// and disables this object's Animator. In solo it also fades in the score bar.
	/// </summary>
	private void Finish() {
        if (GameManager.CurrentScene == GameScene.PLAY_SOLO) {
            // The top line takes the top-left corner's y, and the bottom line sits 86 units below
            // the bottom-right corner's y. Each line keeps its own x and z.
            FaceDanceManager.Instance.objects.topLine.transform.localPosition = new Vector3(FaceDanceManager.Instance.objects.topLine.transform.localPosition.x, FaceDanceManager.Instance.objects.beatTopLeft.transform.localPosition.y, FaceDanceManager.Instance.objects.topLine.transform.localPosition.z);
            FaceDanceManager.Instance.objects.botLine.transform.localPosition = new Vector3(FaceDanceManager.Instance.objects.botLine.transform.localPosition.x, FaceDanceManager.Instance.objects.beatBotRight.transform.localPosition.y - 86, FaceDanceManager.Instance.objects.botLine.transform.localPosition.z);
            GameValue.PosTop = FaceDanceManager.Instance.objects.topLine.transform.localPosition.y;
            GameValue.PosBot = FaceDanceManager.Instance.objects.botLine.transform.localPosition.y;
            // Center is the midpoint of the two lines: with PosTop 200 and PosBot -150, Center is
            // -150 + 350 / 2 = 25.
            GameValue.Center = GameValue.PosBot + (GameValue.PosTop - GameValue.PosBot) / 2.0f;
            // The alpha tween raises the bar to full opacity over 1 s with easeOutQuad, and the
            // bar is switched active right after the tween is set up.
            LeanTween.alpha(FaceDanceManager.Instance.objects.beatScoreBar, 1.0f, 1.0f).setEase(LeanTweenType.easeOutQuad);
            FaceDanceManager.Instance.objects.beatScoreBar.gameObject.SetActive(true);
        } else {
            DuelManager.Instance.player1.objects.topLine.transform.localPosition = new Vector3(DuelManager.Instance.player1.objects.topLine.transform.localPosition.x, DuelManager.Instance.player1.objects.beatTopLeft.transform.localPosition.y, DuelManager.Instance.player1.objects.topLine.transform.localPosition.z);
            DuelManager.Instance.player1.objects.botLine.transform.localPosition = new Vector3(DuelManager.Instance.player1.objects.botLine.transform.localPosition.x, DuelManager.Instance.player1.objects.beatBotRight.transform.localPosition.y - 86, DuelManager.Instance.player1.objects.botLine.transform.localPosition.z);

            // Player 2's lines copy player 1's whole local position, x and z included, so the
            // GameValue heights below, taken from player 1, describe both players.
            DuelManager.Instance.player2.objects.topLine.transform.localPosition = DuelManager.Instance.player1.objects.topLine.transform.localPosition;
            DuelManager.Instance.player2.objects.botLine.transform.localPosition = DuelManager.Instance.player1.objects.botLine.transform.localPosition;

            GameValue.PosTop = DuelManager.Instance.player1.objects.topLine.transform.localPosition.y;
            GameValue.PosBot = DuelManager.Instance.player1.objects.botLine.transform.localPosition.y;
            GameValue.Center = GameValue.PosBot + (GameValue.PosTop - GameValue.PosBot) / 2.0f;
        }

        // Disabled once the layout is settled, so this object's Animator stops updating.
        GetComponent<Animator>().enabled = false;
    }

    /// <summary>
    /// Places the lines the same way as Finish, on MultiUiManager's objects, and fades in the score
    /// bar. Unlike Finish, it does not write GameValue.
    /// </summary>
    private void FinishMulti() {
        MultiUiManager.Instance.objects.topLine.transform.localPosition = new Vector3(MultiUiManager.Instance.objects.topLine.transform.localPosition.x, MultiUiManager.Instance.objects.beatTopLeft.transform.localPosition.y, MultiUiManager.Instance.objects.topLine.transform.localPosition.z);
        MultiUiManager.Instance.objects.botLine.transform.localPosition = new Vector3(MultiUiManager.Instance.objects.botLine.transform.localPosition.x, MultiUiManager.Instance.objects.beatBotRight.transform.localPosition.y - 86, MultiUiManager.Instance.objects.botLine.transform.localPosition.z);
        LeanTween.alpha(MultiUiManager.Instance.objects.beatScoreBar, 1.0f, 1.0f).setEase(LeanTweenType.easeOutQuad);
        MultiUiManager.Instance.objects.beatScoreBar.gameObject.SetActive(true);
        GetComponent<Animator>().enabled = false;
    }

	/// <summary>
	/// isPlayer1 matters only outside solo; the solo branch restarts the single player's lines and
	/// returns.
	/// </summary>
	public void Shine(bool isPlayer1) {
        if (GameManager.CurrentScene == GameScene.PLAY_SOLO) {
            // The lines and their animators are switched on first, so the Play calls that follow
            // act on live objects.
            if (!FaceDanceManager.Instance.objects.topLine.activeSelf) {
                FaceDanceManager.Instance.objects.topLine.SetActive(true);
            }
            if (!FaceDanceManager.Instance.objects.botLine.activeSelf) {
                FaceDanceManager.Instance.objects.botLine.SetActive(true);
            }
            if (!FaceDanceManager.Instance.objects.topLineAnimator.enabled) {
                FaceDanceManager.Instance.objects.topLineAnimator.enabled = true;
            }
            // Play on layer 0 at normalized time 0 restarts the "RankLine" state from its start,
            // even if it is already playing, so every call replays it.
            FaceDanceManager.Instance.objects.topLineAnimator.Play("RankLine", 0, 0);
            if (!FaceDanceManager.Instance.objects.botLineAnimator.enabled) {
                FaceDanceManager.Instance.objects.botLineAnimator.enabled = true;
            }
            FaceDanceManager.Instance.objects.botLineAnimator.Play("RankLine", 0, 0);
            return;
        }

        // In a duel only the chosen player's lines are shown and replayed; the other player's
        // lines are left alone.
        if (isPlayer1) {
            if (!DuelManager.Instance.player1.objects.topLine.activeSelf) {
                DuelManager.Instance.player1.objects.topLine.SetActive(true);
            }
            if (!DuelManager.Instance.player1.objects.botLine.activeSelf) {
                DuelManager.Instance.player1.objects.botLine.SetActive(true);
            }
            if (!DuelManager.Instance.player1.objects.topLineAnimator.enabled) {
                DuelManager.Instance.player1.objects.topLineAnimator.enabled = true;
            }
            DuelManager.Instance.player1.objects.topLineAnimator.Play("RankLine", 0, 0);
            if (!DuelManager.Instance.player1.objects.botLineAnimator.enabled) {
                DuelManager.Instance.player1.objects.botLineAnimator.enabled = true;
            }
            DuelManager.Instance.player1.objects.botLineAnimator.Play("RankLine", 0, 0);
        } else {
            if (!DuelManager.Instance.player2.objects.topLine.activeSelf) {
                DuelManager.Instance.player2.objects.topLine.SetActive(true);
            }
            if (!DuelManager.Instance.player2.objects.botLine.activeSelf) {
                DuelManager.Instance.player2.objects.botLine.SetActive(true);
            }
            if (!DuelManager.Instance.player2.objects.topLineAnimator.enabled) {
                DuelManager.Instance.player2.objects.topLineAnimator.enabled = true;
            }
            DuelManager.Instance.player2.objects.topLineAnimator.Play("RankLine", 0, 0);
            if (!DuelManager.Instance.player2.objects.botLineAnimator.enabled) {
                DuelManager.Instance.player2.objects.botLineAnimator.enabled = true;
            }
            DuelManager.Instance.player2.objects.botLineAnimator.Play("RankLine", 0, 0);
        }
	}

    /// <summary>
    /// Same steps as Shine's solo branch, applied to MultiUiManager's top and bottom lines.
    /// </summary>
    public void ShineMulti() {
        if (!MultiUiManager.Instance.objects.topLine.activeSelf) {
            MultiUiManager.Instance.objects.topLine.SetActive(true);
        }
        if (!MultiUiManager.Instance.objects.botLine.activeSelf) {
            MultiUiManager.Instance.objects.botLine.SetActive(true);
        }
        if (!MultiUiManager.Instance.objects.topLineAnimator.enabled) {
            MultiUiManager.Instance.objects.topLineAnimator.enabled = true;
        }
        MultiUiManager.Instance.objects.topLineAnimator.Play("RankLine", 0, 0);
        if (!MultiUiManager.Instance.objects.botLineAnimator.enabled) {
            MultiUiManager.Instance.objects.botLineAnimator.enabled = true;
        }
        MultiUiManager.Instance.objects.botLineAnimator.Play("RankLine", 0, 0);
    }
}
