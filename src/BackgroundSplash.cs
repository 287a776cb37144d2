/*
 * Shows the splash background for the saved BackgroundType. Start reads SaveTag.BG_Type from
 * PlayerPrefs, using 1 when nothing is saved, and picks the matching sprite. An unmatched value
 * keeps whatever sprite the renderer already has.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class BackgroundSplash : MonoBehaviour
{
    public BackgroundSplashSprite sprites;
    public SpriteRenderer background;

    void Start()
    {
        switch ((BackgroundType)PlayerPrefs.GetInt(SaveTag.BG_Type, 1))
        {
            case BackgroundType.GREEN:
                background.sprite = sprites.bgGreen;
                break;
            case BackgroundType.BLUE:
                background.sprite = sprites.bgBlue;
                break;
            case BackgroundType.RED:
                background.sprite = sprites.bgRed;
                break;
            case BackgroundType.BROWN:
                background.sprite = sprites.bgBrown;
                break;
            default:
                break;
        }
    }
}
