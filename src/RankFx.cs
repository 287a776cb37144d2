/*
 * Shows a combo effect and its text on a rank effect instance, and sends that instance back to the
 * SFX pool instead of destroying it.
 */
using UnityEngine;
using PathologicalGames;

public class RankFx : MonoBehaviour {

    public bool isPerfect;
    public bool isCombo
    {
        get; set;
    }

    void Awake()
    {
        isCombo = false;
    }

    public GameObject effect;
    public UnityEngine.UI.Text textCombo;

    public void showEffectCombo()
    {
        // All three conditions must hold; otherwise neither the effect nor textCombo is touched.
        if(isPerfect && effect!=null && isCombo)
        {
            effect.SetActive(true);
            textCombo.gameObject.SetActive(true);
        }
    }

    public void AutoDestroy()
    {
        PoolManager.Pools[PoolTag.SFX].Despawn(transform);
    }
}
