/*
 * Displays a short message at a given vertical offset and fades it in over 0.5 s; Start waits 2.5
 * s, fades it out over 0.5 s and then destroys the object.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class AlertText : MonoBehaviour
{
    public Text desTxt;
    [SerializeField] private CanvasGroup _canvasGroup;
    private float timeDestroy = 2.5f;

    public void Init(string des, int posY = 0)
    {
        desTxt.text = des;
        gameObject.transform.localPosition = new Vector3(0f, posY, 0f);
        _canvasGroup.DOFade(1f, 0.5f);
    }

    private void Start()
    {
        _canvasGroup.DOFade(0f, 0.5f).SetDelay(timeDestroy).OnComplete(() => { Destroy(gameObject); });
    }
}
