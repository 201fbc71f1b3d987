/*
 * Declares the game's typed signal classes, grouped by subsystem: buildings, donations,
 * experience, happiness, regions, research, residency, saving, simulation, view and world. Most
 * groups split their signals into nested Request and Response classes, and two add a VM class for
 * opcode signals. Each signal nests a Command class derived from the CommandBase of the same
 * Signal type, so the command's arguments match the signal's payload. Changing a signal's generic
 * arguments means changing its Command's base to match, along with every sender and handler.
 */
using Ralviria.Unity.MVC.Signaling;
using Com.Talletor.Idlemayor.Game.Constants;

namespace Com.Talletor.Idlemayor.Game.Signals
{
    public class GameBuildingSignals
    {
        public class Request
        {
            /// <summary>
            /// BuildBuilding carries a building type followed by two ints, while the BuildingBuilt
            /// response carries only the two ints, so response handlers cannot read the building
            /// type from the payload.
            /// </summary>
            public class BuildBuilding : Signal<BuildingTypes, int, int>
            {
                public class Command : Signal<BuildingTypes, int, int>.CommandBase { }
            }

            /// <summary>
            /// UpgradeBuilding carries just two ints and no building type.
            /// </summary>
            public class UpgradeBuilding : Signal<int, int>
            {
                public class Command : Signal<int, int>.CommandBase { }
            }
        }

        public class Response
        {
            public class BuildingBuilt : Signal<int, int>
            {
                public class Command : Signal<int, int>.CommandBase { }
            }

            public class BuildingUpgraded : Signal<int, int>
            {
                public class Command : Signal<int, int>.CommandBase { }
            }
        }
    }

    public class GameDonationSignals
    {
        public class Request
        {
            /// <summary>
            /// SelectDonation carries an int, but RedeemSelectedDonation carries nothing, so
            /// whatever it redeems has to be found outside the signal payload.
            /// </summary>
            public class SelectDonation : Signal<int>
            {
                public class Command : Signal<int>.CommandBase { }
            }

            public class RedeemSelectedDonation : Signal
            {
                public class Command : Signal.CommandBase { }
            }
        }

        public class Response
        {
            public class DonationAdded : Signal<int>
            {
                public class Command : Signal<int>.CommandBase { }
            }

            public class DonationSelected : Signal
            {
                public class Command : Signal.CommandBase { }
            }

            /// <summary>
            /// DonationRedeemed pairs an int with a double, the same numeric type the simulation's
            /// money signals use.
            /// </summary>
            public class DonationRedeemed : Signal<int, double>
            {
                public class Command : Signal<int, double>.CommandBase { }
            }
        }
    }

    public class GameExperienceSignals
    {
        public class Request
        {
            public class LevelUp : Signal
            {
                public class Command : Signal.CommandBase { }
            }
        }

        public class Response
        {
            /// <summary>
            /// ExperienceGained carries two long values, while LevelledUp carries a single int.
            /// </summary>
            public class ExperienceGained : Signal<long, long>
            {
                public class Command : Signal<long, long>.CommandBase { }
            }

            public class LevelledUp : Signal<int>
            {
                public class Command : Signal<int>.CommandBase { }
            }
        }
    }

    public class GameHappinessSignals
    {
        /// <summary>
        /// This group's request class is named Requests, so senders write
        /// GameHappinessSignals.Requests.StartProblemSolving.
        /// </summary>
        public class Requests
        {
            public class StartProblemSolving : Signal
            {
                public class Command : Signal.CommandBase { }
            }
        }

        public class Response
        {
            public class ProblemRemoved : Signal<int>
            {
                public class Command : Signal<int>.CommandBase { }
            }

            /// <summary>
            /// HappinessIncreased carries three doubles, and the other two happiness responses
            /// carry an int or nothing.
            /// </summary>
            public class HappinessIncreased : Signal<double, double, double>
            {
                public class Command : Signal<double, double, double>.CommandBase { }
            }

            public class HappinessUnlocked : Signal
            {
                public class Command : Signal.CommandBase { }
            }
        }
    }

    public class GameRegionSignals
    {
        public class Request
        {
            /// <summary>
            /// Both region requests and all three region responses carry a single int.
            /// </summary>
            public class SelectRegionTier : Signal<int>
            {
                public class Command : Signal<int>.CommandBase { }
            }

            public class PurchaseRegionTier : Signal<int>
            {
                public class Command : Signal<int>.CommandBase { }
            }
        }

        public class Response
        {
            public class RegionTierUnlocked : Signal<int>
            {
                public class Command : Signal<int>.CommandBase { }
            }

            public class RegionTierSelected : Signal<int>
            {
                public class Command : Signal<int>.CommandBase { }
            }

            public class RegionTierPurchased : Signal<int>
            {
                public class Command : Signal<int>.CommandBase { }
            }
        }
    }

    public class GameResearchSignals
    {
        public class Request
        {
            /// <summary>
            /// PerformResearch and ResearchPerformed carry a GameResearchTypes value, the same enum
            /// that keys research icons in GameResourceModel.
            /// </summary>
            public class PerformResearch : Signal<GameResearchTypes>
            {
                public class Command : Signal<GameResearchTypes>.CommandBase { }
            }
        }

        public class Response
        {
            public class ResearchUnlocked : Signal
            {
                public class Command : Signal.CommandBase { }
            }

            public class ResearchPerformed : Signal<GameResearchTypes>
            {
                public class Command : Signal<GameResearchTypes>.CommandBase { }
            }
        }
    }

    public class GameResidencySignals
    {
        public class Response
        {
            /// <summary>
            /// The residency response carries an array, so one raise can deliver several
            /// ResidencyChangeVO entries.
            /// </summary>
            public class NewResidencies : Signal<Models.VO.ResidencyChangeVO[]>
            {
                public class Command : Signal<Models.VO.ResidencyChangeVO[]>.CommandBase { }
            }
        }
    }

    public class GameSaveSignals
    {
        public class Request
        {
            /// <summary>
            /// Every save request and response takes no arguments.
            /// </summary>
            public class LoadGame : Signal
            {
                public class Command : Signal.CommandBase { }
            }

            public class UnloadGame : Signal
            {
                public class Command : Signal.CommandBase { }
            }
            
            public class SaveGame : Signal
            {
                public class Command : Signal.CommandBase { }
            }
            
            public class DeleteSave : Signal
            {
                public class Command : Signal.CommandBase { }
            }
        }

        public class Response
        {
            public class GameLoaded : Signal
            {
                public class Command : Signal.CommandBase { }
            }
            
            public class GameUnloaded : Signal
            {
                public class Command : Signal.CommandBase { }
            }
            
            public class GameSaved : Signal
            {
                public class Command : Signal.CommandBase { }
            }
        }
    }

    public class GameSimulationSignals
    {
        public class Request
        {
            public class StartSimulation : Signal
            {
                public class Command : Signal.CommandBase { }
            }

            public class PauseSimulation : Signal
            {
                public class Command : Signal.CommandBase { }
            }

            public class ResumeSimulation : Signal
            {
                public class Command : Signal.CommandBase { }
            }

            public class StopSimulation : Signal
            {
                public class Command : Signal.CommandBase { }
            }

            public class RedeemOfflineEarning : Signal
            {
                public class Command : Signal.CommandBase { }
            }
        }

        public class Response
        {
            /// <summary>
            /// Money amounts travel as doubles and gold amounts as longs, and MoneyEarned puts an
            /// IncomeSource before its two doubles.
            /// </summary>
            public class MoneySpend : Signal<double, double>
            {
                public class Command : Signal<double, double>.CommandBase { }
            }

            public class MoneyEarned : Signal<IncomeSource, double, double>
            {
                public class Command : Signal<IncomeSource, double, double>.CommandBase { }
            }

            public class GoldSpend : Signal<long, long>
            {
                public class Command : Signal<long, long>.CommandBase { }
            }

            public class GoldEarned : Signal<long, long>
            {
                public class Command : Signal<long, long>.CommandBase { }
            }
        }

        public class VM
        {
            /// <summary>
            /// The full namespace is required here, because inside class VM a bare VM.Data would
            /// resolve to this nested class instead of the Game.VM namespace.
            /// </summary>
            public class SimulationOpcode : Signal<Com.Talletor.Idlemayor.Game.VM.Data.SimulationVMOpcodeData>
            {
                public class Command : Signal<Com.Talletor.Idlemayor.Game.VM.Data.SimulationVMOpcodeData>.CommandBase { }
            }
        }
    }

    public class GameViewSignals
    {
        /// <summary>
        /// View signals sit directly in the group with no Request or Response nesting, and the two
        /// animation signals carry a GameAnimations value.
        /// </summary>
        public class GameLoadCompleted : Signal
        {
            public class Command : Signal.CommandBase { }
        }

        public class GameAnimationStarted : Signal<GameAnimations>
        {
            public class Command : Signal<GameAnimations>.CommandBase { }
        }

        public class GameAnimationCompleted : Signal<GameAnimations>
        {
            public class Command : Signal<GameAnimations>.CommandBase { }
        }
    }

    public class GameWorldSignals
    {
        public class Request
        {
            /// <summary>
            /// SelectNode carries two ints, while UnselectNode and both node responses carry
            /// nothing.
            /// </summary>
            public class SelectNode : Signal<int, int>
            {
                public class Command : Signal<int, int>.CommandBase { }
            }

            public class UnselectNode : Signal
            {
                public class Command : Signal.CommandBase { }
            }
        }

        public class Response
        {
            public class NodeSelected : Signal
            {
                public class Command : Signal.CommandBase { }
            }

            public class NodeUnselected : Signal
            {
                public class Command : Signal.CommandBase { }
            }
        }

        public class VM
        {
            /// <summary>
            /// The same full-namespace rule as the simulation VM signal applies to
            /// WorldVMOpcodeData.
            /// </summary>
            public class WorldOpcode : Signal<Com.Talletor.Idlemayor.Game.VM.Data.WorldVMOpcodeData>
            {
                public class Command : Signal<Com.Talletor.Idlemayor.Game.VM.Data.WorldVMOpcodeData>.CommandBase { }
            }
        }
    }
}
