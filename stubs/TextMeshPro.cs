// Stand-in for TextMesh Pro: a text component that keeps the text that is set.
using UnityEngine;

namespace TMPro
{
    public class TMP_Text : MonoBehaviour
    {
        public string text;

        public void SetText(string sourceText) => text = sourceText;
    }
}
