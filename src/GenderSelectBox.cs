using UnityEngine;
using UnityEngine.UI;

public class GenderSelectBox : BaseView {

	[SerializeField]
	private Toggle _maleButton;
	[SerializeField]
	private Toggle _femaleButton;

	/// <summary>
	/// Stays -1 (none chosen) until a toggle changes. The male toggle sets 1 when on and 0 when
	/// off; the female toggle sets the opposite. The last change wins.
	/// </summary>
	public int Gender { get; private set; } = -1;

	protected override void OnAddEvent () {
		base.OnAddEvent ();
		this._maleButton.onValueChanged.AddListener (this.OnClickMaleButtonHandler);
		this._femaleButton.onValueChanged.AddListener (this.OnClickFemaleButtonHandler);
	}

	protected override void OnRemoveEvent () {
		base.OnRemoveEvent ();
		this._maleButton.onValueChanged.RemoveListener (this.OnClickMaleButtonHandler);
		this._femaleButton.onValueChanged.RemoveListener (this.OnClickFemaleButtonHandler);
	}

	private void OnClickMaleButtonHandler (bool value) {
		this.Gender = value ? 1 : 0;
	}

	private void OnClickFemaleButtonHandler (bool value) {
		this.Gender = value ? 0 : 1;
	}
}
