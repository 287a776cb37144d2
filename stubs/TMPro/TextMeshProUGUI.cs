// Stand-in for TextMesh Pro's UI text (namespace TMPro): a graphic that holds its text. Nothing is
// laid out or drawn.
using UnityEngine;
using UnityEngine.UI;

namespace TMPro
{
    public class TextMeshProUGUI : MaskableGraphic
    {
        [SerializeField] private string m_text = "";

        public string text
        {
            get { return m_text; }
            set { m_text = value ?? ""; }
        }
    }
}
