/*
 * Base for UI elements: it can lay an element over a placeholder's transform and gives it a fresh
 * localization item wired to the three label and image callbacks.
 */
using Ralviria.Unity.Localization.Views;
using UnityEngine;

namespace Ralviria.Unity.UI.Elements
{
    public class UIElementBase : MonoBehaviour
    {
        public ViewLocalizationItem LocalizationItem { get; private set; }

        public virtual void Initialize(RectTransform placeholder,
            System.Action<LocalizedStaticLabel> staticLabelAddedCallback,
            System.Action<LocalizedDynamicLabel> dynamicLabelAddedCallback,
            System.Action<LocalizedLocalImage> localImageAddedCallback)
        {
            // A null placeholder leaves the element's own layout. Otherwise local position,
            // rotation, scale and sizeDelta are copied, while anchors and pivot are not.
            if (placeholder != null)
            {
                // The cast needs the element to sit on a RectTransform; a plain Transform throws
                // InvalidCastException.
                var rectTransform = (RectTransform)this.transform;
                rectTransform.localPosition = placeholder.localPosition;
                rectTransform.localRotation = placeholder.localRotation;
                rectTransform.localScale = placeholder.localScale;
                rectTransform.sizeDelta = placeholder.sizeDelta;
            }

            // Each call replaces LocalizationItem with a new one built from the given callbacks.
            LocalizationItem = new ViewLocalizationItem(staticLabelAddedCallback, dynamicLabelAddedCallback, localImageAddedCallback);
        }
    }
}
