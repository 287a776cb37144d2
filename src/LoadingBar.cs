/*
 * Every frame, in edit mode too, sets an image's width to _percent × _max, clamped between _min
 * and _max.
 */
using UnityEngine;
using UnityEngine.UI;

[ExecuteInEditMode]
public class LoadingBar : MonoBehaviour {

	[SerializeField]
	private Image _image;
	[Range (0, 1)]
	[SerializeField]
	private float _percent;
	[SerializeField]
	private float _min = 20;
	[SerializeField]
	private float _max = 20;

	private void Start () {

	}

	private void Update () {
		if (_image) {
			// With _min 20 and _max 300, a percent of 0.5 gives 150, while 0.02 gives 6, which is
			// raised to 20.
			float sizeX = this._percent * this._max;
			if (sizeX < this._min) {
				sizeX = this._min;
			}
			if (sizeX > this._max) {
				sizeX = this._max;
			}
			Vector2 sizeData = this._image.rectTransform.sizeDelta;
			sizeData.x = sizeX;
			this._image.rectTransform.sizeDelta = sizeData;
		}
	}

	public void UpdateData (float percent) {
		this._percent = percent;
	}
}
