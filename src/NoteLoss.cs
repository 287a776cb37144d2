/*
 * Destroys its own GameObject when AutoDestroy is called.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class NoteLoss : MonoBehaviour
{
    public void AutoDestroy()
    {
        Destroy(this.gameObject);
    }
}
