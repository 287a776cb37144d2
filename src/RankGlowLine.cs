/*
 * Caches the Animator on Awake; FinishAnimation then disables it and deactivates the object.
 */
using UnityEngine;

public class RankGlowLine : MonoBehaviour
{
    private Animator animator;

    private void Awake()
    {
        animator = gameObject.GetComponent<Animator>();
    }



    public void FinishAnimation()
    {
        animator.enabled = false;
        gameObject.SetActive(false);
    }
}
