/*
 * Shows 2 raised to a given power as a square size on three lines; e.g. power 9 displays 512, x
 * and 512.
 */
using TMPro;
using UnityEngine;

namespace PickupRenderer
{
    [RequireComponent(typeof(TMP_Text))]
    public class ResolutionParser : MonoBehaviour
    {
        private TMP_Text output;

        private void Awake()
        {
            output = GetComponent<TMP_Text>();
        }

        public void ParseResolution(float power)
        {
            var size = (int)Mathf.Pow(2, power);
            output.SetText($"{size}\nx\n{size}");
        }
    }
}
