/*
 * Shows a floating "+N" coin label at a given world position, then over one second raises it one
 * world unit while fading it out, and hides it once the fade finishes.
 */
using DG.Tweening;

using UnityEngine;
using UnityEngine.UI;
public class EffectAddcoin : MonoBehaviour
{	
	private const float DistanceMove = 1f;
	private const float TIME_MOVE = 1f;
	public CanvasGroup CanvasGroupCoin;
	public Text TextEffectAddCoin;

    public void RunEffect(Vector3 pos,int valueCoin)
    {
    	
        // Stops any running move tween on the label before reusing it.
        DOTween.Kill(CanvasGroupCoin.transform);
        DOTween.Kill(CanvasGroupCoin.alpha);
        TextEffectAddCoin.text = "+ "+valueCoin.ToString();
        CanvasGroupCoin.gameObject.SetActive(true);
        CanvasGroupCoin.alpha = 1;
        CanvasGroupCoin.transform.position = pos;
        // Applied after the world position is set, so the fixed left shift is in the parent's
        // local space.
        CanvasGroupCoin.transform.localPosition = new Vector3(CanvasGroupCoin.transform.localPosition.x - 265.96f,CanvasGroupCoin.transform.localPosition.y,CanvasGroupCoin.transform.localPosition.z);
        CanvasGroupCoin.transform.DOMoveY(pos.y + DistanceMove,TIME_MOVE);
        // Hiding on completion leaves the label inactive until the next call reactivates it.
        CanvasGroupCoin.DOFade(0,TIME_MOVE).OnComplete(()=>{CanvasGroupCoin.gameObject.SetActive(false);});
    }
}
