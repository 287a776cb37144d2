/*
 * Forwards a zoom value to FDController.Instance.cameraZoom when effect is true; Awake and
 * recreateTexture do nothing, and the texture fields are never read here.
 */
using UnityEngine;
using UnityEngine.UI;

public class CameraZoomSlider: MonoBehaviour
	{
        public Image background;
        public Slider slider;
        public Image[] components;
        Texture2D tex;
		float width = 0;
		float height = 0;
		int length;
		Vector2 coord;
		Color32[] texPixels;
		RectTransform rect;
		Texture2D origin;
		bool isProcessed;
		public float radius = 1.0f;
		Color col = new Color(1,1,1,0.0f);

        void Awake()
        {
        }

        private void recreateTexture()
        {
        }

		/// <summary>
		/// Passing effect = false makes the call do nothing, so a caller can move the slider
		/// without zooming the camera.
		/// </summary>
		public void Move(float value, bool effect = true)
        {
            if (effect)
            {
                FDController.Instance.cameraZoom(value);
            }
        }
	}
