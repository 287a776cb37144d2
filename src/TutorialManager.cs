/*
 * A two-step tutorial run by the base view's init and event hooks. Init shows profilerHintObj, the
 * first Next press crossfades to findHintObj, and the second press unloads the tutorial.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class TutorialManager : BaseView
{
    public GameObject profilerHintObj;
    public GameObject findHintObj;
    public Button nextBtn;

    private int index = 1;

    protected override void OnAddEvent()
    {
        base.OnAddEvent();
        nextBtn.onClick.AddListener(onTutorial);
    }

    protected override void OnRemoveEvent()
    {
        base.OnRemoveEvent();
        nextBtn.onClick.RemoveListener(onTutorial);
    }

    protected override void OnInit()
    {
        base.OnInit();
        onTutorial();
    }

    private void onTutorial()
    {
        switch (index)
        {
            case 1:
                onChangeHint(null,profilerHintObj);
                break;
            case 2:
                onChangeHint(profilerHintObj,findHintObj);
                break;
            case 3:
                Utilities.UnloadGameObject(gameObject);
                break;
        }

        // index runs 1, 2, 3; any later press matches no case and only increases the count.
        index++;
    }
    
    private void onChangeHint(GameObject from, GameObject to)
    {
        if (from != null)
            from.GetComponent<CanvasGroup>().DOFade(0f, 0.3f).OnComplete(() => { from.SetActive(false); } );
        if (to != null)
        {
            // The alpha isn't set to 0 first, so the fade starts from the CanvasGroup's current
            // alpha.
            to.SetActive(true);
            to.GetComponent<CanvasGroup>().DOFade(1f, 0.3f);
        }
    }
}
