/*
 * Gives its canvas the main camera as render camera when none is set, in edit mode as well.
 */
using UnityEngine;

[ExecuteInEditMode]
public class CameraCanvas : MonoBehaviour {
	[SerializeField]
	private Canvas _canvas;

	private void Awake () {
		if (_canvas.worldCamera == null) {
			_canvas.worldCamera = Camera.main;
		}
	}

	private void OnValidate () {
		this._canvas = GetComponent<Canvas> ();
	}
}
