using DG.Tweening;
using PathologicalGames;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class ScoreEffect : MonoBehaviour{
    [SerializeField] Image perfectImg;
    [SerializeField] Image excellentImg;
    [SerializeField] Image greatImg;
    [SerializeField] Image coolImg;
    [SerializeField] Image missImg;

    [SerializeField] GameObject[] scoreLines;
    [SerializeField] float COMBO_MOD = 1.2f;
    [SerializeField] float PERFECT = 100;
    [SerializeField] float EXCELLENT = 75;
    [SerializeField] float GREAT = 50;
    [SerializeField] float COOL = 25;

    float combo;

    int lineIndex;

    public enum Rank
    {
        PERFECT, EXCELLENT, GREAT, COOL, MISS
    };

    // The last hit's rank; before any hit it counts as a miss, so the first hit starts no combo.
    Rank curRank = Rank.MISS;
    Rank lastRank;

    void Start()
    {
        ResetCombo();
    }

    public void ResetCombo()
    {
        combo = 1;
    }

    public int Perfect()
    {
        ShowSFX("SFX Perfect");
        // Combo grows only when this hit's rank matches the last hit's; any other rank resets it
        // to 1 before scoring.
        if (curRank == Rank.PERFECT)
        {
            combo += 1;
        }else{
            ResetCombo();
        }
        // Score is base times combo times COMBO_MOD, truncated toward zero. With defaults, combo 1
        // gives 100*1*1.2 = 120 and combo 2 gives 240.
        int score = (int)(PERFECT * combo * COMBO_MOD);
        // This hit's rank becomes the last rank the next call compares with.
        lastRank = curRank;
        curRank = Rank.PERFECT;
        return score;
    }


    public int Excellent()
    {
        ShowSFX("SFX Excellent");
        if (curRank == Rank.EXCELLENT)
        {
            combo += 1;
        }
        else
        {
            ResetCombo();
        }
        int score = (int)(EXCELLENT * combo * COMBO_MOD);
        lastRank = curRank;
        curRank = Rank.EXCELLENT;
        return score;
    }

    public int Great()
    {
        ShowSFX("SFX Great");
        if (curRank == Rank.GREAT)
        {
            combo += 1;
        }
        else
        {
            ResetCombo();
        }
        int score = (int)(GREAT * combo * COMBO_MOD);
        lastRank = curRank;
        curRank = Rank.GREAT;
        return score;
    }

    public int Cool()
    {
        ShowSFX("SFX Cool");
        if (curRank == Rank.COOL)
        {
            combo += 1;
        }
        else
        {
            ResetCombo();
        }
        int score = (int)(COOL * combo * COMBO_MOD);
        lastRank = curRank;
        curRank = Rank.COOL;
        return score;
    }

    public void Miss()
    {
        // Miss returns no score and sets both ranks to MISS, so the next rated hit starts a new
        // combo.
        ResetCombo();
        curRank = Rank.MISS;
        lastRank = curRank;
    }

    void ShowEffect(Image img)
    {
        // The line at the current index is shown and hidden by its own coroutine, then the index
        // wraps to 0 past the last line.
        scoreLines[lineIndex].SetActive(true);
        StartCoroutine(HideLineScore(lineIndex));

        lineIndex++;
        if(lineIndex >= scoreLines.Length)
        {
            lineIndex = 0;
        }
        ResetEffectState();
        img.DOFade(1, 0.15f);

        img.rectTransform.DOScale(1.15f, 0.15f).OnComplete(()=>{
            img.DOFade(0, 0.75f);
            img.rectTransform.DOScale(1, 0.75f);
        });
    }

    /// <summary>
    /// The index is passed by value, so a later lineIndex change does not affect which line gets
    /// hidden.
    /// </summary>
    IEnumerator HideLineScore(int idx)
    {
        yield return new WaitForSeconds(0.12f);
        scoreLines[idx].SetActive(false);
    }

    /// <summary>
    /// Killing tweens first stops a running fade or scale from overwriting the reset colour and
    /// scale.
    /// </summary>
    public void ResetEffectState()
    {
        perfectImg.DOKill();
        excellentImg.DOKill();
        greatImg.DOKill();
        coolImg.DOKill();
        missImg.DOKill();

        perfectImg.color = new Color(1f, 1f, 1f, 0);
        excellentImg.color = new Color(1f, 1f, 1f, 0);
        greatImg.color = new Color(1f, 1f, 1f, 0);
        coolImg.color = new Color(1f, 1f, 1f, 0);
        missImg.color = new Color(1f, 1f, 1f, 0);

        perfectImg.rectTransform.localScale = new Vector3(1f, 1f);
        excellentImg.rectTransform.localScale = new Vector3(1f, 1f);
        greatImg.rectTransform.localScale = new Vector3(1f, 1f);
        coolImg.rectTransform.localScale = new Vector3(1f, 1f);
        missImg.rectTransform.localScale = new Vector3(1f, 1f);
    }

    public void ResetScoreLine()
    {
        // Restarting at 0 keeps later lines in step with ShowEffect's rotation.
        lineIndex = 0;

        foreach(var line in scoreLines)
        {
            line.SetActive(false);
        }
    }
	
	/// <summary>
    /// Show SFX by Pool
    /// Every SFX shown here must be put in the pool before
    /// </summary>
    private void ShowSFX(string id)
    {
        // Spawn looks the id up in the Constant.TAG_SFX pool, so each id must be a prefab
        // registered there.
        var t = PoolManager.Pools[Constant.TAG_SFX].Spawn(id);
        var trans = t.gameObject;
        trans.transform.localPosition = new Vector3(0, -93f, 0);
        // Fixed sibling index sets draw order among the parent's children.
        trans.transform.SetSiblingIndex(12);
    }
}
