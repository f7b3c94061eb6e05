// Stand-in for TextMesh Pro's text components (state only, no rendering).
using UnityEngine;

namespace TMPro
{
    public abstract class TMP_Text : MonoBehaviour
    {
        [SerializeField] private string m_text = "";

        public string text
        {
            get { return m_text; }
            set { m_text = value; }
        }
    }

    public class TextMeshProUGUI : TMP_Text
    {
    }

    public class TextMeshPro : TMP_Text
    {
    }

    public class TMP_InputField : MonoBehaviour
    {
        [SerializeField] private string m_Text = "";

        public string text
        {
            get { return m_Text; }
            // Unlike TextMesh Pro, setting this raises no onValueChanged.
            set { m_Text = value; }
        }
    }
}
