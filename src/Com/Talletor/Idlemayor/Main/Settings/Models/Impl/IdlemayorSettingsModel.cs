/*
 * Settings model for the game: binds the generic UI settings model to IdlemayorSettingsVO_V0 and
 * supplies the save file name and data version 0 through the base constructor.
 */
using Ralviria.Unity.UI.Models.Impl;

using Com.Talletor.Idlemayor.Main.Settings.Models.VO;

namespace Com.Talletor.Idlemayor.Main.Settings.Models.Impl
{
    public class IdlemayorSettingsModel : UISettingsModel<IdlemayorSettingsVO_V0>
    {
        private const string FILENAME = "SettingsData.ost";
        private const int VERSION = 0;

        public IdlemayorSettingsModel() : base( FILENAME, VERSION )
        {
        }
    }
}
