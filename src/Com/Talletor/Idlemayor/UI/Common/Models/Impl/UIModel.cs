/*
 * Holds the building and research the player last selected in the UI, and announces each change.
 * Each setter stores the value before it dispatches the matching injected signal, so a listener
 * that reads SelectedBuilding or SelectedResearch during the dispatch already sees the new value.
 */
using Ralviria.Unity.MVC.Signaling;
using Com.Talletor.Idlemayor.Game.Constants;
using Com.Talletor.Idlemayor.UI.Common.Signals;

namespace Com.Talletor.Idlemayor.UI.Common.Models.Impl
{
    public class UIModel
    {
        [Inject]
        private UISignals.BuildingItemSelected _BuildingItemSelectedSignal;
        [Inject]
        private UISignals.ResearchItemSelected _ResearchItemSelectedSignal;

        public BuildingTypes SelectedBuilding { get; private set; }

        public GameResearchTypes SelectedResearch { get; private set; }

        public void SetSelectedBuilding(BuildingTypes building)
        {
            SelectedBuilding = building;

            _BuildingItemSelectedSignal.Dispatch(building);
        }

        public void SetSelectedResearch(GameResearchTypes research)
        {
            SelectedResearch = research;

            _ResearchItemSelectedSignal.Dispatch(research);
        }
    }
}
