/*
 * Removes its own game object through Utilities.UnloadGameObject when the close button or the
 * backdrop button is clicked; subclasses may override Awake or onCloseClick.
 */
using UnityEngine;
using UnityEngine.UI;

public class ClosePanel : MonoBehaviour
{
	public Button closeBtn;
	public Button blackPanelCloseBtn;

	public virtual void Awake()
	{
		closeBtn.onClick.AddListener(onCloseClick);
		closeBtn.onClick.AddListener(onAnimButton);
		blackPanelCloseBtn.onClick.AddListener(onCloseClick);
	}

	public virtual void onCloseClick()
	{
		Utilities.UnloadGameObject(this.gameObject);
	}

	void onAnimButton()
	{
	}
}
