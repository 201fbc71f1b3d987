using System;
using System.Collections.Generic;
using UnityEngine;

using Ralviria.Unity.MVC.Mediation;
using Ralviria.Unity.Localization.Views;
using Ralviria.Unity.UI.Elements;

namespace Ralviria.Unity.UI.Views
{
    /// <summary>
    /// Indicates that the component is a view and can be injected.
    /// </summary>
    public class UIViewBase : ViewBase
    {
        // Events
        private Action<string, bool, IUIImageElement> _ImageRequestCallback;
        /// <summary>
        /// Stays null until BaseInitialize, so InitElement and the Create methods must not run
        /// before it.
        /// </summary>
        private List<IViewLocalizationItem> _LocalizedItems;
        private Action<IViewLocalizationItem> _LocalizedItemAddedCallback;
        private Action<LocalizedStaticLabel> _StaticLabelAddedCallback;
        private Action<LocalizedDynamicLabel> _DynamicLabelAddedCallback;
        private Action<LocalizedLocalImage> _LocalImageAddedCallback;

        // Properties
        protected bool _IsPrimary { get; private set; }
        public int LocalizedItemCount => _LocalizedItems.Count;
        protected ViewLocalizationItem _ViewLocalizedItem { get; private set; }

        /// <summary>
        /// Initialize the view with the necessary callbacks.
        /// </summary>
        public void BaseInitialize(bool isPrimary, Action<string, bool, IUIImageElement> imageRequestCallback,
            Action<IViewLocalizationItem> localizedItemAddedCallback,
            Action<LocalizedStaticLabel> staticLabelAddedCallback,
            Action<LocalizedDynamicLabel> dynamicLabelAddedCallback,
            Action<LocalizedLocalImage> localImageAddedCallback)
        {
            _IsPrimary = isPrimary;
            _ImageRequestCallback = imageRequestCallback;
            _LocalizedItemAddedCallback = localizedItemAddedCallback;
            _StaticLabelAddedCallback = staticLabelAddedCallback;
            _DynamicLabelAddedCallback = dynamicLabelAddedCallback;
            _LocalImageAddedCallback = localImageAddedCallback;
            _LocalizedItems = new List<IViewLocalizationItem>();

            // Object containing labels specific to that element.
            _ViewLocalizedItem = new ViewLocalizationItem(StaticLabelAdded, DynamicLabelAdded, _LocalImageAddedCallback);
            // The view's own item is always added first, at index 0.
            _LocalizedItems.Add(_ViewLocalizedItem);
        }

        /// <summary>
        /// Return the localized item at the specific <paramref name="index"/>.
        /// </summary>
        public IViewLocalizationItem GetLocalizedItem(int index)
        {
            return _LocalizedItems[index];
        }

        /// <summary>
        /// Initialize a specific element that observes observer. Add it to the collection of localized items.
        /// </summary>
        /// <typeparam name="T">The element type.</typeparam>
        /// <param name="instance">The element instance.</param>
        protected T InitElement<T>(GameObject instance) where T : UIElementBase
        {
            T component = instance.GetComponent<T>();
            // A null placeholder means the element keeps the layout of its own object.
            component.Initialize(null, StaticLabelAdded, DynamicLabelAdded, _LocalImageAddedCallback);
            AddLocalizedItem(component.LocalizationItem);

            return component;
        }

        /// <summary>
        /// Create the specified prefab generically and initialize it with the specified item observer.
        /// Add the item to the localized item collection.
        /// </summary>
        /// <typeparam name="T">The element type.</typeparam>
        /// <param name="prefab">The prefab to instantiate.</param>
        /// <param name="parent">The parent transform to park the prefab instance.</param>
        protected T CreateElement<T>(GameObject prefab, Transform parent) where T : UIElementBase
        {
            T component = GameObject.Instantiate(prefab, parent).GetComponent<T>();
            component.Initialize(null, StaticLabelAdded, DynamicLabelAdded, _LocalImageAddedCallback);
            AddLocalizedItem(component.LocalizationItem);

            return component;
        }

        /// <summary>
        /// Create the specified prefab generically using the passed placeholder as the positional/sizing order.
        /// The placeholder is removed and replaced by the prefab instance.
        /// Add the item to the localized item collection.
        /// </summary>
        /// <typeparam name="T">The element type.</typeparam>
        /// <param name="prefab">The prefab to instantiate.</param>
        /// <param name="placeholder">The placeholder.</param>
        /// <param name="destroyPlaceholder">Destroy the placeholder</param>
        protected T CreateElementWithPlaceholder<T>(GameObject prefab, RectTransform placeholder, bool destroyPlaceholder = true) where T : UIElementBase
        {
            T component = GameObject.Instantiate(prefab, placeholder.parent).GetComponent<T>();
            // The placeholder is passed in for position and size before it is destroyed. Destroy
            // is deferred to the end of the frame, so it is still readable here.
            component.Initialize(placeholder, StaticLabelAdded, DynamicLabelAdded, LocalImageAdded);
            // Takes the placeholder's sibling index, so the element keeps its place in the
            // parent's layout order.
            component.transform.SetSiblingIndex(placeholder.GetSiblingIndex());
            if (destroyPlaceholder)
            {
                GameObject.Destroy(placeholder.gameObject);
            }
            AddLocalizedItem(component.LocalizationItem);

            return component;
        }

        protected void LoadImageElement(string url, bool autoRetry, UIImageElement element)
        {
            _ImageRequestCallback(url, autoRetry, element);
        }

        private void AddLocalizedItem(IViewLocalizationItem item)
        {
            // The item is stored for later full refreshes and is also localized at once through
            // the callback.
            _LocalizedItems.Add(item);
            _LocalizedItemAddedCallback(item);
        }

        private void StaticLabelAdded(LocalizedStaticLabel label)
        {
            _StaticLabelAddedCallback(label);
        }

        private void DynamicLabelAdded(LocalizedDynamicLabel label)
        {
            _DynamicLabelAddedCallback(label);
        }

        private void LocalImageAdded(LocalizedLocalImage image)
        {
            _LocalImageAddedCallback(image);
        }
    }
}
