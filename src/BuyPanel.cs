/*
 * A purchase panel: AddItem parents item entries under buyGroup, and OkButtonClicked sums their
 * ItemFilter costs. A zero total goes straight to the VisagePlay scene. An affordable total is
 * deducted, shown as a floating minus label, recorded as unlocks and saved, then the same scene
 * change follows. Otherwise a not-enough label shows for two seconds. The _isProcess flag blocks
 * OK and Close while the panel scales in or out, and Close destroys every entry once its scale-out
 * ends.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class BuyPanel : MonoBehaviour
{
	public Text userCoinText;
	public Text notEnough;
	public Text minus;
	public GameObject buyGroup;

	/// <summary>
	/// Set on entry to each handler and cleared only by tween completions and the not-enough
	/// branch, so after a purchase or a zero total, later taps are ignored.
	/// </summary>
	bool _isProcess;

	// Use this for initialization
	void Start ()
	{
		userCoinText.text = SingletonMono<CoinManager>.Instance.GetCoin ().ToString ();
		_isProcess = false;
	}

	public void AddItem (GameObject obj)
	{
		obj.transform.SetParent (buyGroup.transform, false);
	}

	public void OkButtonClicked ()
	{
		if (!_isProcess) {
			_isProcess = true;
			int totalCoin = 0;
			// Only active ItemFilter components count; items costing 30 and 20 give totalCoin 50.
			ItemFilter[] arrItemFilter = buyGroup.GetComponentsInChildren<ItemFilter> ();
			foreach (ItemFilter item in arrItemFilter) {
				totalCoin += item.coin;
			}
			if (totalCoin == 0) {
				Sounds.PlaySound (SoundAudio.ChangeScene);
				SingletonMono<Shurikens>.Instance.Active (ShurikenType.CHANGE_SCENE, () => {
					SceneManager.LoadScene ("VisagePlay");
				});

				return;
			}
			if (totalCoin <= SingletonMono<CoinManager>.Instance.GetCoin ()) {
				SingletonMono<CoinManager>.Instance.AddCoin (-totalCoin, false);
				userCoinText.text = SingletonMono<CoinManager>.Instance.GetCoin ().ToString ();

				minus.gameObject.SetActive (true);
				minus.text = "-" + totalCoin;
				LeanTween.moveY (minus.gameObject.GetComponent<RectTransform> (), -75, 1f)
					.setEaseOutCubic ()
					.setOnComplete (() => {
						minus.gameObject.SetActive (false);
					});

				foreach (ItemFilter item in arrItemFilter) {
					SingletonMono<CoinManager>.Instance.AddUnlockId (item.id);
				}

				SingletonMono<VisageFilterController>.Instance.SaveAfterBuy ();

				Sounds.PlaySound (SoundAudio.ChangeScene);
				SingletonMono<Shurikens>.Instance.Active (ShurikenType.CHANGE_SCENE, () => {
					SceneManager.LoadScene ("VisagePlay");
				});
			} else {
				_isProcess = false;
				notEnough.gameObject.SetActive (true);
				// Cancelling first restarts the two-second timer on repeated taps, so an older
				// call cannot hide the label early.
				CancelInvoke ("HideText");
				Invoke ("HideText", 2f);
			}
		}
	}

	void HideText ()
	{
		notEnough.gameObject.SetActive (false);
	}

	public void CloseButtonClicked ()
	{
		if (!_isProcess) {
			_isProcess = true;
            IgnorePanel.Active (null);
            Sounds.PlaySound (SoundAudio.ExitPanel);
			// Stops any running tween on this object so the scale-in cannot fight the scale-out.
			LeanTween.cancel (gameObject);
			LeanTween.scale (GetComponent<RectTransform> (), Vector3.zero, 0.5f)
				.setEaseInBack ()
				.setOnComplete (() => {
					_isProcess = false;
					gameObject.SetActive (false);
					BlackPanel.Stop ();
                    IgnorePanel.Stop ();
				    ClearChildren ();
				});
		}
	}

	public void ShowBuyPanel ()
	{
		_isProcess = true;
		gameObject.SetActive (true);
		transform.localScale = Vector3.zero;

		BlackPanel.Active (true);
        IgnorePanel.Active (null);

        LeanTween.scale (GetComponent<RectTransform> (), Vector3.one, 1f)
			.setEaseOutBack ()
			.setOnComplete (() => {
				_isProcess = false;
                IgnorePanel.Stop ();
			});
	}

	public void ClearChildren()
	{
		foreach(Transform item in buyGroup.transform)
		{
			// Destroy takes effect at frame end, so the loop still visits every child.
			Destroy(item.gameObject);
		}
	}

}
