using UnityEngine;

namespace Ralviria.Unity.Localization.Models.Api
{
	/// <summary>
	/// Localization model interface.
	/// </summary>
	public interface ILocalizationModel
	{
		#region Properties

		/// <summary>
		/// Gets active language.
		/// </summary>
		/// <value>The active language.</value>
		string ActiveLanguage { get; }
		#endregion

		#region Methods

		/// <summary>
		/// Sets language.
		/// </summary>
		/// <param name="key">Key.</param>
		void SetLanguage(string key);

		/// <summary>
		/// Gets the next language key.
		/// </summary>
		/// <returns>The next language key.</returns>
		string GetNextLanguageKey();

		/// <summary>
		/// Gets the string.
		/// </summary>
		/// <returns>The string.</returns>
		/// <param name="key">Key.</param>
		string GetString(string key);

        /// <summary>
        /// Gets the sprite.
        /// </summary>
        /// <returns>The sprite.</returns>
        /// <param name="key">Key.</param>
        Sprite GetSprite(string key);

        #endregion
    }
}
