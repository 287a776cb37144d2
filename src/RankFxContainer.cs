/*
 * Spawns a pooled rank effect for a judged move, places it under the matching rank effects
 * container and, for PERFECT, fills in a combo label. Both static methods follow the same steps.
 * They map the Ranking to a prefab name in the SFX pool, spawn it, make the matching rank area
 * shine, set local Y to POS_Y_DEFAULT with unit scale, then size the combo text by tier.
 * ShowForMulti always targets MultiUiManager and takes the combo count as an argument. Show uses
 * FaceDanceManager in the solo play scene and a duel player's side otherwise, reading the combo
 * from GameValue.
 */
using UnityEngine;

/// <summary>
/// Ranking container.
/// </summary>
public class RankFxContainer : MonoBehaviour
{
    /// <summary>
    /// The position Y default.
    /// </summary>
    private const float POS_Y_DEFAULT = 1062.0f;

    /// <summary>
    /// Reset data.
    /// </summary>
    public void Reset()
    {
    }

    /// <summary>
    /// Active rank fx in multi-scene.
    /// </summary>
    /// <param name="rank">Ranking type.</param>
    /// <param name="perfectCombo">Perfect combo count.</param>
    public static void ShowForMulti(Ranking rank, int perfectCombo)
    {
        // Each handled Ranking value maps to one prefab name in the SFX pool, and that name is
        // what gets spawned; a rank with no case leaves the name empty.
        string prefabPath = string.Empty;

        switch (rank)
        {
            case Ranking.PERFECT:
                prefabPath = "SFX Perfect";
                break;

            case Ranking.EXCELLENT:
                prefabPath = "SFX Excellent";
                break;

            case Ranking.GREAT:
                prefabPath = "SFX Great";
                break;

            case Ranking.COOL:
                prefabPath = "SFX Cool";
                break;

            case Ranking.OK:
                prefabPath = "SFX OK";
                break;

            case Ranking.MISS:
                prefabPath = "SFX Miss";
                break;
        }

        GameObject go = null;
        go = PathologicalGames.PoolManager.Pools[PoolTag.SFX].Spawn(prefabPath).gameObject;

        MultiUiManager.Instance.rankArea.ShineMulti();
        
        // Parenting comes before the position and scale are set, so the local values below are
        // measured inside the multi rank effects container.
        go.transform.SetParent(MultiUiManager.Instance.rankFxContainer.transform);
        
        go.transform.localPosition = new Vector3(0, POS_Y_DEFAULT, 0);
        go.transform.localScale = Vector3.one;

        // Combo
        if (rank == Ranking.PERFECT && go != null)
        {
            // Tiers are tested from the highest down and the first match wins: a count of 4 or
            // more gives size 200, 3 gives 150 and 2 gives 100, while 0 or 1 sets the label to a
            // single space and clears isCombo. For example, perfectCombo 3 fails the first test
            // and passes the second, so the size is 150. The tiers use the perfectCombo argument,
            // while the label text reads GameValue.PerfectCombo.
            if (perfectCombo >= 4)
            {
                RankFx rankFx = go.GetComponent<RankFx>();

                rankFx.textCombo.text = "x" + GameValue.PerfectCombo;
                rankFx.textCombo.fontSize = 200;
                rankFx.isCombo = true;
            }
            else if (perfectCombo >= 3)
            {
                RankFx rankFx = go.GetComponent<RankFx>();

                rankFx.textCombo.text = "x" + GameValue.PerfectCombo;
                rankFx.textCombo.fontSize = 150;
                rankFx.isCombo = true;
            }
            else if (perfectCombo >= 2)
            {
                RankFx rankFx = go.GetComponent<RankFx>();

                rankFx.textCombo.text = "x" + GameValue.PerfectCombo;
                rankFx.textCombo.fontSize = 100;
                rankFx.isCombo = true;
            }
            else
            {
                RankFx rankFx = go.GetComponent<RankFx>();

                rankFx.textCombo.text = " ";
                rankFx.isCombo = false;
            }
        }
    }


    /// <summary>
    /// Active rank fx.
    /// </summary>
    /// <param name="rank">Ranking type.</param>
    /// <param name="isPlayer1">Is player 1.</param>
    public static void Show(Ranking rank, bool isPlayer1)
    {
        // Same name mapping as ShowForMulti; only the parenting and the source of the combo count
        // differ below.
        string prefabPath = string.Empty;

        switch (rank)
        {
            case Ranking.PERFECT:
                prefabPath = "SFX Perfect";
                break;

            case Ranking.EXCELLENT:
                prefabPath = "SFX Excellent";
                break;

            case Ranking.GREAT:
                prefabPath = "SFX Great";
                break;

            case Ranking.COOL:
                prefabPath = "SFX Cool";
                break;

            case Ranking.OK:
                prefabPath = "SFX OK";
                break;

            case Ranking.MISS:
                prefabPath = "SFX Miss";
                break;
        }

        GameObject go = null;
        go = PathologicalGames.PoolManager.Pools[PoolTag.SFX].Spawn(prefabPath).gameObject;

        // Only the PLAY_SOLO scene uses FaceDanceManager; every other scene is handled as a duel
        // and routed by isPlayer1.
        if (GameManager.CurrentScene == GameScene.PLAY_SOLO)
        {
            FaceDanceManager.Instance.rankArea.Shine(isPlayer1);
            go.transform.SetParent(FaceDanceManager.Instance.rankFxContainer.transform);
        }
        else
        {
            if (isPlayer1)
            {
                DuelManager.Instance.player1.rankArea.Shine(isPlayer1);
            }
            else
            {
                DuelManager.Instance.player2.rankArea.Shine(isPlayer1);
            }
            // Player 1 effects go under player1's container and player 2 effects under player2's,
            // the same side whose rank area shone above.
            go.transform.SetParent(!isPlayer1 ? DuelManager.Instance.player2.rankFxContainer.transform : DuelManager.Instance.player1.rankFxContainer.transform);
        }

        // Set after parenting, so the offset is local to whichever container was chosen.
        go.transform.localPosition = new Vector3(0, POS_Y_DEFAULT, 0);
        go.transform.localScale = Vector3.one;

        // Combo
        if (rank == Ranking.PERFECT && go != null)
        {
            // Same size tiers as ShowForMulti, but both the test and the label use
            // GameValue.PerfectCombo, so a value of 2 shows "x2" at size 100.
            if (GameValue.PerfectCombo >= 4)
            {
                RankFx rankFx = go.GetComponent<RankFx>();

                rankFx.textCombo.text = "x" + GameValue.PerfectCombo;
                rankFx.textCombo.fontSize = 200;
                rankFx.isCombo = true;
            }
            else if (GameValue.PerfectCombo >= 3)
            {
                RankFx rankFx = go.GetComponent<RankFx>();

                rankFx.textCombo.text = "x" + GameValue.PerfectCombo;
                rankFx.textCombo.fontSize = 150;
                rankFx.isCombo = true;
            }
            else if (GameValue.PerfectCombo >= 2)
            {
                RankFx rankFx = go.GetComponent<RankFx>();

                rankFx.textCombo.text = "x" + GameValue.PerfectCombo;
                rankFx.textCombo.fontSize = 100;
                rankFx.isCombo = true;
            }
            else
            {
                RankFx rankFx = go.GetComponent<RankFx>();

                rankFx.textCombo.text = " ";
                rankFx.isCombo = false;
            }
        }
    }
}
