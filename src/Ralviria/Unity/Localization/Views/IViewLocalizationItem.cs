using UnityEngine;

namespace Ralviria.Unity.Localization.Views
{
    /// <summary>
    /// View localization item interface.
    /// </summary>
    public interface IViewLocalizationItem
    {
        #region Properties

        /// <summary>
        /// Static localization label count.
        /// </summary>
        /// <value>The static localization label count.</value>
        int StaticLabelCount { get; }

        /// <summary>
        /// Dynamic localization label count.
        /// </summary>
        /// <value>The dynamic localization label count.</value>
        int DynamicLabelCount { get; }

        /// <summary>
        /// Local image count.
        /// </summary>
        /// <value>The local image count.</value>
        int LocalImageCount { get; }

        #endregion

        #region Methods

        /// <summary>
        /// Each index is valid from 0 to the matching count minus 1.
        /// </summary>
        string GetStaticLabelKey(int index);
        void SetStaticLabelText(int index, string text);

        string GetDynamicLabelKey(int index);
        void SetDynamicLabelText(int index, string text);

        string GetLocalImageKey(int index);
        void SetLocalImageSprite(int index, Sprite sprite);

        #endregion
    }
}
