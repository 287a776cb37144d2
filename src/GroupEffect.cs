using UnityEngine;

/// <summary>
/// A group of on-screen effects (emoji, snowballs) shown and hidden together, e.g. while the gift
/// view covers the call.
/// </summary>
public class GroupEffect : MonoBehaviour
{
    public void Show()
    {
        gameObject.SetActive(true);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }
}
