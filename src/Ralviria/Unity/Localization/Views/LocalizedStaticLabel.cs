using UnityEngine.UI;

namespace Ralviria.Unity.Localization.Views
{
    /// <summary>
    /// A text label shown with the localized string of its key.
    /// </summary>
    public class LocalizedStaticLabel
    {
        public readonly Text Label;
        public string LocalizationKey { get; private set; }

        public LocalizedStaticLabel(Text label, string localizationKey)
        {
            Label = label;
            LocalizationKey = localizationKey;
        }

        public void SetText(string text)
        {
            Label.text = text;
        }
    }
}
