using Ralviria.Unity.MVC.Mediation;
using Ralviria.Unity.Localization.Views;
using Ralviria.Unity.Localization.Models.Api;
using Ralviria.Unity.Resource;
using Ralviria.Unity.UI.Elements;
using Ralviria.Unity.UI.Models.Api;
using Ralviria.Unity.Web;
using UnityEngine;

namespace Ralviria.Unity.UI.Views
{
    /// <summary>
    /// The mediator base class for Ralviria.Unity that contains views of type <see cref="UIViewBase"/>.
    /// Defines which values should be injected by Strange when a mediator is created.
    /// 
    /// <para>The mediator base class, which controllers refer to as Mediators, is used as the directional interface 
    /// between the view components and the rest of the application.</para>
    /// </summary>
    public class UIMediatorBase : MediatorBase
    {
        // Dependency injection
        [Inject] protected ILocalizationModel _LocalizationModel;

        // Members
        private UIViewBase _ViewBase;
        private bool _IsPrimary;

        /// <summary>
        /// Setup the view before its initialization.
        /// This method if required if preInitialization isn't done in the Mediator's initialization.
        /// </summary>
        /// <param name="viewBase">A view implementing the interface UIViewBase.</param>
        /// <param name="isPrimary">True if the view is actually the view expected as the primary view.</param>
        protected void PreViewInitialize(UIViewBase viewBase, bool isPrimary = true)
        {
            // Must run before PostViewInitialize and UpdateViewLocalization, which read _ViewBase.
            _ViewBase = viewBase;
            _IsPrimary = isPrimary;

            // Hands the view this mediator's handlers. Elements the view creates later are filled
            // in as they are added.
            _ViewBase.BaseInitialize(_IsPrimary, OnImageItemAdded, OnLocalizedItemAdded, OnStaticLabelAdded, OnDynamicLabelAdded, OnLocalImageAdded);
        }

        /// <summary>
        /// Do the needed updates after the view is initialized.
        /// This will typically be all the populate methods.
        /// </summary>
        protected void PostViewInitialize()
        {
            UpdateViewLocalization();
        }

        /// <summary>
        /// Cleanup any running process in the view.
        /// </summary>
        protected void PostViewUninitialize()
        {
            // Both cancel by requester this, the same value passed to LoadWebTexture. Pending
            // loads then do not call back into views that are gone.
            WebManager.CancelAllFromRequester(this);
            ResourceManager.CancelWebTextureCallbacksFromRequester(this);
        }

        /// <summary>
        /// Update the labels and images in the view.
        /// </summary>
        protected void UpdateViewLocalization()
        {
            // Index 0 is always the view's own item, so a view with no elements still has a count
            // of 1.
            int count = _ViewBase.LocalizedItemCount;
            for (int c = 0; c < count; c++)
            {
                UpdateLocalizedItem(_ViewBase.GetLocalizedItem(c));
            }
        }

        /// <summary>
        /// When a new element with a network image is added, add the websprite if it is not already available and
        /// set the sprite on the item.
        /// </summary>
        /// <param name="imageUrl">The image url.</param>
        /// <param name="autoRetry">Automatically when the image wasn't properly loaded, retry automatically.</param>
        /// <param name="imageItem">The image item element.</param>
        private void OnImageItemAdded(string imageUrl, bool autoRetry, IUIImageElement imageItem)
        {
            // On a cache hit the sprite is set at once, with no loading state.
            Sprite sprite = ResourceManager.TryGetSprite(imageUrl);
            if (sprite == null)
            {
                imageItem.ImageLoading();
                // The requester this lets PostViewUninitialize cancel these callbacks. On success
                // the sprite is fetched from the resource cache by the returned url.
                WebResourceState state = ResourceManager.LoadWebTexture(imageUrl, true, autoRetry, (url, texture) =>
                {
                    imageItem.ImageLoaded(ResourceManager.GetSprite(url));
                }, (url) =>
                {
                    imageItem.ImageLoadFailed();
                }, this);
                // Besides the failure callback, a LoadFailed state returned straight from the call
                // also marks the image as failed.
                if (state == WebResourceState.LoadFailed)
                {
                    imageItem.ImageLoadFailed();
                }
            }
            else
            {
                imageItem.SetImage(sprite);
            }
        }

        /// <summary>
        /// When a new element is added, update the labels, images and sounds from the defined localization keys if
        /// applicable.
        /// </summary>
        /// <param name="item">The item that has been added to the view.</param>
        private void OnLocalizedItemAdded(IViewLocalizationItem item)
        {
            UpdateLocalizedItem(item);
        }

        /// <summary>
        /// When a new static data is added, update the labels from the defined localization keys is applicable.
        /// </summary>
        /// <param name="label">The label that has been added to the view.</param>
        private void OnStaticLabelAdded(LocalizedStaticLabel label)
        {
            // Static and dynamic labels, and local images, take the same key lookup as a full
            // refresh, but for the single element just added.
            label.SetText(_LocalizationModel.GetString(label.LocalizationKey));
        }

        /// <summary>
        /// When a new dynamic data is added, update the labels from the defined localization keys is applicable.
        /// </summary>
        /// <param name="label">The label that has been added to the view.</param>
        private void OnDynamicLabelAdded(LocalizedDynamicLabel label)
        {
            label.SetText(_LocalizationModel.GetString(label.LocalizationKey));
        }

        /// <summary>
        /// When a new element is added, update the image from the defined localization keys is applicable.
        /// </summary>
        /// <param name="image">The localized local image to be added.</param>
        private void OnLocalImageAdded(LocalizedLocalImage image)
        {
            image.SetSprite(_LocalizationModel.GetSprite(image.LocalizationKey));
        }

        /// <summary>
        /// Update all the labels of the element with the localized strings, images and sounds.
        /// </summary>
        /// <param name="item">The item to update with all localization data from the mediator.</param>
        private void UpdateLocalizedItem(IViewLocalizationItem item)
        {
            // Each of the three kinds of item is filled by index from its own key list, so counts
            // and keys must line up per kind.
            int countStaticLabels = item.StaticLabelCount;
            for (int c = 0; c < countStaticLabels; c++)
            {
                item.SetStaticLabelText(c, _LocalizationModel.GetString(item.GetStaticLabelKey(c)));
            }

            int countDynamicLabels = item.DynamicLabelCount;
            for (int c = 0; c < countDynamicLabels; c++)
            {
                item.SetDynamicLabelText(c, _LocalizationModel.GetString(item.GetDynamicLabelKey(c)));
            }

            int countLocalImages = item.LocalImageCount;
            for (int c = 0; c < countLocalImages; c++)
            {
                item.SetLocalImageSprite(c, _LocalizationModel.GetSprite(item.GetLocalImageKey(c)));
            }
        }
    }
}
