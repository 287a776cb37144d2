/*
 * Fades a CanvasGroup according to the distance between this object and a target. Because of
 * ExecuteInEditMode, this also happens in the editor.
 */
using DG.Tweening;
using UnityEngine;

[ExecuteInEditMode]
public class OpacityChatBoxEffect : MonoBehaviour
{
    [SerializeField]
    private CanvasGroup _canvasGroup;
    [SerializeField]
    private Transform _target;
    [SerializeField]
    private float _distance = 5f;

    void Start()
    {
    }

    private void OnEnable()
    {
        // Starts fully transparent until the next LateUpdate computes alpha.
        _canvasGroup.alpha = 0;
    }

    void LateUpdate()
    {
        if (_target != null)
        {
            // Only x and y count, since both positions pass through Vector2.
            Vector2 chatBoxPosition = _target.transform.position;
            Vector2 targetPosition = transform.position;
            var newDis = Vector2.Distance(chatBoxPosition, targetPosition);
            var rateMove = newDis / _distance;
            // With _distance 5 and a distance of 2, alpha is 0.6; at a distance of 5 or more it is
            // 0 or below.
            _canvasGroup.alpha = 1 - rateMove;
        }
    }

    private void OnValidate()
    {
        // Whenever the inspector validates, this finds or adds a CanvasGroup on this object.
        _canvasGroup = gameObject.GetComponent<CanvasGroup>();
        if (_canvasGroup == null)
        {
            _canvasGroup = gameObject.AddComponent<CanvasGroup>();
        }
    }
}
