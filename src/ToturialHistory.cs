using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// Tutorial overlay that removes itself when next is pressed.
/// </summary>
public class ToturialHistory : MonoBehaviour
{
    public Button nextBtn;
    // Start is called before the first frame update
    void Start()
    {
        nextBtn.onClick.AddListener(onExitTutorial);
    }

    void onExitTutorial()
    {
        Utilities.UnloadGameObject(gameObject);
    }
}
