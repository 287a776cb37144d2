using UnityEngine;

/// <summary>
/// The menu's tutorial overlay. isVisible is true while it is shown, so the back key does not
/// leave the menu under it.
/// </summary>
public class TutorialSceneController : MonoBehaviour
{
    public static bool isVisible;

    private void OnEnable()
    {
        isVisible = true;
    }

    private void OnDisable()
    {
        isVisible = false;
    }
}
