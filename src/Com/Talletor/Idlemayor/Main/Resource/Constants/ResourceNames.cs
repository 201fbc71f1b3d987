/*
 * Holds UI resource names in nested static classes by kind: overlays, popups, the game screen and
 * UI sound effects. Each name ends in a suffix for its kind, such as _OverlayView, _PopupView,
 * _ScreenView or _SoundFX, and every value is a compile-time const.
 */
namespace Com.Talletor.Idlemayor.Main.Resource.Constants
{
    public static class ResourceNames
    {
        public static class Overlays
        {
            public const string Tutorial = "Tutorial_OverlayView";
            public const string ProblemCleaning = "ProblemCleaning_OverlayView";
            public const string UIEffect = "UIeffect_OverlayView";
        }
        
        public static class Popups
        {
            public const string Settings = "Settings_PopupView";
            public const string OfflineEarnings = "OfflineEarnings_PopupView";
            public const string LevelUp = "levelUp_PopupView";
            public const string Problems = "Problems_PopupView";
            public const string Donation = "Donation_PopupView";
            public const string PurchaseRegion = "PurchaseRegion_PopupView";
            public const string Researchs = "Researchs_PopupView";
            public const string Construction = "Construction_PopupView";
            public const string NewBuilding = "NewBuilding_PopupView";
            public const string UpgradeBuilding = "UpgradeBuilding_PopupView";
            public const string ResearchDetail = "ResearchDetail_PopupView";
        }
        
        public static class Screens
        {
            /// <summary>
            /// The game screen is the only screen name here.
            /// </summary>
            public const string Game = "Game_ScreenView";
        }
        
        public static class UISoundEffects
        {
            public const string UISelect = "UISelect_SoundFX";
            public const string PopupClose = "PopupClose_SoundFX";
            public const string NewBuilding = "NewBuilding_SoundFX";
            /// <summary>
            /// The four building upgrade sounds are named BuildingUpgrade1 to BuildingUpgrade4 and
            /// differ only by that trailing number.
            /// </summary>
            public const string BuildingUpgrade1 = "BuildingUpgrade1_SoundFX";
            public const string BuildingUpgrade2 = "BuildingUpgrade2_SoundFX";
            public const string BuildingUpgrade3 = "BuildingUpgrade3_SoundFX";
            public const string BuildingUpgrade4 = "BuildingUpgrade4_SoundFX";
            public const string GoldReward = "GoldReward_SoundFX";
            public const string RedeemMoney = "RedeemMoney_SoundFX";
        }
    }
}
