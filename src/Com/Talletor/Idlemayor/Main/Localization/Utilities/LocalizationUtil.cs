/*
 * Builds, once, a static localization model that holds English and Turkish UI strings and tutorial
 * sprites. GetLocalizationModel is the only public entry. On its first call it turns the inspector
 * colours into rich-text markup, creates each language's base UI strings, appends the tutorial
 * texts and sprites, and adds building, research and problem names whose keys come from the given
 * StringUtils. It then registers both languages and selects English. Later calls return the cached
 * model and ignore their argument. The markup fields are shared state and must be filled before
 * any tutorial string is built.
 */
using Ralviria.Unity.Localization.Models.VO;
using Ralviria.Unity.Localization.Models.Impl;
using Com.Talletor.Idlemayor.Game.Constants;
using Com.Talletor.Idlemayor.Game.Utilities;
using System.Collections.Generic;
using UnityEngine;

namespace Com.Talletor.Idlemayor.Main.Localization.Utilities
{
    /// <summary>
    /// Serializable so that Unity shows these sprite slots as nested fields in the Inspector. One
    /// instance per language holds that language's tutorial screenshots.
    /// </summary>
    [System.Serializable]
    class TutorialScreenshoots
    {
        /// <summary>
        /// Field names match the tutorial keys they feed: Intro_1 becomes
        /// tutorial_intro_1_screenshot, and the Happiness fields become the happiness_2 and
        /// happiness_3 screenshot keys.
        /// </summary>
        public Sprite Intro_1;
        public Sprite Happiness_2;
        public Sprite Happiness_3;
    }

    public class LocalizationUtil : MonoBehaviour
    {
        #region Editor Fields
        /// <summary>
        /// Only the RGB channels of these colours reach the markup, because ToHtmlStringRGB leaves
        /// out alpha.
        /// </summary>
        [SerializeField] Color _TutorialTitleColor;
        [SerializeField] Color _TutorialTextColor;
        /// <summary>
        /// AddTutorialContent reads both sets. A slot left unassigned in the Inspector yields a
        /// null sprite for that language.
        /// </summary>
        [SerializeField] TutorialScreenshoots _EnglishTutorialScreenshoots;
        [SerializeField] TutorialScreenshoots _TurkishTutorialScreenshoots; 
        #endregion

        #region Fields
        /// <summary>
        /// Null until the first GetLocalizationModel call. After that it is the only instance this
        /// class returns, since nothing else assigns it.
        /// </summary>
        StaticLocalizationModel _Model;

        //Cached tutorial data
        string _TitleStart;
        string _TitleEnd;
        /// <summary>
        /// Opening and closing tags are paired: a title segment is wrapped in bold plus the title
        /// colour, and a text segment in the text colour alone. Every tutorial string concatenates
        /// these pieces.
        /// </summary>
        string _TextStart;
        string _TextEnd;

        #endregion

        /// <summary>
        /// Lazily builds and caches the model. The stringUtils argument matters only on the first
        /// call, when it supplies the keys for building, research and problem names; on later calls
        /// it is not read.
        /// </summary>
        public StaticLocalizationModel GetLocalizationModel(StringUtils stringUtils)
        {
            if (_Model == null)
            {
                // ToHtmlStringRGB returns six hex digits without a leading hash, so the hash is
                // added here. For example, a pure red title colour gives the opening tag
                // <b><color=#FF0000>. These fields must be set before AddTutorialContent runs;
                // otherwise the concatenations there would see null, and C# treats null as an
                // empty string, so the markup would silently disappear.
                _TitleStart = "<b><color=#" + ColorUtility.ToHtmlStringRGB(_TutorialTitleColor) + ">";
                _TitleEnd = "</color></b>";
                _TextStart = "<color=#" + ColorUtility.ToHtmlStringRGB(_TutorialTextColor) + ">";
                _TextEnd = "</color>";

                // Both content objects are created first because the tutorial and game steps add
                // entries into their Strings and Sprites collections rather than building new
                // ones.
                var enContent = CreateEnglishContent(stringUtils);
                var trContent = CreateTurkishContent(stringUtils);


                //Fill tutorial and game texts
                AddTutorialContent(enContent, trContent);
                AddGameContent(stringUtils, enContent, trContent);

                //Create the model
                _Model = new StaticLocalizationModel();

                // Both languages are registered before any language is selected. The codes given
                // to AddLanguage come from the LocalizedContentVO constructors, "en" and "tr".
                _Model.AddLanguage(enContent);
                _Model.AddLanguage(trContent);

                // The string passed here must match the "en" code used in CreateEnglishContent, so
                // English is the model's initial language.
                _Model.SetLanguage("en");
            }

            return _Model;
        }

        #region Utilities
        /// <summary>
        /// Adds each tutorial key to both languages in pairs. Keys follow a topic_step pattern:
        /// intro, newbuilding, expansion, research, happiness and townlevel, each numbered from 1.
        /// Only a few steps also get a screenshot sprite.
        /// </summary>
        void AddTutorialContent(LocalizedContentVO enContent, LocalizedContentVO trContent)
        {
            // The continue button label is the only tutorial string here added without colour
            // markup.
            enContent.Strings.Add("tutorial_continue_button", "Tap to continue");
            trContent.Strings.Add("tutorial_continue_button", "Devam etmek için dokunun");

            // The markup brackets each segment, and line breaks may sit inside a coloured span.
            // With a red title colour, this English entry starts with <b><color=#FF0000>, contains
            // the welcome line followed by two newlines, closes with </color></b>, then opens the
            // text colour for the question.
            enContent.Strings.Add("tutorial_intro_1", _TitleStart + "Welcome to your city, Mayor!\n\n" + _TitleEnd + _TextStart + "Are you ready to build it to\ngreatness and success?" + _TextEnd);
            trContent.Strings.Add("tutorial_intro_1", _TitleStart + "Şehrine hoş geldin Sayın Başkan!\n\n" + _TitleEnd + _TextStart + "Onu geliştirip yepyeni bir seviyeye taşımaya hazır mısın?" + _TextEnd);

            // Here the order is reversed: plain-coloured text comes first and the bold
            // title-coloured call to action follows, so a string may start with either markup
            // kind.
            enContent.Strings.Add("tutorial_intro_2", _TextStart + "This is a Service Slot.\nYou can build a service here.\n\n"+ _TextEnd + _TitleStart + "Go ahead, tap on it." + _TitleEnd);
            trContent.Strings.Add("tutorial_intro_2", _TextStart + "İşte burası bir Hizmet Arazisi.\nBuraya Hizmet Binası inşa edebilirsin.\n\n" + _TextEnd + _TitleStart + "Hadi durma, tıkla." + _TitleEnd);

            // Sprite keys use the text key plus a _screenshot suffix, and each language takes its
            // sprite from its own TutorialScreenshoots set.
            enContent.Sprites.Add("tutorial_intro_1_screenshot", _EnglishTutorialScreenshoots.Intro_1);
            trContent.Sprites.Add("tutorial_intro_1_screenshot", _TurkishTutorialScreenshoots.Intro_1);

            enContent.Sprites.Add("tutorial_happiness_2_screenshot", _EnglishTutorialScreenshoots.Happiness_2);
            trContent.Sprites.Add("tutorial_happiness_2_screenshot", _TurkishTutorialScreenshoots.Happiness_2);

            enContent.Sprites.Add("tutorial_happiness_3_screenshot", _EnglishTutorialScreenshoots.Happiness_3);
            trContent.Sprites.Add("tutorial_happiness_3_screenshot", _TurkishTutorialScreenshoots.Happiness_3);

            enContent.Strings.Add("tutorial_intro_3", _TextStart + "Services make your town\nmore appealing to new citizens\n\nLet's build the " + _TextEnd + _TitleStart+"City Hall"+_TitleEnd+ _TextStart + " first." + _TextEnd);
            trContent.Strings.Add("tutorial_intro_3", "TBA - Tutorial_Intro_3");

            enContent.Strings.Add("tutorial_intro_4", _TextStart + "Services increase " + _TextEnd + _TitleStart + "Population,\n" + _TitleEnd + _TextStart + "and population pays " + _TextEnd + _TitleStart + "Tax.\n\n" + _TitleEnd + _TextStart + "This is where " + _TextEnd + _TitleStart + "Money" + _TitleEnd+_TextStart+" comes from!" + _TextEnd);
            trContent.Strings.Add("tutorial_intro_4", "TBA - Tutorial_Intro_4");

            // Two text segments are placed back to back here, so the closing and opening colour
            // tags appear consecutively, which rich text accepts.
            enContent.Strings.Add("tutorial_intro_5", _TextStart + "Use the money from taxes to\n"+ _TextEnd + _TitleStart + "upgrade" + _TitleEnd + _TextStart + " your services.\n" + _TextEnd +_TextStart + "This means more citizens and\n"+ _TextEnd + _TitleStart + "even more money!"+_TitleEnd );
            trContent.Strings.Add("tutorial_intro_5", "TBA - Tutorial_Intro_5");

            enContent.Strings.Add("tutorial_intro_6", _TextStart + "Good job, Mayor!\n\nKeep your eye on the " + _TextEnd + _TitleStart + "Money" + _TitleEnd + _TextStart + "\nand you'll do great!" + _TextEnd);
            trContent.Strings.Add("tutorial_intro_6", "TBA - Tutorial_Intro_6");
            //newbuilding
            enContent.Strings.Add("tutorial_newbuilding_1", _TextStart + "Mayor, you are doing great!\n\nYou already have enough money\nfor a " + _TextEnd + _TitleStart + "new service."+_TitleEnd);
            trContent.Strings.Add("tutorial_newbuilding_1", "TBA - Tutorial_NewBuilding_1");

            enContent.Strings.Add("tutorial_newbuilding_2", _TextStart + "New services will give you\n" + _TextEnd + _TitleStart + "more tax dollars per citizen.\n\n" + _TitleEnd + _TextStart + "Let's build "+_TextEnd+ _TitleStart + "Waterworks" + _TitleEnd + _TextStart + " this time." + _TextEnd);
            trContent.Strings.Add("tutorial_newbuilding_2", "TBA - Tutorial_NewBuilding_2");

            enContent.Strings.Add("tutorial_newbuilding_3", _TextStart + "Building a new service also\n" + _TextEnd + _TitleStart + "gives you some Gold.\n"+ _TitleEnd + _TextStart + "Tap now to build "+ _TextEnd + _TitleStart + "Waterworks" + _TitleEnd+ _TextStart + "\nand get your "+ _TextEnd+_TitleStart+"Gold!"+_TitleEnd);
            trContent.Strings.Add("tutorial_newbuilding_3", "TBA - Tutorial_NewBuilding_3");

            enContent.Strings.Add("tutorial_newbuilding_4", _TextStart + "Once again a great job, Mayor!\n\nI'll leave you to it."+_TextEnd);
            trContent.Strings.Add("tutorial_newbuilding_4", "TBA - Tutorial_NewBuilding_4");
            //expansion
            enContent.Strings.Add("tutorial_expansion_1", _TextStart + "Hi there, Mayor! With enough money, you can expand into " + _TextEnd + _TitleStart + "a new region!\n\n" + _TitleEnd + _TextStart + "This will let you build more services and have more houses in your city!" + _TextEnd);
            trContent.Strings.Add("tutorial_expansion_1", "TBA - Tutorial_Expansion_1");
            //research
            enContent.Strings.Add("tutorial_research_1", _TextStart + "You can use "+ _TextEnd + _TitleStart + "Gold" + _TitleEnd + _TextStart + " to activate "+ _TextEnd + _TitleStart +"policies" + _TitleEnd+ _TextStart + "\nthat will improve your city.\n\n" +_TextEnd + _TextStart + "Tap on the policy to learn more." + _TextEnd);
            trContent.Strings.Add("tutorial_research_1", "TBA - Tutorial_Research_1");

            enContent.Strings.Add("tutorial_research_2", _TextStart + "This policy will\n"+ _TextEnd + _TitleStart + "increase your income." + _TitleEnd+ _TextStart + "\nLet's activate it\nso we can collect more taxes." + _TextEnd);
            trContent.Strings.Add("tutorial_research_2", "TBA - Tutorial_Research_2");

            enContent.Strings.Add("tutorial_research_3", _TextStart + "Keep an eye on your policies and\nyou will do great, Mayor!" + _TextEnd);
            trContent.Strings.Add("tutorial_research_3", "TBA - Tutorial_Research_3");
            //happiness
            enContent.Strings.Add("tutorial_happiness_1", _TextStart + "You have unlocked "+ _TextEnd + _TitleStart + "Happiness" + _TitleEnd + _TextStart + ".\n\nA happy town will keep paying taxes." + _TextEnd);
            trContent.Strings.Add("tutorial_happiness_1", "TBA - Tutorial_Happiness_1");

            enContent.Strings.Add("tutorial_happiness_2", _TextStart + "Happiness will go down when you're away\nand "+ _TextEnd + _TitleStart + "Problems"+_TitleEnd+_TextStart+" will appear." + _TextEnd);
            trContent.Strings.Add("tutorial_happiness_2", "TBA - Tutorial_Happiness_2");

            enContent.Strings.Add("tutorial_happiness_3", _TextStart + "Clear up problems and improve town's services.\n\nThese make a town happy!" + _TextEnd);
            trContent.Strings.Add("tutorial_happiness_3", "TBA - Tutorial_Happiness_3");

            enContent.Strings.Add("tutorial_happiness_4", _TextStart + "A happy town will\nreward you, Mayor.\n\nYou'll see." + _TextEnd);
            trContent.Strings.Add("tutorial_happiness_4", "TBA - Tutorial_Happiness_4");
            //townlevel
            enContent.Strings.Add("tutorial_townlevel_1", _TextStart + "Your town is ready for the " + _TextEnd + _TitleStart + "next level" + _TitleEnd + _TextStart + "!\n\nTap to level up." + _TextEnd);
            trContent.Strings.Add("tutorial_townlevel_1", "TBA - Tutorial_TownLevel_1");

            enContent.Strings.Add("tutorial_townlevel_2", _TextStart + "Levelling up will give you\n" + _TextEnd + _TitleStart + "additional funds." + _TitleEnd + _TextStart + "\n\nTap here and get it!" + _TextEnd);
            trContent.Strings.Add("tutorial_townlevel_2", "TBA - Tutorial_TownLevel_2");

            enContent.Strings.Add("tutorial_townlevel_3", _TextStart + "Levelling up will also\n" + _TextEnd + _TitleStart + "unlock" + _TitleEnd + _TextStart + " new parts of the game.\n\nKeep an eye out for new stuff, Mayor!" + _TextEnd);
            trContent.Strings.Add("tutorial_townlevel_3", "TBA - Tutorial_TownLevel_3");
        }

        /// <summary>
        /// Names of buildings, researches, research effects and problems are keyed through
        /// StringUtils from enum values rather than by literal strings. These entries therefore
        /// line up with any lookup that builds its key through the same StringUtils method and enum
        /// value.
        /// </summary>
        void AddGameContent(StringUtils stringUtils, LocalizedContentVO enContent, LocalizedContentVO trContent)
        {
            //Buildings
            enContent.Strings.Add(stringUtils.GetBuildingKey(BuildingTypes.Airport), "AIRPORT");
            // Every building entry is added to English and Turkish with the same key, so both
            // languages cover the same BuildingTypes values.
            trContent.Strings.Add(stringUtils.GetBuildingKey(BuildingTypes.Airport), "HAVA ALANI");

            enContent.Strings.Add(stringUtils.GetBuildingKey(BuildingTypes.CityCollege), "CITY COLLAGE");
            trContent.Strings.Add(stringUtils.GetBuildingKey(BuildingTypes.CityCollege), "KOLEJ");

            enContent.Strings.Add(stringUtils.GetBuildingKey(BuildingTypes.CityHall), "CITY HALL");
            trContent.Strings.Add(stringUtils.GetBuildingKey(BuildingTypes.CityHall), "BELEDİYE BİNASI");

            enContent.Strings.Add(stringUtils.GetBuildingKey(BuildingTypes.CityPark), "CITY PARK");
            trContent.Strings.Add(stringUtils.GetBuildingKey(BuildingTypes.CityPark), "ŞEHİR PARKI");

            enContent.Strings.Add(stringUtils.GetBuildingKey(BuildingTypes.CultureCenter), "CULTER CENTER");
            trContent.Strings.Add(stringUtils.GetBuildingKey(BuildingTypes.CultureCenter), "KÜLTÜR MERKEZİ");

            enContent.Strings.Add(stringUtils.GetBuildingKey(BuildingTypes.FireStation), "FIRE STATION");
            trContent.Strings.Add(stringUtils.GetBuildingKey(BuildingTypes.FireStation), "İTFAİYE");

            enContent.Strings.Add(stringUtils.GetBuildingKey(BuildingTypes.HighSchool), "HIGH SCHOOL");
            trContent.Strings.Add(stringUtils.GetBuildingKey(BuildingTypes.HighSchool), "LİSE");

            enContent.Strings.Add(stringUtils.GetBuildingKey(BuildingTypes.Hospital), "HOSPITAL");
            trContent.Strings.Add(stringUtils.GetBuildingKey(BuildingTypes.Hospital), "HASTANE");

            enContent.Strings.Add(stringUtils.GetBuildingKey(BuildingTypes.Museum), "MUSEUM");
            trContent.Strings.Add(stringUtils.GetBuildingKey(BuildingTypes.Museum), "MÜZE");

            enContent.Strings.Add(stringUtils.GetBuildingKey(BuildingTypes.PoliceHQ), "POLICE HQ");
            trContent.Strings.Add(stringUtils.GetBuildingKey(BuildingTypes.PoliceHQ), "KARAKOL");

            enContent.Strings.Add(stringUtils.GetBuildingKey(BuildingTypes.PostOffice), "POST OFFICE");
            trContent.Strings.Add(stringUtils.GetBuildingKey(BuildingTypes.PostOffice), "POSTANE");

            enContent.Strings.Add(stringUtils.GetBuildingKey(BuildingTypes.PowerPlant), "POWER PLANT");
            trContent.Strings.Add(stringUtils.GetBuildingKey(BuildingTypes.PowerPlant), "ELEKTRİK SANTRALİ");

            enContent.Strings.Add(stringUtils.GetBuildingKey(BuildingTypes.Stadium), "STADIUM");
            trContent.Strings.Add(stringUtils.GetBuildingKey(BuildingTypes.Stadium), "STADYUM");

            enContent.Strings.Add(stringUtils.GetBuildingKey(BuildingTypes.TransportHub), "TRANSPORT HUB");
            trContent.Strings.Add(stringUtils.GetBuildingKey(BuildingTypes.TransportHub), "OTOGAR");

            enContent.Strings.Add(stringUtils.GetBuildingKey(BuildingTypes.TvTower), "TV TOWER");
            trContent.Strings.Add(stringUtils.GetBuildingKey(BuildingTypes.TvTower), "TV İSTASYONU");

            enContent.Strings.Add(stringUtils.GetBuildingKey(BuildingTypes.WaterWorks), "WATERWORKS");
            trContent.Strings.Add(stringUtils.GetBuildingKey(BuildingTypes.WaterWorks), "SU İŞLERİ");

            //Researches
            enContent.Strings.Add(stringUtils.GetResearchKey(GameResearchTypes.ProfessionalBookkeeping), "Professional Bookkeeping");
            // Research names are keyed by GameResearchTypes through GetResearchKey, a separate key
            // method from the one used for research effects below.
            trContent.Strings.Add(stringUtils.GetResearchKey(GameResearchTypes.ProfessionalBookkeeping), "Uzman Muhasebecilik");

            enContent.Strings.Add(stringUtils.GetResearchKey(GameResearchTypes.ManifestDestiny), "Manifest Destiny");
            trContent.Strings.Add(stringUtils.GetResearchKey(GameResearchTypes.ManifestDestiny), "Yayılmacılık");

            // Effect descriptions are keyed by ResearchEffects values through
            // GetResearchEffectKey. The English texts end with a trailing space.
            enContent.Strings.Add(stringUtils.GetResearchEffectKey(ResearchEffects.TotalTaxAddMultiplier), "Increase tax income by ");
            trContent.Strings.Add(stringUtils.GetResearchEffectKey(ResearchEffects.TotalTaxAddMultiplier), "Vergi oranlarını arttır");

            enContent.Strings.Add(stringUtils.GetResearchEffectKey(ResearchEffects.RegionPriceDropMultiplier), "Decreases district prices by ");
            trContent.Strings.Add(stringUtils.GetResearchEffectKey(ResearchEffects.RegionPriceDropMultiplier), "Yayılma masraflarını düşür");

            //problems

            enContent.Strings.Add(stringUtils.GetProblemNameKey(ProblemTypes.Block), "POLLUTION");
            // Problem display names are keyed by ProblemTypes through GetProblemNameKey, one entry
            // per problem type listed here.
            trContent.Strings.Add(stringUtils.GetProblemNameKey(ProblemTypes.Block), "HAVA KİRLİLİĞİ");

            enContent.Strings.Add(stringUtils.GetProblemNameKey(ProblemTypes.Street), "TRASH BUILD-UP");
            trContent.Strings.Add(stringUtils.GetProblemNameKey(ProblemTypes.Street), "ÇÖP YIĞINI");

            enContent.Strings.Add(stringUtils.GetProblemNameKey(ProblemTypes.Road), "ROAD CONSTRUCTION");
            trContent.Strings.Add(stringUtils.GetProblemNameKey(ProblemTypes.Road), "YOL ÇALIŞMASI");
        }

        /// <summary>
        /// Holds the English base UI strings in a new Dictionary that is wrapped into a
        /// LocalizedContentVO with language code "en". The Turkish method adds the same set of
        /// keys, so a key resolves in either language.
        /// </summary>
        LocalizedContentVO CreateEnglishContent(StringUtils stringUtils)
        {
            // Dictionary.Add throws ArgumentException on a repeated key, so each key may appear
            // only once in this method.
            var content = new Dictionary<string, string>();

            content.Add("game_title", "MAYOR INC");

            // Composite format strings take two values, the larger unit first. For example,
            // string.Format with "{0}d {1}h", 2 and 5 gives "2d 5h".
            content.Add("duration_days", "{0}d {1}h");
            content.Add("duration_hours", "{0}h {1}m");
            content.Add("duration_minutes", "{0}m {1}s");
            // These are plain literals, not interpolated strings, so the dollar sign stays literal
            // text. Formatting income_rate with 150 gives "$150/sec", and money with 150 gives
            // "$150".
            content.Add("income_rate", "${0}/sec");


            // UI - Game Scene
            content.Add("money", "${0}");

            content.Add("levleup_button_label", "LEVEL UP READY!");
            // The newline puts the level number below the label. Formatting with 7 gives "LVL", a
            // line break, then "7".
            content.Add("game_menu_level", "LVL\n{0}");
            content.Add("game_menu_build", "BUILD");
            content.Add("game_menu_upgrade", "UPGRADE");

            // UI - Popup - ConstructionPopupView
            content.Add("game_construction_popup_title", "BUILD");

            // UI - Popup - SettingsPopupView
            content.Add("settings_title", "SETTINGS");
            content.Add("settings_resetProgress_button", "Reset Progress!!!");
            content.Add("settings_music_label", "Music");
            content.Add("settings_effect_label", "Sound");

            // UI - Popup - OfflineEarningsPopupView
            content.Add("offlineearningspopup_title", "WHILE YOU WERE GONE...");
            content.Add("offlineearningspopup_info", "The longer you are gone,\nthe lower the taxes your city collects.\nTend your city frequently collect more taxes.");
            content.Add("offlineearningspopup_durationinfo", "You have been away for:");
            content.Add("offlineearningspopup_earningspre_label", "You have received");
            content.Add("offlineearningspopup_earningspost_label", "in taxes");
            content.Add("offlineearningspopup_redeembutton_label", "CLAIM");

            // UI - Popup - ProblemsPopupView
            content.Add("problemspopup_title", "THERE ARE {0} PROBLEMS IN YOUR TOWN");
            content.Add("problemspopup_info", "Be a good mayor and cleanup all the problems");
            content.Add("problemspopup_buttonlabel", "SHOW\nME");

            content.Add("leveluppopup_title", "YOUR TOWN HAS LEVELLED UP!");
            content.Add("leveluppopup_info", "Here's a GIFT for you!");
            content.Add("leveluppopup_buttonlabel", "GET");

            content.Add("donationpopup_title", "A CITIZEN IS HAPPY WITH YOU AND WANTS TO DONATE!");
            content.Add("donationpopup_buttonlabel", "GET");

            // UI - Popup - ProblemsCleaningPopup
            content.Add("problemcleaningoverlay_buttonlabel", "CLEAR");
            // Two placeholders are separated by line breaks. The Turkish version uses the same
            // indices in a different order.
            content.Add("problemcleaningoverlay_info", "{0}\nIN\n{1}");

            // UI - Popup - UnlockRegionPopup
            content.Add("unlockregionpopup_prename_label", "Expand your city to");
            content.Add("unlockregionpopup_button_label", "UNLOCK");
            content.Add("unlockregionpopup_capacity_title", "CAPACITY");
            content.Add("unlockregionpopup_houses_title", "HOUSES");
            content.Add("unlockregionpopup_services_title", "SERVICES");

            content.Add("researchspopup_title", "POLICIES");
            content.Add("researchdetailpopup_researchbutton", "ACTIVATE");

            // The third constructor argument is null here, as it is for Turkish. Tutorial sprites
            // reach this object later through its Sprites collection.
            return new LocalizedContentVO("en", content, null);
        }

        /// <summary>
        /// Mirrors CreateEnglishContent key for key, with language code "tr" and Turkish values.
        /// </summary>
        LocalizedContentVO CreateTurkishContent(StringUtils stringUtils)
        {
            var content = new Dictionary<string, string>();

            content.Add("game_title", "MAYOR INC");

            // Keeps the English argument order, larger unit first, so one call can format either
            // language.
            content.Add("duration_days", "{0}g {1}s");
            content.Add("duration_hours", "{0}s {1}d");
            content.Add("duration_minutes", "{0}d {1}s");
            // Like the English entry, the dollar sign is literal text in front of the formatted
            // number.
            content.Add("income_rate", "${0}/sn");

            // UI - Game Scene
            content.Add("money", "${0}");

            content.Add("levleup_button_label", "SEVİYE YÜKSELTME HAZIR!");
            content.Add("game_menu_level", "SVY\n{0}");
            content.Add("game_menu_build", "İNŞA ET");
            content.Add("game_menu_upgrade", "YÜKSELT");

            // UI - Popup - ConstructionPopupView
            content.Add("game_construction_popup_title", "İNŞA ET");

            // UI - Popup - SettingsPopupView
            content.Add("settings_title", "AYARLAR");
            content.Add("settings_resetProgress_button", "Oyunu Sıfırla!!!");
            content.Add("settings_music_label", "Müzik");
            content.Add("settings_effect_label", "Ses");

            // UI - Popup - OfflineEarningsPopupView
            content.Add("offlineearningspopup_title", "SİZ BURALARDA DEĞİLKEN...");
            content.Add("offlineearningspopup_info", "Şehrinizden ne kadar uzakta kalırsanız\ntoplayacağınız vergi miktarı da o kadar azalır.\nŞehrinizi sıkça kontrol etmeye çalışın.");
            content.Add("offlineearningspopup_durationinfo", "Geçen süre:");
            content.Add("offlineearningspopup_earningspre_label", "Siz yokken");
            content.Add("offlineearningspopup_earningspost_label", "vergi toplandı");
            content.Add("offlineearningspopup_redeembutton_label", "KABUL ET");

            // UI - Popup - ProblemsPopupView
            content.Add("problemspopup_title", "ŞEHRİNDE {0} TANE SORUN OLUŞTU");
            content.Add("problemspopup_info", "İyi bir başkan olarak şehrinin sorunlarını çözmelisin");
            content.Add("problemspopup_buttonlabel", "GÖSTER");

            content.Add("leveluppopup_title", "ŞEHRİNİN SEVİYESİ YÜKSELDİ");
            content.Add("leveluppopup_info", "İşte HEDİYEN!");
            content.Add("leveluppopup_buttonlabel", "AL");

            content.Add("donationpopup_title", "MUTLU BİR VATANDAŞ BAĞIŞ YAPMAK İSTİYOR!");
            content.Add("donationpopup_buttonlabel", "AL");

            // UI - Popup - ProblemsCleaningPopup
            content.Add("problemcleaningoverlay_buttonlabel", "ÇÖZ");
            // Composite formatting lets placeholders appear in any order, so both languages
            // receive the same arguments in the same order. With arguments A and B, English
            // renders A, IN, B on three lines, while this Turkish entry renders B first and A
            // last.
            content.Add("problemcleaningoverlay_info", "{1}\nBÖLGESİNDE\n{0}");

            // UI - Popup - UnlockRegionPopup
            content.Add("unlockregionpopup_prename_label", "Şehrine yeni bir bölge ekle");
            content.Add("unlockregionpopup_button_label", "SATIN AL");
            content.Add("unlockregionpopup_capacity_title", "KAPASİTE");
            content.Add("unlockregionpopup_houses_title", "EVLER");
            content.Add("unlockregionpopup_services_title", "HİZMETLER");

            content.Add("researchspopup_title", "ARAŞTIRMALAR");
            content.Add("researchdetailpopup_researchbutton", "ARAŞTIR");

            // This code must be unique among the languages added to the model; "en" and "tr" are
            // the two registered here.
            return new LocalizedContentVO("tr", content, null);
        }


        #endregion
    }
}
