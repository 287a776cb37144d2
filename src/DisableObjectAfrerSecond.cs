/*
 * Deactivates its own GameObject a set number of seconds after each time it is enabled.
 */
using UnityEngine;

public class DisableObjectAfrerSecond : MonoBehaviour {

    public float time = 1f;

    private void OnEnable ()
    {
        Invoke ("DisableObject", this.time);
    }

    private void DisableObject ()
    {
        this.gameObject.SetActive (false);
    }
}
