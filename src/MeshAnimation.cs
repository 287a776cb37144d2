/*
 * Plays a fixed face animation sequence on a mesh.
 */
using System.Collections;
using UnityEngine;

public class MeshAnimation : MonoBehaviour
{
    public MeshRenderer meshAnimation;
    public MeshRenderer meshAnimationHead;
    public float scaleX;
    public float scaleY;
    public Animator animator;

    public void RunMeshColor()
    {
    }
    /// <summary>
    /// A coroutine that hides the head mesh, shows the animated mesh, and plays AnimFace, AnimFace1
    /// and AnimFace2 one second apart. It only advances when run with StartCoroutine.
    /// </summary>
    public IEnumerator RunAnim() {
        meshAnimationHead.gameObject.SetActive(false);
        meshAnimation.gameObject.SetActive(true);
        animator.Play("AnimFace");
        yield return new WaitForSeconds(1f);
        animator.Play("AnimFace1");
        yield return new WaitForSeconds(1f);
        animator.Play("AnimFace2");

        yield break;
    }
    
}
