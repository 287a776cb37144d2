/*
 * Drives a meter shown as an image fill. IncreaseBar adds dt × incrSpeed; on reaching full it
 * empties the bar, plays a sound and returns level5 points. DecreaseBar drains it, stopping at
 * zero. GetLastCrazy turns a partial fill into points by bands of 0.2.
 */
using UnityEngine;
using UnityEngine.UI;

public class CrazyEffect : MonoBehaviour
{
    public Image fillbar;
    [SerializeField] float incrSpeed;
    [SerializeField] float dcrSpeed;

    [SerializeField] int level5 = 250;
    [SerializeField] int level4 = 200;
    [SerializeField] int level3 = 150;
    [SerializeField] int level2 = 100;
    [SerializeField] int level1 = 50;

    public int IncreaseBar(float dt)
    {
        // The image clamps fillAmount to 0..1, so full reads as exactly 1; for example 0.95 plus
        // 0.1 reaches 1, empties the bar and returns 250.
        fillbar.fillAmount += dt * incrSpeed;
        if (fillbar.fillAmount >= 1.0f)
        {
            fillbar.fillAmount = 0;

            ShowEffect(level5);
            return level5;
        }

        return 0;
    }

    public void DecreaseBar(float dt)
    {
        fillbar.fillAmount -= dt * dcrSpeed;
        if (fillbar.fillAmount <= 0)
        {
            fillbar.fillAmount = 0;
        }
    }

    public void ResetFillbar()
    {
        fillbar.fillAmount = 0;
    }

    /// <summary>
    /// Bands: [0.8,1) gives level4, [0.6,0.8) level3, [0.4,0.6) level2, [0.2,0.4) level1, and below
    /// 0.2 gives 0; a fill of 0.65 gives 150. The fill itself is left unchanged.
    /// </summary>
    public int GetLastCrazy()
    {
        int lvl = 0;
        if (fillbar.fillAmount >= 0.8f && fillbar.fillAmount < 1)
        {
            lvl = level4;
        }
        else if (fillbar.fillAmount >= 0.6f && fillbar.fillAmount < 0.8f)
        {
            lvl = level3;
        }
        else if (fillbar.fillAmount >= 0.4f && fillbar.fillAmount < 0.6f)
        {
            lvl = level2;
        }
        else if (fillbar.fillAmount >= 0.2f && fillbar.fillAmount < 0.4f)
        {
            lvl = level1;
        }
        ShowEffect(lvl);
        return lvl;
    }

    private void ShowEffect(int lvl)
    {
        // Only a result equal to level5 plays a sound.
        if (lvl == level5)
        {
            SoundManager.instance.PlaySound(SoundManager.AUDIOLIST.crazy_success_facedance);
        }
    }
}
