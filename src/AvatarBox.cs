/*
 * Shows an avatar for an id and url. A texture already cached in StorageTextureHelper is shown at
 * once; otherwise a coroutine downloads the url, adds the texture to that cache and shows it. The
 * _load flag limits each UpdateData to one download, and that download waits for OnActive while
 * the object is inactive in the hierarchy.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class AvatarBox : BaseView {

	[SerializeField]
	private RawImage _image;

	private string _url;
	private bool _load;
	private string _id;

	private Coroutine _loadCoroutine;

	public void UpdateData (Texture2D texture) {
		_image.gameObject.SetActive (true);
		_image.texture = texture;
	}

	protected override void OnActive () {
		base.OnActive ();
		this.LoadAvatar ();
	}

	public void UpdateData (string id, string url) {
		this._id = id;
		this._url = url;

		this._image.texture = Controller.Instance.GetNonAvatar ();
		// Clearing the flag lets LoadAvatar, called here or from OnActive, start a download for
		// the new url.
		this._load = false;

		if (string.IsNullOrEmpty (this._url)) {
			return;
		}

		StorageTextureHelper.TextureItem _cacheTextureItem = SingletonPersistent<StorageTextureHelper>.Instance.GetTextureItem (this._id);
		if (_cacheTextureItem != null) {
			this._image.gameObject.SetActive (true);
			this._image.texture = _cacheTextureItem.GetTexture (this);
			this._load = true;
			return;
		}

		if (this.gameObject.activeInHierarchy) {
			this.LoadAvatar ();
		}
	}

	private void LoadAvatar () {
		if (this._load) {
			return;
		}
		this._load = true;
		// An earlier download still running is stopped so its result cannot replace this one's.
		if (this._loadCoroutine != null) {
			this.StopCoroutine (this._loadCoroutine);
		}
		this._loadCoroutine = this.StartCoroutine (this.IE_LoadTexture (this._id, this._url));
	}

	private IEnumerator IE_LoadTexture (string id, string url) {
		if (string.IsNullOrEmpty (url)) {
			yield break;
		}
		WWW _www = new WWW (url);
		yield return _www;
		if (_www.isDone && string.IsNullOrEmpty (_www.error)) {
			//show texture
			this._image.gameObject.SetActive (true);
			StorageTextureHelper.TextureItem _t = SingletonPersistent<StorageTextureHelper>.Instance.AddTextureItem (id, _www.texture);
			if (_t != null) {
				this._image.texture = _t.GetTexture (this);
			}
		}
	}
}
