/*
 * Switches an image element between three views: the sprite, a spinning loading icon and a
 * load-failed icon, with exactly one of the three active after each call. ImageLoading starts
 * UIAutoRotateScript on the loading icon, and ImageLoaded or ImageLoadFailed remove it.
 */
using Ralviria.Unity.UI.Utilities;
using UnityEngine;
using UnityEngine.UI;

namespace Ralviria.Unity.UI.Elements
{
    public class UIImageElement : UIElementBase, IUIImageElement
    {
        /// <summary>
        /// All three images are assigned in the inspector; every method uses them without a null
        /// check.
        /// </summary>
        [SerializeField]
        private Image _Image = default(Image);
        [SerializeField]
        private Image _LoadingIcon = default(Image);
        [SerializeField]
        private Image _LoadFailedIcon = default(Image);

        /// <summary>
        /// SetImage shows a sprite without calling UIAutoRotateScript.Remove; ImageLoaded is the
        /// call that also ends a loading state.
        /// </summary>
        public void SetImage(Sprite sprite)
        {
            _Image.gameObject.SetActive(true);
            _Image.sprite = sprite;
            _LoadingIcon.gameObject.SetActive(false);
            _LoadFailedIcon.gameObject.SetActive(false);
        }

        public void ImageLoading()
        {
            _Image.gameObject.SetActive(false);
            _LoadingIcon.gameObject.SetActive(true);
            UIAutoRotateScript.Add(_LoadingIcon.gameObject);
            _LoadFailedIcon.gameObject.SetActive(false);
        }

        public void ImageLoaded(Sprite sprite)
        {
            _Image.gameObject.SetActive(true);
            _Image.sprite = sprite;
            _LoadingIcon.gameObject.SetActive(false);
            UIAutoRotateScript.Remove(_LoadingIcon.gameObject);
            _LoadFailedIcon.gameObject.SetActive(false);
        }

        public void ImageLoadFailed()
        {
            _Image.gameObject.SetActive(false);
            _LoadingIcon.gameObject.SetActive(false);
            UIAutoRotateScript.Remove(_LoadingIcon.gameObject);
            _LoadFailedIcon.gameObject.SetActive(true);
        }
    }
}
