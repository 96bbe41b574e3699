/*
 * Stand-in for TextMesh Pro (TMPro): a text component that shows its text as a screen would, by
 * printing it when it changes.
 */
using UnityEngine;

namespace TMPro
{
    public class TextMeshProUGUI : MonoBehaviour
    {
        string shown = "";

        public string text
        {
            get => shown;
            set
            {
                if (shown != value) Engine.Print($"[text] {name}: {value}");
                shown = value;
            }
        }
    }
}
