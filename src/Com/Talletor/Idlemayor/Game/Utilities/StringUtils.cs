/*
 * Formats durations, percentages, money, income and population for display, and builds
 * localization keys from enum member names. Money and income pass through NumberToTruncatedDigits,
 * which shortens large numbers with a letter suffix; several formats come from strings in the
 * injected localization model.
 */
using System;
using Ralviria.Unity.Localization.Models.Api;
using Com.Talletor.Idlemayor.Game.Models.Impl;
using Com.Talletor.Idlemayor.Game.Constants;

namespace Com.Talletor.Idlemayor.Game.Utilities
{
    public class StringUtils
    {
        [Inject] private ILocalizationModel _LocalizationModel;
        [Inject] private GameDataModel      _GameDataModel;

        private string[] _InitialDigitLetters;
        private string[] _ExtendedDigitLetters;

        public StringUtils()
        {
            // Suffixes are indexed by how many times the number was divided by 1000. Past the last
            // initial entry, two letters from the alphabet list are combined instead.
            _InitialDigitLetters  = new string[] { string.Empty, "K", "M", "B", "T" };
            _ExtendedDigitLetters = new string[] { "a", "b", "c", "d", "e", "f", "g", "h", "i", "j", "k", "l", "m", "n", "o", "p", "q", "r", "s", "t", "u", "v", "w", "x", "y", "z" };
        }

        public string GetDurationString( TimeSpan duration )
        {
            // The largest non-zero unit picks the format, and each format pairs that unit with the
            // next smaller one. So 1 day 5 hours passes days 1 and hours 5, while 45 minutes 10
            // seconds falls to the minutes format.
            int days = (int)Math.Floor( duration.TotalDays );
            if( days > 0 )
            {
                return string.Format( _LocalizationModel.GetString( "duration_days" ), days, duration.Hours );
            }
            else if( duration.Hours > 0 )
            {
                return string.Format( _LocalizationModel.GetString( "duration_hours" ), duration.Hours, duration.Minutes );
            }
            else
            {
                return string.Format( _LocalizationModel.GetString( "duration_minutes" ), duration.Minutes, duration.Seconds );
            }
        }

        public string GetPercentageString( double percentage )
        {
            // Rounds to a whole number first, so 12.6 shows as 13%.
            return string.Format( "{0:N0}%", Math.Round( percentage ) );
        }

        public string GetPercentageForNormalizedString( double multiplier )
        {
            // Takes a fraction and scales it to a percentage, so 0.25 shows as 25%.
            return string.Format( "{0:N0}%", 100 * multiplier );
        }

        public string GetMoneyString( double money )
        {
            return string.Format( _LocalizationModel.GetString( "money" ), NumberToTruncatedDigits( money ) );
        }

        public string GetGoldString( long gold )
        {
            // Gold is shown in full, without the letter suffixes used for money.
            return gold.ToString( );
        }

        public string GetIncomeRateString( double incomePerSecond )
        {
            return string.Format( _LocalizationModel.GetString( "income_rate" ), NumberToTruncatedDigits( incomePerSecond ) );
        }

        public string GetPopulationString( double population )
        {
            return string.Format( "{0} Citizens", population );
        }

        public string GetTaxAddString( double taxAdd )
        {
            return string.Format( "+ ${0}/citizen", NumberToTruncatedDigits( taxAdd ) );
        }

        public string GetRegionTierName( int tier )
        {
            return _GameDataModel.GetRegionTierName( tier );
        }

        public string GetBuildingKey( BuildingTypes building )
        {
            // Keys are the prefix followed by the enum member name, for example building_CityHall.
            return "building_" + building.ToString( );
        }

        public string GetResearchKey( GameResearchTypes research )
        {
            return "research_" + research.ToString( );
        }

        public string GetResearchEffectKey( ResearchEffects effect )
        {
            return "researcheffect_" + effect.ToString( );
        }

        public string GetProblemNameKey( ProblemTypes problem )
        {
            return "problem_" + problem.ToString( );
        }

        private string NumberToTruncatedDigits( double number )
        {
            double num = number;
            int digit = 0;
            // Counts how many times the value can be divided by 1000 while it stays at least 1000;
            // values below 1000, including negatives, get no suffix. Example: 1234567 is divided
            // twice, formats as 1.23 with digit 2, and shows as 1.23M.
            while( num >= 1000 )
            {
                num /= 1000f;
                digit++;
            }
            string result = string.Format( "{0:N2}", num );
            
            if( digit < _InitialDigitLetters.Length )
            {
                result += _InitialDigitLetters[ digit ];
            }
            else
            {
                // Beyond the single letters, digit minus the 5 initial entries is split into two
                // base-26 letters: digit 5 gives aa, digit 6 gives ab, and digit 31 gives ba.
                result += _ExtendedDigitLetters[ ( digit - _InitialDigitLetters.Length ) / _ExtendedDigitLetters.Length ];
                result += _ExtendedDigitLetters[ ( digit - _InitialDigitLetters.Length ) % _ExtendedDigitLetters.Length ];
            }

            return result;
        }
    }
}
