/*
 * Splits UI settings into a read-only view of the language and the sound and music flags, and a
 * mutable model that adds setters and Reset. The mutable model also takes user data storage
 * through IUserDataModel.
 */
namespace Ralviria.Unity.UI.Models.Api
{
    public interface IUISettingsModel : Ralviria.Unity.UserData.Models.Api.IUserDataModel, IUISettingsModelImmutable
    {
        void SetLanguage(string language);
        void SetUISoundEffectsEnabled(bool value);
        void SetUIBackgroundMusicEnabled(bool value);
        void Reset();
    }

    /// <summary>
    /// Code that only reads the settings can depend on this narrower interface.
    /// </summary>
    public interface IUISettingsModelImmutable
    {
        string Language { get; }
        bool UISoundEffectsEnabled { get; }
        bool UIBackgroundMusicEnabled { get; }
    }
}
