using UnityEngine;

/// <summary>
/// A marker that a list item shows or hides (the filter grid's "unlocked" mark).
/// </summary>
public class UISGToggle : MonoBehaviour
{
    public void Show()
    {
        gameObject.SetActive(true);
    }
}
