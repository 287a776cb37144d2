/*
 * Adds feedback to a button: a SoundManager sound (btn_tap by default) on each click, and a 0.2
 * second scale tween to 1.2 on press and back to 1 on release. The click listener exists only
 * while the component is enabled.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using DG.Tweening;

[DisallowMultipleComponent]
public class EffectButton : MonoBehaviour, IPointerDownHandler, IPointerUpHandler {

	[SerializeField]
	private Button _button;
	[SerializeField]
	private SoundManager.AUDIOLIST _audio = SoundManager.AUDIOLIST.btn_tap;

	private void OnEnable () {
		this._button.onClick.AddListener (this.OnClickButtonHandler);
	}

	private void OnDisable () {
		this._button.onClick.RemoveListener (this.OnClickButtonHandler);
	}

	private void OnClickButtonHandler () {
		SoundManager.instance.PlaySound (this._audio);
	}

	public void OnPointerDown (PointerEventData eventData) {
		this.transform.DOScale (1.2f, 0.2f);
	}

	public void OnPointerUp (PointerEventData eventData) {
		this.transform.DOScale (1f, 0.2f);
	}

	private void OnValidate () {
		this._button = GetComponent<Button> ();
	}
}
