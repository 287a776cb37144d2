/*
 * Forwards this object's trigger enter, stay and exit callbacks to public UnityEvents, passing the
 * other collider along so that listeners added in code can react to contacts.
 */
using UnityEngine;
using UnityEngine.Events;

public class BallCollisionEvent : MonoBehaviour {

	public class ColliderEvent : UnityEvent<Collider> { }

	public ColliderEvent onTriggerEnter = new ColliderEvent();
	public ColliderEvent onTriggerStay = new ColliderEvent();
	public ColliderEvent onTriggerExit = new ColliderEvent();

	void OnTriggerEnter(Collider other) {
		onTriggerEnter.Invoke(other);
	}
	void OnTriggerStay(Collider other){
		onTriggerStay.Invoke(other);
	}
	void OnTriggerExit(Collider other){
		onTriggerExit.Invoke(other);
	}
}
