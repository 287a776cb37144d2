using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(SlideBox))]
public class AutoSwipeSlideBox : MonoBehaviour {

	public float AutoSwipeDelay = 2f;
	private SlideBox _slideBox;
	private float timer;

	// Use this for initialization
	void Start () {
		_slideBox = GetComponent<SlideBox>();
	}
	
	// Update is called once per frame
	void Update () {
		timer += Time.deltaTime;
		if (timer/AutoSwipeDelay > 1f) {
			// Subtracting keeps the leftover time, so swipes keep a steady period. A swipe fires
			// only once the delay is strictly exceeded.
			timer -= AutoSwipeDelay;
			_slideBox.Next();
		}
	}
}
