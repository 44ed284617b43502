using UnityEngine;

namespace PaperPlaneTools
{
    /// <summary>
    /// Runs in edit mode as well, so panels are shrunk while laying out the scene, not only in
    /// play.
    /// </summary>
    [ExecuteInEditMode]
    public class Scaler : MonoBehaviour
    {
        public float maxWidth = 1;
        public float maxHeight = 1;

        void Update()
        {
            var rt = GetComponent<RectTransform>();
            var pRT = transform.parent == null ? null : transform.parent.GetComponent<RectTransform>();

            // content wider than maxWidth of the parent's width is scaled down to fit
            var widthFactor = 1f;
            var widthInWorldSize = rt.rect.width;
            // With no parent RectTransform the available size is 0, so any content with positive
            // size is scaled to 0.
            var pWidthInWorldSize = pRT != null ? pRT.rect.width : 0f;
            // A zero or negative width leaves the factor at 1, avoiding a divide by zero.
            if (widthInWorldSize > 0f)
            {
                widthFactor = Mathf.Min(1f, pWidthInWorldSize * maxWidth / widthInWorldSize);
            }
            
            // content taller than maxHeight of the parent's height is scaled down to fit
            var heightFactor = 1f;
            var heightInWorldSize = rt.rect.height;
            var pHeightInWorldSize = pRT != null ? pRT.rect.height : 0f;
            if (heightInWorldSize > 0f)
            {
                heightFactor = Mathf.Min(1f, pHeightInWorldSize * maxHeight / heightInWorldSize);
            }

            // The smaller factor is used so both axes keep their proportion; the factor never
            // exceeds 1, so content is only shrunk, never enlarged. Example: 800 wide content in a
            // 400 parent with maxWidth 1 gives 0.5.
            var factor = Mathf.Min(widthFactor, heightFactor);

            transform.localScale = new Vector3(factor, factor, 1);
        }
    }
}
