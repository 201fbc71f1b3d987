using UnityEngine;
using Ralviria.Unity.UI.Views;

namespace Ralviria.Unity.UI.Models.Api
{
    /// <summary>
    /// UI scene model interface.
    /// </summary>
    public interface IUISceneObjectsModel
	{
        /// <summary>
        /// Gets the user interface container.
        /// </summary>
        /// <value>The user interface container.</value>
        RectTransform UIContainer { get; }

		/// <summary>
		/// Gets the screen container.
		/// </summary>
		/// <value>The screen container.</value>
		GameObject ScreenContainer { get; }

		/// <summary>
		/// Gets the navigation container.
		/// </summary>
		/// <value>The navigation container.</value>
		GameObject NavigationContainer { get; }

        /// <summary>
        /// Gets the popup blocker.
        /// </summary>
        /// <value>The popup blocker.</value>
        UIBlocker PopupBlocker { get; }

        /// <summary>
        /// Gets the popup container.
        /// </summary>
        /// <value>The popup container.</value>
        GameObject PopupContainer { get; }
		
		/// <summary>
		/// Exposed as a plain GameObject, unlike the UIBlocker properties.
		/// </summary>
		GameObject PointerInputBlocker { get; }

		/// <summary>
		/// Separate from PopupBlocker, so progress and popups can block input independently.
		/// </summary>
		UIBlocker ProgressBlocker { get; }

		/// <summary>
		/// Gets the overlay container.
		/// </summary>
		/// <value>The overlay container.</value>
		GameObject OverlayContainer { get; }
    }
}
