/*
 * Spawns DROP_PAPER shuriken effects at the world positions of five star objects and plays star
 * sounds, through public methods that take no parameters.
 */
using UnityEngine;

public class StarAnim : MonoBehaviour
{
    public GameObject star1;
    public GameObject star2;
    public GameObject star3;
    public GameObject star4;
    public GameObject star5;

    public void star_1()
    {
        Shurikens.Instance.Active(ShurikenType.DROP_PAPER, star1.transform.position);
    }

    public void star_2()
    {
        Shurikens.Instance.Active(ShurikenType.DROP_PAPER, star2.transform.position);
    }

    public void star_3()
    {
        Shurikens.Instance.Active(ShurikenType.DROP_PAPER, star3.transform.position);
    }

    public void star_4()
    {
        Shurikens.Instance.Active(ShurikenType.DROP_PAPER, star4.transform.position);
    }

    public void star_5()
    {
        Shurikens.Instance.Active(ShurikenType.DROP_PAPER, star5.transform.position);
    }

    /// <summary>
    /// Spawns five effects in one call, from star1 through star5, each at its star's current
    /// position.
    /// </summary>
    public void star_all()
    {
        Shurikens.Instance.Active(ShurikenType.DROP_PAPER, star1.transform.position);
        Shurikens.Instance.Active(ShurikenType.DROP_PAPER, star2.transform.position);
        Shurikens.Instance.Active(ShurikenType.DROP_PAPER, star3.transform.position);
        Shurikens.Instance.Active(ShurikenType.DROP_PAPER, star4.transform.position);
        Shurikens.Instance.Active(ShurikenType.DROP_PAPER, star5.transform.position);
    }

    public void playSound()
    {
        Sounds.PlaySound(SoundAudio.Star);
    }

    /// <summary>
    /// Plays the Reach45stars sound, not the Star sound that playSound uses.
    /// </summary>
    public void playYeehSound()
    {
        Sounds.PlaySound(SoundAudio.Reach45stars);
    }

}
