using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Ralviria.Unity.Localization.Views
{
    /// <summary>
    /// The localized labels and images of one view or element, kept per kind in the order they
    /// were added. Each added one is handed to its callback so it is localized at once.
    /// </summary>
    public class ViewLocalizationItem : IViewLocalizationItem
    {
        #region Fields

        private Action<LocalizedStaticLabel> _StaticLabelAddedCallback;
        private Action<LocalizedDynamicLabel> _DynamicLabelAddedCallback;

        private List<LocalizedStaticLabel> _StaticLabels;
        private List<LocalizedDynamicLabel> _DynamicLabels;
        private List<LocalizedLocalImage> _LocalImages;

        #endregion

        #region Constructors

        /// <summary>
        /// No view of the project adds a local image, so the image list stays empty and its
        /// callback is not kept.
        /// </summary>
        public ViewLocalizationItem(Action<LocalizedStaticLabel> staticLabelAddedCallback,
            Action<LocalizedDynamicLabel> dynamicLabelAddedCallback,
            Action<LocalizedLocalImage> localImageAddedCallback)
        {
            _StaticLabelAddedCallback = staticLabelAddedCallback;
            _DynamicLabelAddedCallback = dynamicLabelAddedCallback;

            _StaticLabels = new List<LocalizedStaticLabel>();
            _DynamicLabels = new List<LocalizedDynamicLabel>();
            _LocalImages = new List<LocalizedLocalImage>();
        }

        #endregion

        #region Methods

        /// <summary>
        /// With localizeNow false the label is only filled by the next full refresh of the view.
        /// </summary>
        public void AddStaticLabel(Text label, string localizationKey, bool localizeNow = true)
        {
            LocalizedStaticLabel staticLabel = new LocalizedStaticLabel(label, localizationKey);
            _StaticLabels.Add(staticLabel);

            if (localizeNow)
            {
                _StaticLabelAddedCallback(staticLabel);
            }
        }

        public void AddDynamicLabel(Text label, string localizationKey)
        {
            LocalizedDynamicLabel dynamicLabel = new LocalizedDynamicLabel(label, localizationKey);
            _DynamicLabels.Add(dynamicLabel);

            _DynamicLabelAddedCallback(dynamicLabel);
        }

        /// <summary>
        /// Fills the label's localized format with the parameters; they are kept and applied
        /// again whenever the label is localized anew.
        /// </summary>
        public void SetDynamicLabelParameters(Text label, params object[] parameters)
        {
            _DynamicLabels.Find(dynamicLabel => dynamicLabel.Label == label).SetParameters(parameters);
        }

        #endregion

        #region IViewLocalizationItem implementation

        public int StaticLabelCount { get { return _StaticLabels.Count; } }

        public int DynamicLabelCount { get { return _DynamicLabels.Count; } }

        public int LocalImageCount { get { return _LocalImages.Count; } }

        public string GetStaticLabelKey(int index)
        {
            return _StaticLabels[index].LocalizationKey;
        }

        public void SetStaticLabelText(int index, string text)
        {
            _StaticLabels[index].SetText(text);
        }

        public string GetDynamicLabelKey(int index)
        {
            return _DynamicLabels[index].LocalizationKey;
        }

        public void SetDynamicLabelText(int index, string text)
        {
            _DynamicLabels[index].SetText(text);
        }

        public string GetLocalImageKey(int index)
        {
            return _LocalImages[index].LocalizationKey;
        }

        public void SetLocalImageSprite(int index, Sprite sprite)
        {
            _LocalImages[index].SetSprite(sprite);
        }

        #endregion
    }
}
