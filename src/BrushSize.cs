/*
 * Each click on the Button attached to this object passes this component, with its value_size, to
 * the shared static size-selection handler.
 */
using UnityEngine;

public class BrushSize : MonoBehaviour {
    public static System.Action<BrushSize> ActionSelectBrushSize = (obj) =>{};

    public float value_size;

    UnityEngine.UI.Button btn;

	void Start () {
        btn = GetComponent<UnityEngine.UI.Button>();
        btn.onClick.AddListener(BtnSelectBrushSize_Click);
	}
	

    public void BtnSelectBrushSize_Click(){
        if(ActionSelectBrushSize != null){
            ActionSelectBrushSize(this);
        }
    }
}
