/*
 * User settings for the UI: the language and two sound switches, kept in a TData record that
 * UserDataModel manages with a file name and version. The setters change only the in-memory _Data;
 * nothing in this class saves it.
 */
using Ralviria.Unity.UI.Models.Api;
using Ralviria.Unity.UI.Models.VO;
using Ralviria.Unity.UserData.Models.Impl;

namespace Ralviria.Unity.UI.Models.Impl
{
    public class UISettingsModel<TData> : UserDataModel<TData>, IUISettingsModel where TData : UISettingsVO_V0, new()
    {
        public UISettingsModel(string filename, uint version) : base(filename, version) { }

        public string Language => _Data.Language;
        public bool UISoundEffectsEnabled => _Data.IsUISoundEffectsEnabled;
        public bool UIBackgroundMusicEnabled => _Data.IsUIBackgroundMusicEnabled;

        public void SetLanguage(string language)
        {
            _Data.Language = language;
        }

        public void SetUISoundEffectsEnabled(bool value)
        {
            _Data.IsUISoundEffectsEnabled = value;
        }

        public void SetUIBackgroundMusicEnabled(bool value)
        {
            _Data.IsUIBackgroundMusicEnabled = value;
        }

        /// <summary>
        /// A new TData carries the field defaults of UISettingsVO_V0, an empty language and both
        /// sound flags true, unless TData changes them.
        /// </summary>
        public void Reset()
        {
            ResetData(new TData());
        }
    }
}
