/*
 * Lets the user drag a panel horizontally between its start position and a hidden position to the
 * left. Releasing nearer the hidden side, or swiping left, slides the panel out and then calls
 * Controller.GotoFindMatch. The _goto flag makes that exit run at most once and blocks any later
 * return tween.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using DG.Tweening;

public class DragForMatching : BaseView, IBeginDragHandler, IDragHandler, IEndDragHandler {

	[SerializeField]
	private Transform _panel;
	[SerializeField]
	private SwipeDirection _swipeDirection;

	private Vector2 _beginPosition;

	private Vector3 _panelBeginPosition;

	private Vector3 _local;

	private Vector2 _showPosition;
	private Vector2 _hidePosition;

	private bool _goto;

	private float _time;

	protected override void OnInit () {
		base.OnInit ();
		this._showPosition = this._panel.localPosition;
		this._hidePosition = this._showPosition;
		// Hidden x is minus the panel width, so an 800-wide panel hides at -800.
		this._hidePosition.x = -(this._panel as RectTransform).rect.width;
	}

	protected override void OnAddEvent () {
		base.OnAddEvent ();
		if (this._swipeDirection != null) {
			this._swipeDirection.SwipeHandler += this.OnSwipeHandler;
		}
	}

	protected override void OnRemoveEvent () {
		base.OnRemoveEvent ();
		if (this._swipeDirection != null) {
			this._swipeDirection.SwipeHandler -= this.OnSwipeHandler;
		}
	}

	private void OnSwipeHandler (Swipe swipe) {
		if (swipe == Swipe.left) {
			this.GotoFindMatch ();
		}
	}

	public void OnBeginDrag (PointerEventData eventData) {
		this._time = Time.time;
		this._panelBeginPosition = this._panel.localPosition;
		RectTransformUtility.ScreenPointToLocalPointInRectangle (this.transform as RectTransform, eventData.position, Camera.main, out this._beginPosition);
	}

	public void OnDrag (PointerEventData eventData) {
		Vector2 _localPoint;
		RectTransformUtility.ScreenPointToLocalPointInRectangle (this.transform as RectTransform, eventData.position, Camera.main, out _localPoint);

		// The delta is measured from where the drag began and added to the panel's position
		// at the start of the drag.
		Vector2 _delta = _localPoint - this._beginPosition;

		_local = this._panelBeginPosition;
		_local += (Vector3)_delta;
		_local.y = this._panel.localPosition.y;
		_local.z = this._panel.localPosition.z;

		// Clamps x to the range from hide x to 0, so with width 800 a drag of -1000 stops at -800.
		if (_local.x > 0) {
			_local.x = 0;
		}
		if (_local.x < this._hidePosition.x) {
			_local.x = this._hidePosition.x;
		}
		// The panel follows only after the drag has lasted over 0.15 seconds, and each move is a
		// 0.2 second tween.
		if (Time.time - this._time > 0.15f) {
			this._panel.DOLocalMove (this._local, 0.2f);
		}
	}

	public void OnEndDrag (PointerEventData eventData) {
		Vector3 local = this._panel.localPosition;
		// Goes to the nearer rest position: with show at 0 and hide at -800, releasing at -450
		// exits and releasing at -350 returns.
		if (Vector2.Distance (local, this._hidePosition) < Vector2.Distance (local, this._showPosition)) {
			this.GotoFindMatch ();
		} else {
			this.GoBack ();
		}
	}

	private void GoBack () {
		if (this._goto) {
			return;
		}
		this._panel.DOLocalMove (this._showPosition, 0.3f);
	}

	private void GotoFindMatch () {
		if (this._goto) {
			return;
		}
		this._goto = true;
		// Drag tweens are killed first so they cannot move the panel during the exit tween.
		this._panel.DOKill (false);
		this._panel.DOLocalMove (this._hidePosition, 0.3f).OnComplete (() => {
			Controller.Instance.GotoFindMatch ();
		});
	}
}
