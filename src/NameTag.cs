/*
 * A component with empty Start and Update methods.
 */
using UnityEngine;

public class NameTag : MonoBehaviour {

	void Start () {
	
	}
	

	void Update () {
	
	}
}
