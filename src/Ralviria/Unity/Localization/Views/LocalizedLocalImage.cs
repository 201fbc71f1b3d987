using UnityEngine;
using UnityEngine.UI;

namespace Ralviria.Unity.Localization.Views
{
    /// <summary>
    /// An image shown with the localized sprite of its key.
    /// </summary>
    public class LocalizedLocalImage
    {
        public readonly Image Image;
        public string LocalizationKey { get; private set; }

        public LocalizedLocalImage(Image image, string localizationKey)
        {
            Image = image;
            LocalizationKey = localizationKey;
        }

        public void SetSprite(Sprite sprite)
        {
            Image.sprite = sprite;
        }
    }
}
