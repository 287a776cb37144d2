/*
 * Switches from the filter screen to the play screen, either with a two-second cross-fade or
 * instantly when the static tutorial flag is set at Awake.
 */
using DG.Tweening;
using UnityEngine;

public class ManagerScenePlaySingle : SingletonMono<ManagerScenePlaySingle>
{
    public CanvasGroup FilterScene, PlayScene;
    public static bool isTutorialFirst = false;

    private void Awake()
    {
        if (isTutorialFirst)
            PlayTutorial();
    }

    public void Play()
    {
        PlayScene.gameObject.SetActive(true);
        PlayScene.DOFade(1, 2f);
        // The filter screen is hidden only after its fade has finished.
        FilterScene.DOFade(0, 2f).OnComplete(() => { FilterScene.gameObject.SetActive(false); });
    }

    public void PlayTutorial()
    {
        PlayScene.gameObject.SetActive(true);
        PlayScene.alpha = 1;
        FilterScene.gameObject.SetActive(false);
    }
}
