/*
 * Steps through an array of hint objects, one per Next press. The first hint appears when Start
 * runs; each later press fades the previous hint out and the next one in over 0.3 s. The press
 * after the last hint runs the stored callback and unloads the tutorial.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class TutorialGame : MonoBehaviour
{
    public GameObject[] gameObjectsHint;
    public Button nextBtn;
    private int index = 0;

    private System.Action callback;

    private void Start()
    {
        nextBtn.onClick.AddListener(onTutorial);
        onTutorial();
    }

    public void Init(System.Action _callback = null)
    {
        if (_callback != null)
        {
            callback = _callback;
        }
    }

    private void onTutorial()
    {
        if (index == 0)
        {
            onChangeHint(null,gameObjectsHint[index]);
        }
        else if( gameObjectsHint.Length >= index + 1 )
        {
            onChangeHint(gameObjectsHint[index - 1],gameObjectsHint[index]);
        }
        else
        {
            if (callback != null)
            {
                callback.Invoke();
            }
            Utilities.UnloadGameObject(gameObject);
        }

        index++;
    }

    private void onChangeHint(GameObject from = null, GameObject to = null)
    {
        if (from != null)
            from.GetComponent<CanvasGroup>().DOFade(0f, 0.3f).OnComplete(() => { from.SetActive(false); } );
        if (to != null)
        {
            to.SetActive(true);
            to.GetComponent<CanvasGroup>().alpha = 0;
            to.GetComponent<CanvasGroup>().DOFade(1f, 0.3f);
        }
    }
}
