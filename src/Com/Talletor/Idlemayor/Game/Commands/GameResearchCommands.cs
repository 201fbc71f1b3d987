/*
 * Unlocks research at a set player level and carries out research purchases. A purchase charges a
 * price that grows with the research's current level, raises that level, and recomputes income
 * when the research affects total tax. It then saves and announces the result.
 */
using Com.Talletor.Idlemayor.Game.Models.Impl;
using Com.Talletor.Idlemayor.Game.Models.VO;
using Com.Talletor.Idlemayor.Game.Constants;
using static Com.Talletor.Idlemayor.Game.Signals.GameResearchSignals.Response;
using static Com.Talletor.Idlemayor.Game.Signals.GameSaveSignals.Request;
using Com.Talletor.Idlemayor.Game.Utilities;

namespace Com.Talletor.Idlemayor.Game.Commands
{
    public class GameResearchCommands
    {
        public class LevelledUp : Signals.GameExperienceSignals.Response.LevelledUp.Command
        {
            [Inject]
            private GameResearchModel _ResearchModel;

            protected override void ExecuteMethod(int newLevel)
            {
                // An exact-level check, like the happiness unlock. Research becomes available only
                // when the new level equals GameConstants.Research.UnlockAtLevel (4).
                if (newLevel == GameConstants.Research.UnlockAtLevel)
                {
                    _ResearchModel.UnlockResearch();
                }
            }
        }

        public class PerformResearch : Signals.GameResearchSignals.Request.PerformResearch.Command
        {
            [Inject]
            private GameDataModel _DataModel;

            [Inject]
            private GameResearchModel _ResearchModel;

            [Inject]
            private GameSimulationModel _SimulationModel;

            [Inject]
            private GameSimulationUtils _SimulationUtils;

            [Inject]
            private SaveGame _SaveGameSignal;

            [Inject]
            private ResearchPerformed _ResearchPerformedSignal;

            protected override void ExecuteMethod(GameResearchTypes research)
            {
                ResearchDataVO researchData = _DataModel.GetResearch(research);
                // The price grows linearly with the level being bought. For example, with a
                // PricePerStep of 100 and a current research level of 2, the next step costs 100 ×
                // 3 = 300. Going from 0 to 1 costs one PricePerStep.
                Price researchPrice = researchData.PricePerStep * (_ResearchModel.GetResearchLevel(research) + 1);

                // Money is spent before the level is raised. No level cap is checked here, so
                // GameConstants.Research.MaxLevel has to be enforced before this request.
                _SimulationModel.Spend(researchPrice);
                _ResearchModel.UpgradeResearch(research);
                
                // Income per step is recomputed only for the TotalTaxAddMultiplier effect, and
                // only after UpgradeResearch, so CalculateEarningPerCycle sees the new level.
                // Other effects leave the stored income unchanged.
                if (researchData.Effect == ResearchEffects.TotalTaxAddMultiplier)
                {
                    _SimulationModel.UpdateIncomePerStep(_SimulationUtils.CalculateEarningPerCycle());
                }
                
                _SaveGameSignal.Dispatch();
                _ResearchPerformedSignal.Dispatch(research);
            }
        }
    }
}
