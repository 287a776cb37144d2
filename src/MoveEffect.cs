/*
 * Each time the object becomes active, it snaps back to the position recorded in Start and tweens
 * to _toLocalPosition after _delay, hiding itself afterwards if _autoHide is set. Its tweens are
 * killed when it is destroyed.
 */
using UnityEngine;
using DG.Tweening;

public class MoveEffect : BaseView {

	[SerializeField]
	private float _delay;

	private Vector3 _oldLocalPosition;
	[SerializeField]
	private Vector3 _toLocalPosition = new Vector3 (0, 10, 0);
	[SerializeField]
	private float _time = 0.5f;

	[SerializeField]
	private bool _autoHide = true;


	protected override void Start () {
		base.Start ();
		this._oldLocalPosition = this.transform.localPosition;
	}

	protected override void OnActive () {
		base.OnActive ();

		transform.localPosition = _oldLocalPosition;
		this.transform.DOLocalMove (this._toLocalPosition, this._time).SetDelay (this._delay).OnComplete (() => {
			if (this._autoHide) {
				this.gameObject.SetActive (false);
			}
		});
	}

	protected override void OnDestroy () {
		base.OnDestroy ();
		this.transform.DOKill ();
	}
}
