/*
 * Passes TouchDestroyImmediate to IgnorePanel.Active on Start. Either that callback or AutoDestroy
 * stops IgnorePanel and destroys the object. End sets the animator's "end" flag, and Shake enables
 * the noteShake animator.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class NoteReward : MonoBehaviour
{
    public Animator animator;
    public Animator noteShake;
    private bool isShowed = false;

    private void Start()
    {
        IgnorePanel.Active(TouchDestroyImmediate);
    }

    public void Shake()
    {
        noteShake.enabled = true;
    }

    public void PlusNote()
    {
        isShowed = true;
    }

    public void End() { animator.SetBool("end", true); }

    public void AutoDestroy()
    {
        IgnorePanel.Stop();
        Destroy(this.gameObject);
    }

    private void TouchDestroyImmediate()
    {
        {
            IgnorePanel.Stop();
            Destroy(this.gameObject);
        }
    }
}
