using System.Collections;
using UnityEngine;

/// <summary>
/// A snowball thrown at the player's face: it flies from its start to its target (local
/// positions), shows its splash, then removes itself. FaceCore throws a copy per snowball.
/// </summary>
public class SnowBallMovement : MonoBehaviour
{
    [SerializeField] private Vector3 _fromLocalPosition = new Vector3(0f, -5f, 0f);
    [SerializeField] private Vector3 _toLocalPosition = Vector3.zero;
    [SerializeField] private float _flyTime = 0.5f;
    [SerializeField] private GameObject _splash;
    [SerializeField] private float _splashTime = 1f;

    public void ThrowSnowBall()
    {
        StopAllCoroutines();
        StartCoroutine(IE_Throw());
    }

    private IEnumerator IE_Throw()
    {
        if (_splash != null)
        {
            _splash.SetActive(false);
        }

        float time = 0f;
        while (time < _flyTime)
        {
            transform.localPosition = Vector3.Lerp(_fromLocalPosition, _toLocalPosition, time / _flyTime);
            yield return null;
            time += Time.deltaTime;
        }
        transform.localPosition = _toLocalPosition;

        if (_splash != null)
        {
            _splash.SetActive(true);
        }
        yield return new WaitForSeconds(_splashTime);
        Destroy(gameObject);
    }
}
