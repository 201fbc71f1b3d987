using UnityEngine.UI;

namespace Ralviria.Unity.Localization.Views
{
    /// <summary>
    /// A text label whose localized string is a format filled with parameters. Until parameters
    /// are set the format is shown as it is.
    /// </summary>
    public class LocalizedDynamicLabel
    {
        public readonly Text Label;
        public string LocalizationKey { get; private set; }

        private string _Format;
        private object[] _Parameters;

        public LocalizedDynamicLabel(Text label, string localizationKey)
        {
            Label = label;
            LocalizationKey = localizationKey;
        }

        /// <summary>
        /// Takes the localized format; the parameters set earlier are applied to it again.
        /// </summary>
        public void SetText(string format)
        {
            _Format = format;
            Refresh();
        }

        public void SetParameters(object[] parameters)
        {
            _Parameters = parameters;
            Refresh();
        }

        private void Refresh()
        {
            Label.text = _Parameters == null ? _Format : string.Format(_Format, _Parameters);
        }
    }
}
