/*
 * Sets a CanvasScaler to constant pixel size every frame, in edit mode as well, with a scale
 * factor of screen width over height plus an offset; for example, 1920 by 1080 with offset 0 gives
 * about 1.78.
 */
using UnityEngine;
using UnityEngine.UI;

[ExecuteInEditMode]
public class FaceDance_UICanvasScaler : MonoBehaviour {

	[SerializeField] private CanvasScaler _canvasScaler;
	[SerializeField] private float _offset;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		if (_canvasScaler != null) {
			_canvasScaler.uiScaleMode = UnityEngine.UI.CanvasScaler.ScaleMode.ConstantPixelSize;
			_canvasScaler.scaleFactor = (float)Screen.width/(float)Screen.height+_offset;
		}
	}

	void OnValidate(){
		_canvasScaler = GetComponent<CanvasScaler>();
	}
}
