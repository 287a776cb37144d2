/*
 * Popup that receives a Texture2D callback through a Hashtable when shown, and on a button press
 * asks the Controller for a screenshot. Inside the screenshot callback it works out the
 * screen-pixel corners of the capture view: the local rect corners are moved into world space
 * through this popup's transform, then projected through the main camera.
 */
using System;
using System.Collections;
using Zalvevik.Common.Http;
using Zalvevik.Common.Popup;
using GameSparks.Api.Responses;
using UnityEngine;
using UnityEngine.UI;

public class AvatarCaptrurePopup : BasePopup {
	private const string HANDLER = "Handler";
	
	[SerializeField] private Button _captrureButton;
	[SerializeField] private RectTransform _captrureView;
	
	private Action<Texture2D> _imageCaptrureHandler;

	public override string PopupName => "AvatarCaptrure";

	protected override void OnShow(object data){
		base.OnShow(data);
		if(data != null){
			Hashtable parameter = data as Hashtable;
			// Any value under the Handler key that is not an Action<Texture2D> leaves the handler
			// null.
			_imageCaptrureHandler = parameter[HANDLER] as Action<Texture2D>;
		}
	}

	protected override void OnAddEvent(){
		base.OnAddEvent();
		_captrureButton.onClick.AddListener(OnClickCaptrureButtonHandler);
	}
	
	protected override void OnRemoveEvent(){
		base.OnRemoveEvent();
		_captrureButton.onClick.RemoveListener(OnClickCaptrureButtonHandler);
	}

	private void OnClickCaptrureButtonHandler(){
		Controller.Instance.CaptureScreenshot((Texture2D texture) => {
			Vector2 minPosition = getMinPositionCropImage();
			Vector2 maxPosition = getMaxPositionCropImage();
		});
	}

	/// <summary>
	/// Treats localPosition as the view's centre and the popup as its parent, so this is the
	/// bottom-left corner only with a centred pivot; e.g. at (0,0) with a 200x100 rect it gives
	/// (-100,-50) before projection.
	/// </summary>
	private Vector2 getMinPositionCropImage(){
		Vector2 position = _captrureView.localPosition;
		position.x -= _captrureView.rect.width / 2;
		position.y -= _captrureView.rect.height / 2;

		var localPoint = transform.TransformPoint(position);
		var screenPoint = Camera.main.WorldToScreenPoint(localPoint);
		
		return screenPoint;
	}
	
	/// <summary>
	/// Mirror of the minimum corner; the same 200x100 rect at (0,0) gives (100,50) before
	/// projection.
	/// </summary>
	private Vector2 getMaxPositionCropImage(){
		Vector2 position = _captrureView.localPosition;
		position.x += _captrureView.rect.width / 2;
		position.y += _captrureView.rect.height / 2;

		var localPoint = transform.TransformPoint(position);
		var screenPoint = Camera.main.WorldToScreenPoint(localPoint);
		
		return screenPoint;
	}
}
