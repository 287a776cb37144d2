/*
 * Caps a Text's layout width. Each LateUpdate, in edit mode too, it measures the text's preferred
 * width times _ratio. It then sets the LayoutElement's preferred width to _maxSize when that width
 * reaches the cap, or to -1 otherwise.
 */
using UnityEngine;
using UnityEngine.UI;

[ExecuteInEditMode]
public class MaxWidthText : MonoBehaviour {

	[SerializeField]
	private Text _text;
	[SerializeField]
	private LayoutElement _layoutElement;

	[SerializeField]
	private float _maxSize = 500;

	[Range (0f, 3f)]
	[SerializeField]
	private float _ratio = 1;

	private RectTransform rectTransform {
		get { return this.transform as RectTransform; }
	}

	private Vector2 Calculator (string text) {
		TextGenerator textGenerator = new TextGenerator ();
		TextGenerationSettings generationSettings = _text.GetGenerationSettings (_text.rectTransform.rect.size);
		float width = textGenerator.GetPreferredWidth (text, generationSettings) * this._ratio;
		float height = textGenerator.GetPreferredHeight (text, generationSettings) * this._ratio;
		return new Vector2 (width, height);
	}

	private void LateUpdate () {
		if (Calculator (_text.text).x >= this._maxSize) {
			this._layoutElement.preferredWidth = this._maxSize;
		} else {
			// A value of -1 leaves the preferred width unset, so layout falls back to the text's
			// own size.
			this._layoutElement.preferredWidth = -1;
		}
	}

	private void OnValidate () {
		_text = GetComponent<Text> ();
		_layoutElement = GetComponent<LayoutElement> ();
		// A LayoutElement is added when missing, so LateUpdate has one to write to.
		if (_layoutElement == null) {
			_layoutElement = gameObject.AddComponent<LayoutElement> ();
		}
	}
}
