/*
 * Lets the user pick a gallery image and turns it into a 1024×1024 texture passed to
 * SelectImageHandler; in the editor, the default avatar from Controller is passed instead. The
 * gallery callback loads the file and copies it into a readable texture through a render texture.
 * It then crops the centered square and resamples that square bilinearly to SIZE before invoking
 * the handler.
 */
using UnityEngine;
using UnityEngine.UI;

public class ImagePick : BaseView {
	private const int SIZE = 1024;

	[SerializeField]
	private Button _pickButton;

	/// <summary>
	/// Static, so it is shared by all instances; holding the first path received makes the callback
	/// ignore further deliveries until PickImage clears it.
	/// </summary>
	private static string _path = string.Empty;

	private bool skip_load = false;
	public System.Action<Texture2D> SelectImageHandler;

	protected override void OnAddEvent () {
		base.OnAddEvent ();
		this._pickButton.onClick.AddListener (this.OnClickPickCameraButtonHandler);
	}

	protected override void OnRemoveEvent () {
		base.OnRemoveEvent ();
		this._pickButton.onClick.RemoveListener (this.OnClickPickCameraButtonHandler);
	}

	private void OnClickPickCameraButtonHandler () {
		this.PickImage ();
	}

	private Texture2D duplicateTexture (Texture2D source) {
		// Blitting into a temporary render texture and reading it back with ReadPixels gives a new
		// texture whose pixels GetPixels can read, whatever the source's read settings.
		RenderTexture renderTex = RenderTexture.GetTemporary (source.width, source.height, 0, RenderTextureFormat.ARGBFloat, RenderTextureReadWrite.Linear);

		Graphics.Blit (source, renderTex);
		RenderTexture previous = RenderTexture.active;
		RenderTexture.active = renderTex;
		Texture2D readableText = new Texture2D (source.width, source.height);
		readableText.ReadPixels (new Rect (0, 0, renderTex.width, renderTex.height), 0, 0);
		readableText.Apply ();
		// The previously active render texture is restored before the temporary one is released.
		RenderTexture.active = previous;
		RenderTexture.ReleaseTemporary (renderTex);
		return readableText;
	}

	private void OnImageLoad (Texture2D tex) {
		int resultWidth = SIZE;
		int resultHeight = SIZE;
		int x, y;
		Texture2D squareTexture = null;
		// Crops to the centered square of the shorter side: for 1600×900, x = |450 - 800| = 350
		// and y = 0, giving a 900×900 square.
		if (tex.width == tex.height) {
			x = 0;
			y = 0;
			squareTexture = new Texture2D (tex.width, tex.width);
			Color[] pixels = tex.GetPixels (x, y, tex.width, tex.width);
			squareTexture.SetPixels (pixels);
			squareTexture.Apply ();
		} else if (tex.width > tex.height) {
			x = Mathf.Abs (tex.height / 2 - tex.width / 2);
			y = 0;
			squareTexture = new Texture2D (tex.height, tex.height);
			Color[] pixels = tex.GetPixels (x, y, tex.height, tex.height);
			squareTexture.SetPixels (pixels);
			squareTexture.Apply ();
		} else {
			x = 0;
			y = Mathf.Abs (tex.height / 2 - tex.width / 2);
			squareTexture = new Texture2D (tex.width, tex.width);
			Color[] pixels = tex.GetPixels (x, y, tex.width, tex.width);
			squareTexture.SetPixels (pixels);
			squareTexture.Apply ();
		}
		Texture2D result = new Texture2D (resultWidth, resultHeight, squareTexture.format, false);
		// Each output pixel samples the square at (j/1024, i/1024), so a square of any size maps
		// onto SIZE×SIZE.
		for (int i = 0; i < result.height; ++i) {
			for (int j = 0; j < result.width; ++j) {
				Color newColor = squareTexture.GetPixelBilinear ((float)j / (float)result.width, (float)i / (float)result.height);
				result.SetPixel (j, i, newColor);
			}
		}
		result.Apply ();
		this.OnSelectImage (result);

		Resources.UnloadUnusedAssets ();
	}

	private Texture2D ScaleTexture (Texture2D source, int targetWidth, int targetHeight) {
		Texture2D result = new Texture2D (targetWidth, targetHeight, source.format, false);
		for (int i = 0; i < result.height; ++i) {
			for (int j = 0; j < result.width; ++j) {
				Color newColor = source.GetPixelBilinear ((float)j / (float)result.width, (float)i / (float)result.height);
				result.SetPixel (j, i, newColor);
			}
		}
		result.Apply ();
		return result;
	}

	protected virtual void OnSelectImage (Texture2D texture) {
		if (SelectImageHandler != null) {
			SelectImageHandler.Invoke (texture);
		}
	}

	public void PickImage () {
		if (Application.isEditor) {
			this.OnSelectImage (Controller.Instance.GetDefaultAvatar ());
			return;
		}

		_path = string.Empty;
		// The picked path arrives in this callback, and a null path is ignored; the returned
		// permission value is only logged.
		NativeGallery.Permission r = NativeGallery.GetImageFromGallery ((path) => {
			Debug.Log ("Image path: " + path);
			if (path != null && string.IsNullOrEmpty (_path)) {
				_path = path;
				// Create Texture from selected image
				Texture2D texture = NativeGallery.LoadImageAtPath (path, SIZE, true, true, false);
				if (texture == null) {
					Debug.Log ("Couldn't load texture from " + path);
					return;
				} else {
					Debug.Log ("TA: 1");

					Texture2D readableText = duplicateTexture (texture);
					// The loaded texture is destroyed once copied, and only the readable copy goes
					// on.
					Object.Destroy (texture);

					this.OnImageLoad (readableText);
				}
			}
		}, "Select a PNG image", "image/png", SIZE);
		Debug.Log ("Permission result: " + r);
	}
}
