/*
 * Collects the string keys used to look up localized text, one const per key, grouped by screen,
 * popup and tutorial. Each value is a const, so the compiler copies it into every assembly that
 * reads it. A changed value reaches those assemblies only after they are rebuilt.
 */
namespace Com.Talletor.Idlemayor.Main.Localization.Constants
{
    public static class LocalizationKeys
    {
        public const string GameTitle = "game_title";
        
        /// <summary>
        /// Keys for general labels: duration units in days, hours and minutes, the income rate,
        /// money, the level up button and the level shown in the menu.
        /// </summary>
        public const string DurationDays = "duration_days";
        public const string DurationHours = "duration_hours";
        public const string DurationMinutes = "duration_minutes";
        public const string IncomeRate = "income_rate";
        public const string Money = "money";
        public const string LevelUpButtonLabel = "levleup_button_label";
        public const string LevelAtMenu = "game_menu_level";

        /// <summary>
        /// Construction keys: the build and upgrade button labels and the construction popup's
        /// title.
        /// </summary>
        public const string BuildButton = "game_menu_build";
        public const string UpgradeButton = "game_menu_upgrade";
        public const string ConstructionPopupTitle = "game_construction_popup_title";

        /// <summary>
        /// Settings keys: the title, labels for music and effects, and the reset progress button.
        /// </summary>
        public const string Settings_Title = "settings_title";
        public const string Settings_MusicLabel = "settings_music_label";
        public const string Settings_EffectLabel = "settings_effect_label";
        public const string Settings_ResetProgress = "settings_resetProgress_button";
        
        /// <summary>
        /// Offline earnings popup keys: title, info and duration info, separate pre and post labels
        /// for the earnings, and the redeem button label.
        /// </summary>
        public const string OfflineEarningsTitle = "offlineearningspopup_title";
        public const string OfflineEarningsInfo = "offlineearningspopup_info";
        public const string OfflineEarningsDurationInfo = "offlineearningspopup_durationinfo";
        public const string EarningsPreLabel = "offlineearningspopup_earningspre_label";
        public const string EarningsPostLabel = "offlineearningspopup_earningspost_label";
        public const string RedeemButtonLabel = "offlineearningspopup_redeembutton_label";

        /// <summary>
        /// The problems, level up and donation popups each have a title key and a button label key.
        /// Only the first two also have an info key.
        /// </summary>
        public const string ProblemsPopup_Title = "problemspopup_title";
        public const string ProblemsPopup_Info = "problemspopup_info";
        public const string ProblemsPopup_ButtonLabel = "problemspopup_buttonlabel";

        public const string LevelUpPopup_Title = "leveluppopup_title";
        public const string LevelUpPopup_Info = "leveluppopup_info";
        public const string LevelUpPopup_ButtonLabel = "leveluppopup_buttonlabel";

        public const string DonationPopup_Title = "donationpopup_title";
        public const string DonationPopup_ButtonLabel = "donationpopup_buttonlabel";

        /// <summary>
        /// Problem cleaning overlay keys for its button label and its info text.
        /// </summary>
        public const string ProblemCleaningOverlay_ButtonLabel = "problemcleaningoverlay_buttonlabel";
        public const string ProblemCleaningOverlay_Info = "problemcleaningoverlay_info";

        /// <summary>
        /// Region unlock popup keys: a label placed before the region name, the button, and titles
        /// for capacity, houses and services.
        /// </summary>
        public const string UnlockRegionPreNameLabel = "unlockregionpopup_prename_label";
        public const string UnlockRegionButtonLabel = "unlockregionpopup_button_label";
        public const string UnlockRegionCapacityTitle = "unlockregionpopup_capacity_title";
        public const string UnlockRegionHousesTitle = "unlockregionpopup_houses_title";
        public const string UnlockRegionServicesTitle = "unlockregionpopup_services_title";

        /// <summary>
        /// The title of the research list popup, and the label of the research button on the detail
        /// popup.
        /// </summary>
        public const string ResearchsPopup_Title = "researchspopup_title";
        public const string ResearchDetailPopup_ResearchButton = "researchdetailpopup_researchbutton";

        /// <summary>
        /// One continue button label serves every tutorial. The step keys below are numbered from 1
        /// within each tutorial, both in the const name and in its value.
        /// </summary>
        public const string Tutorial_ContinueButton = "tutorial_continue_button";
        
        public const string Tutorial_Intro_1 = "tutorial_intro_1";
        public const string Tutorial_Intro_2 = "tutorial_intro_2";
        public const string Tutorial_Intro_3 = "tutorial_intro_3";
        public const string Tutorial_Intro_4 = "tutorial_intro_4";
        public const string Tutorial_Intro_5 = "tutorial_intro_5";
        public const string Tutorial_Intro_6 = "tutorial_intro_6";
        /// <summary>
        /// Screenshot keys exist only for intro step 1 and happiness steps 2 and 3. Each one is
        /// that step's key with _screenshot added, for example tutorial_intro_1 becomes
        /// tutorial_intro_1_screenshot.
        /// </summary>
        public const string Tutorial_Intro_1_screenshot = "tutorial_intro_1_screenshot";
        
        public const string Tutorial_Happiness_2_screenshot = "tutorial_happiness_2_screenshot";
        public const string Tutorial_Happiness_3_screenshot = "tutorial_happiness_3_screenshot";
        
        public const string Tutorial_NewBuilding_1 = "tutorial_newbuilding_1";
        public const string Tutorial_NewBuilding_2 = "tutorial_newbuilding_2";
        public const string Tutorial_NewBuilding_3 = "tutorial_newbuilding_3";
        public const string Tutorial_NewBuilding_4 = "tutorial_newbuilding_4";
        
        /// <summary>
        /// The expansion tutorial has a single step key.
        /// </summary>
        public const string Tutorial_Expansion_1 = "tutorial_expansion_1";
        
        public const string Tutorial_Research_1 = "tutorial_research_1";
        public const string Tutorial_Research_2 = "tutorial_research_2";
        public const string Tutorial_Research_3 = "tutorial_research_3";
        
        public const string Tutorial_Happiness_1 = "tutorial_happiness_1";
        public const string Tutorial_Happiness_2 = "tutorial_happiness_2";
        public const string Tutorial_Happiness_3 = "tutorial_happiness_3";
        public const string Tutorial_Happiness_4 = "tutorial_happiness_4";
        
        public const string Tutorial_TownLevel_1 = "tutorial_townlevel_1";
        public const string Tutorial_TownLevel_2 = "tutorial_townlevel_2";
        public const string Tutorial_TownLevel_3 = "tutorial_townlevel_3";
    }
}
