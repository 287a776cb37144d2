/*
 * Turns a UI button into a color choice: Start stores the button image's color, and each click
 * passes this component to the shared static selection handler.
 */
using UnityEngine;

public class BrushColor : MonoBehaviour {
    /// <summary>
    /// Starts as a no-op, so a click before any handler is attached does nothing.
    /// </summary>
    public static System.Action<BrushColor> ActionSelectBrushColor = (a) => { };

    [HideInInspector]
    public Color color;

    public UnityEngine.UI.Button btn;

    public GameObject gameObjectActive;

    private void Start()
    {
        color = btn.image.color;
        btn.onClick.AddListener(BtnSelectBrushColor_Click);


    }

    public void BtnSelectBrushColor_Click(){
        if(ActionSelectBrushColor != null){
            ActionSelectBrushColor(this);
        }
    }
}
