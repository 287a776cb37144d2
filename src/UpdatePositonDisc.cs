/*
 * Moves this object onto the EnhancedScroller's Container each frame whenever their world
 * positions differ.
 */
using UnityEngine;
using EnhancedUI.EnhancedScroller;

public class UpdatePositonDisc : MonoBehaviour
{
    #region Overrides

    public GameObject ObjectParent;
    //<enhanced scroller reference
    public EnhancedScroller scroller;
    // Update is called once per frame

    private void Awake()
    {
        if(scroller != null)
        {
            ObjectParent = scroller.Container;
        }
    }
    /// <summary>
    /// If Awake found no container, Update looks it up again.
    /// </summary>
    void Update () 
    {
        if(ObjectParent == null && scroller != null)
        {
            ObjectParent = scroller.Container;
        }
        // The position is copied only when it differs.
        if (scroller != null && ObjectParent != null && this.gameObject.transform.position != ObjectParent.transform.position)
        {
            this.gameObject.transform.position = ObjectParent.transform.position;
        }
    }

    #endregion
}
