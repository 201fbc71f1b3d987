using System;
using UnityEngine;

namespace Ralviria.Unity.UI.Models.Api
{
	/// <summary>
	/// UI resource model interface.
	/// </summary>
	public interface IUIResourceModel
	{
        /// <summary>
        /// Sets the screen preshow function.
        /// </summary>
        /// <param name="screenName">Screen name.</param>
        /// <param name="preShow">Preshow callback.</param>
        void SetScreenPreShow(string screenName, Action preShow);

        /// <summary>
        /// Gets the name of the screen navigation.
        /// </summary>
        /// <returns>The screen navigation name.</returns>
        /// <param name="screenName">Screen name.</param>
        string GetScreenNavigationName(string screenName);

		/// <summary>
		/// Gets the screen prefab.
		/// </summary>
		/// <returns>The screen prefab.</returns>
		/// <param name="screenName">Screen name.</param>
		GameObject GetScreenPrefab(string screenName);

        /// <summary>
        /// Gets the screen preshow action.
        /// </summary>
        /// <returns>The screen preshow action.</returns>
        /// <param name="screenName">Screen name.</param>
        Action GetScreenPreShow(string screenName);


		/// <summary>
		/// Gets the navigation prefab.
		/// </summary>
		/// <returns>The navigation prefab.</returns>
		/// <param name="navigationName">Navigation name.</param>
		GameObject GetNavigationPrefab(string navigationName);

		/// <summary>
		/// Gets the popup prefab.
		/// </summary>
		/// <returns>The popup prefab.</returns>
		/// <param name="popupName">Popup name.</param>
		GameObject GetPopupPrefab(string popupName);	
		
		/// <summary>
		/// Gets the overlay prefab.
		/// </summary>
		/// <returns>The overlay prefab.</returns>
		/// <param name="overlayName">Overlay name.</param>
		GameObject GetOverlayPrefab(string overlayName);


		/// <summary>
		/// Gets the user interface sound effect.
		/// </summary>
		/// <returns>The user interface sound effect.</returns>
		/// <param name="effectName">Effect name.</param>
		AudioClip GetUISoundEffect(string effectName);
	}
}
