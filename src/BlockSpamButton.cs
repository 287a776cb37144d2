/*
 * After each click, makes its button non-interactable for _time seconds (0.5 by default), so
 * repeated taps in that window are ignored.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class BlockSpamButton : BaseView {
	[SerializeField]
	private Button _button;
	[SerializeField]
	private float _time = 0.5f;

	protected override void OnAddEvent () {
		base.OnAddEvent ();
		this._button.onClick.AddListener (this.OnClickButtonHandler);
	}

	protected override void OnRemoveEvent () {
		base.OnRemoveEvent ();
		this._button.onClick.RemoveListener (this.OnClickButtonHandler);
	}

	private IEnumerator IE_BlockButton () {
		// A second coroutine started while the button is off ends here, so only the first one
		// turns it back on.
		if (!_button.interactable) {
			yield break;
		}
		_button.interactable = false;
		yield return new WaitForSeconds (this._time);
		_button.interactable = true;
	}

	private void OnClickButtonHandler () {
		this.StartCoroutine (this.IE_BlockButton ());
	}

	private void OnValidate () {
		this._button = GetComponent<Button> ();
	}
}
