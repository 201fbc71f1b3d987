/*
 * Lets an image element take a sprite directly or report loading, loaded and failed states.
 */
using UnityEngine;
using Ralviria.Unity.UI.Views;

namespace Ralviria.Unity.UI.Elements
{
	/// <summary>
	/// Image element interface.
	/// </summary>
	public interface IUIImageElement
	{
		void SetImage(Sprite sprite);

		void ImageLoading();

		void ImageLoaded(Sprite sprite);

		void ImageLoadFailed();
	}
}
