using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// It also runs in edit mode so the layout preview follows the editor's game view size.
/// </summary>
[ExecuteInEditMode]
public class FaceDance_UIAspectRatio : MonoBehaviour
{
    [SerializeField]
    private AspectRatioFitter _aspectRatioFitter;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if (_aspectRatioFitter != null)
        {
            // The fitter's aspect is kept equal to the current screen width divided by height. For
            // example, 1080x1920 gives 0.5625.
            _aspectRatioFitter.aspectRatio = (float)Screen.width / (float)Screen.height;
        }
    }

    private void OnValidate()
    {
        _aspectRatioFitter = GetComponent<AspectRatioFitter>();
    }
}
