using UnityEngine;

/// <summary>
/// This turns the object to face the main camera each frame.
/// </summary>
public class LookAtCamera : MonoBehaviour {

    Transform target;
	// Use this for initialization
	void Start () {
        // An object tagged MainCamera must exist at Start.
        target = GameObject.FindWithTag("MainCamera").gameObject.transform;
    }
	
	// Update is called once per frame
	void Update () {
        if (target)
        {
            Vector3 dir = target.position - transform.position;
            Quaternion rot = Quaternion.LookRotation(dir);
            // Zeroing the raw quaternion's x component and then assigning it changes the rotation
            // approximately, without renormalising.
            rot.x = 0;
            transform.rotation = rot;
        }
    }
}
