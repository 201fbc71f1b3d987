/*
 * Declares the two selection signals that UIModel dispatches, one carrying a BuildingTypes value
 * and one a GameResearchTypes value, each with an empty nested Command type.
 */
using Ralviria.Unity.MVC.Signaling;
using Com.Talletor.Idlemayor.Game.Constants;

namespace Com.Talletor.Idlemayor.UI.Common.Signals
{
    public class UISignals
    {
        public class BuildingItemSelected : Signal<BuildingTypes>
        {
            public class Command : CommandBase
            {
            }
        }

        public class ResearchItemSelected : Signal<GameResearchTypes>
        {
            public class Command : CommandBase
            {
            }
        }
    }
}
