/*
 * Handlers for game and UI signals that move the tutorial VM past a step waiting for player
 * action. Each handler reads the current opcode from the shared VMStateData, requests it as a
 * given opcode data type, and proceeds only if the result is non-null. It then checks the opcode
 * kind and UI or world target against what the signal reports, and on a match calls
 * TutorialUtils.ResumeTutorial. ContinueTutorial resumes with no check, so callers must know the
 * VM is waiting.
 */
using Ralviria.Unity.UI.Constants;
using Ralviria.Unity.UI.Models.Api;
using Com.Talletor.Idlemayor.Game.Constants;
using Com.Talletor.Idlemayor.Game.Signals;
using Com.Talletor.Idlemayor.Game.VM.Constants;
using Com.Talletor.Idlemayor.Game.VM.Data;
using Com.Talletor.Idlemayor.Main.VM.Data;
using Com.Talletor.Idlemayor.Tutorial.Constants;
using Com.Talletor.Idlemayor.Tutorial.Models.Impl;
using Com.Talletor.Idlemayor.UI.Common.Signals;
using Com.Talletor.Idlemayor.UI.Tutorial.Utilities;
using Com.Talletor.Idlemayor.UI.VM.Constants;
using Com.Talletor.Idlemayor.UI.VM.Data;

namespace Com.Talletor.Idlemayor.Tutorial.Signals
{
	public class TutorialCommands
	{
		/// <summary>
		/// Resumes whatever step the VM is paused on; no opcode or target is inspected.
		/// </summary>
		public class ContinueTutorial: TutorialSignals.ContinueTutorial.Command
		{
			[Inject]
			private TutorialUtils _TutorialUtils;

			protected override void ExecuteMethod()
			{
				_TutorialUtils.ResumeTutorial();
			}
		}

		public class PopupStateChanged: Ralviria.Unity.UI.Signals.UISystemSignals.PopupStateChanged.Command
		{
			[Inject]
			private IUISystemModel _UISystemModel;
			[Inject]
			private TutorialDataModel _TutorialDataModel;
			[Inject]
			private TutorialModel _TutorialModel;
			[Inject]
			private VMStateData _VMStateData;
			[Inject]
			private TutorialUtils _TutorialUtils;

			/// <summary>
			/// The three checks run in sequence and each fetches the opcode again. A resume in one
			/// check can therefore advance the VM so that a later check sees the next opcode.
			/// </summary>
			protected override void ExecuteMethod(PopupStates newState)
			{				
				// Only while some tutorial is active. For example, target ConstructionListItem,
				// popup "Construction_PopupView" and state Hiding resumes on the closing
				// transition. Target LevelUpReadyButton with "levelUp_PopupView" resumes only once
				// that popup reaches Shown.
				if (_TutorialModel.ActiveTutorial != TutorialTypes.None)
				{
					var opcodeData = _VMStateData.GetOpcodeAs<UIVMOpcodeDataWithUITarget>();
					if (opcodeData != null && opcodeData.Opcode == UIVMOpcodeTypes.WaitForUIInteraction)
					{
						if (opcodeData.Target == TutorialUITargets.ConstructionListItem &&
						    _UISystemModel.ActivePopupName == "Construction_PopupView" &&
						    newState == PopupStates.Hiding)
						{
							_TutorialUtils.ResumeTutorial();
						}
						else if (opcodeData.Target == TutorialUITargets.LevelUpReadyButton &&
						         _UISystemModel.ActivePopupName == "levelUp_PopupView" &&
						         newState == PopupStates.Shown)
						{
							_TutorialUtils.ResumeTutorial();
						}
					}
				}

                // Unlike the block above, this one does not check the opcode kind. Any opcode with
                // target ResearchPopupButton counts once the research popup is shown.
                if (_TutorialModel.ActiveTutorial == TutorialTypes.Research)
                {
                    var opcodeData = _VMStateData.GetOpcodeAs<UIVMOpcodeDataWithUITarget>();
                    
                    if (opcodeData != null
                        && opcodeData.Target == TutorialUITargets.ResearchPopupButton
                        && _UISystemModel.ActivePopupName == "Researchs_PopupView"
                        && newState == PopupStates.Shown)
                    {
                        _TutorialUtils.ResumeTutorial();
                    }
                }

				// Runs whether or not a tutorial is active. A WaitForPopupToOpen opcode resumes
				// when its Name equals the name of the popup that just became shown.
				if (newState == PopupStates.Shown)
				{
					var opcodeData = _VMStateData.GetOpcodeAs<UIVMOpcodeDataWithName>();
					if (opcodeData != null && opcodeData.Opcode == UIVMOpcodeTypes.WaitForPopupToOpen && opcodeData.Name == _UISystemModel.ActivePopupName)
					{
						_TutorialUtils.ResumeTutorial();
					}
				}
			}
		}

		public class LevelledUp: Com.Talletor.Idlemayor.Game.Signals.GameExperienceSignals.Response.LevelledUp.Command
		{
			[Inject]
			private VMStateData _VMStateData;
			[Inject]
			private TutorialUtils _TutorialUtils;
			
			/// <summary>
			/// The new level value is ignored; only a wait on LevelUpButton is matched.
			/// </summary>
			protected override void ExecuteMethod(int newLevel)
			{
				var opcodeData = _VMStateData.GetOpcodeAs<UIVMOpcodeDataWithUITarget>();
				
				if (opcodeData != null
				    && opcodeData.Opcode == UIVMOpcodeTypes.WaitForUIInteraction
				    && opcodeData.Target == TutorialUITargets.LevelUpButton)
				{
					_TutorialUtils.ResumeTutorial();
				}
			}
		}

		public class NodeSelected: Com.Talletor.Idlemayor.Game.Signals.GameWorldSignals.Response.NodeSelected.Command
		{
			[Inject]
			private Game.Models.Impl.GameWorldModel _WorldModel;
			[Inject]
			private VMStateData _VMStateData;
			[Inject]
			private TutorialUtils _TutorialUtils;
			
			protected override void ExecuteMethod()
			{
				// World steps use a separate opcode data type, so UI opcodes never match here.
				var opcodeData = _VMStateData.GetOpcodeAs<WorldVMOpcodeDataWithWorldTarget>();
				
				// SelectedNode is read without a null check, so this relies on the selection being
				// set before the signal fires; only empty building slots count.
				if (opcodeData != null
				    && opcodeData.Opcode == VMOpcodeWorldTypes.WaitForWorldInteraction
				    && opcodeData.Target == TutorialWorldTargets.BuildingNode
				    && _WorldModel.SelectedNode.Data.NodeType == NodeTypes.Building
				    && _WorldModel.SelectedNode.Data.Building == BuildingTypes.None)
				{
					_TutorialUtils.ResumeTutorial();
				}
			}
		}
		
		public class BuildingItemSelected: UISignals.BuildingItemSelected.Command
		{
			[Inject]
			private TutorialModel _TutorialModel;
			[Inject]
			private TutorialUtils _TutorialUtils;
			
			protected override void ExecuteMethod(BuildingTypes building)
			{}
		}
		
		public class ResearchItemSelected: UISignals.ResearchItemSelected.Command
		{
			[Inject]
			private VMStateData _VMStateData;
			[Inject]
			private TutorialUtils _TutorialUtils;
			
			/// <summary>
			/// The research argument is ignored, so selecting any entry in the research list
			/// satisfies the step.
			/// </summary>
			protected override void ExecuteMethod(GameResearchTypes research)
			{
				var opcodeData = _VMStateData.GetOpcodeAs<UIVMOpcodeDataWithUITarget>();

				if (opcodeData != null
				    && opcodeData.Opcode == UIVMOpcodeTypes.WaitForUIInteraction
				    && opcodeData.Target == TutorialUITargets.ResearchListItem)
				{
					_TutorialUtils.ResumeTutorial();
				}
			}
		}
		
		public class BuildingBuilt: Com.Talletor.Idlemayor.Game.Signals.GameBuildingSignals.Response.BuildingBuilt.Command
		{
			[Inject]
			private VMStateData _VMStateData;
			[Inject]
			private TutorialUtils _TutorialUtils;

			/// <summary>
			/// Column and row are ignored, so building at any node satisfies a wait on BuildButton.
			/// </summary>
			protected override void ExecuteMethod(int column, int row)
			{
				var opcodeData = _VMStateData.GetOpcodeAs<UIVMOpcodeDataWithUITarget>();
				
				if (opcodeData != null
				    && opcodeData.Opcode == UIVMOpcodeTypes.WaitForUIInteraction
				    && opcodeData.Target == TutorialUITargets.BuildButton)
				{
					_TutorialUtils.ResumeTutorial();
				}
			}
		}
		
		public class BuildingUpgraded: Com.Talletor.Idlemayor.Game.Signals.GameBuildingSignals.Response.BuildingUpgraded.Command
		{
			[Inject]
			private VMStateData _VMStateData;
			[Inject]
			private TutorialUtils _TutorialUtils;
			
			/// <summary>
			/// Column and row are ignored, so upgrading any building satisfies a wait on
			/// UpgradeButton.
			/// </summary>
			protected override void ExecuteMethod(int column, int row)
			{
				var opcodeData = _VMStateData.GetOpcodeAs<UIVMOpcodeDataWithUITarget>();
				
				if (opcodeData != null
				    && opcodeData.Opcode == UIVMOpcodeTypes.WaitForUIInteraction
				    && opcodeData.Target == TutorialUITargets.UpgradeButton)
				{
					_TutorialUtils.ResumeTutorial();
				}
			}
		}
		
		public class ResearchPerformed: Com.Talletor.Idlemayor.Game.Signals.GameResearchSignals.Response.ResearchPerformed.Command
		{
			[Inject]
			private VMStateData _VMStateData;
			[Inject]
			private TutorialUtils _TutorialUtils;
			
			/// <summary>
			/// The research argument is ignored, so performing any research satisfies a wait on
			/// ResearchButton.
			/// </summary>
			protected override void ExecuteMethod(GameResearchTypes research)
			{
				var opcodeData = _VMStateData.GetOpcodeAs<UIVMOpcodeDataWithUITarget>();
				
				if (opcodeData != null
				    && opcodeData.Opcode == UIVMOpcodeTypes.WaitForUIInteraction
				    && opcodeData.Target == TutorialUITargets.ResearchButton)
				{
					_TutorialUtils.ResumeTutorial();
				}
			}
		}
	}
}
