using UnityEngine;
using DG.Tweening;

public class AnimBackground : MonoBehaviour {

	// Use this for initialization
	void Start () {
        // Grows to 1.2x over 10 seconds and shrinks back, looping forever (-1) with a linear ease.
        this.transform.DOScale (new Vector3 (1.2f, 1.2f, 1.2f), 10f).SetEase (Ease.Linear).SetLoops (-1, LoopType.Yoyo);
	}
	// Update is called once per frame
	void Update () {
		
	}
}
