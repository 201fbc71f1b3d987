/*
 * Fills one shared TutorialDataModel with five onboarding tutorials. A private factory builds each
 * tutorial: it combines game queries made with GameQueryBuilder and a step program made with
 * VMProgramBuilder into a TutorialDataVO. GetModel creates the model lazily, and LoadData fills
 * it. LoadData reads the field directly, so GetModel must run before it. Postpone queries are
 * built as Any of their conditions, while start, skip and late-start queries use All. Each
 * late-start query restates its postpone conditions in negated form.
 */
using Com.Talletor.Idlemayor.Game.Constants;
using Com.Talletor.Idlemayor.Game.Query.Constants;
using Com.Talletor.Idlemayor.Game.Query.Data;
using Com.Talletor.Idlemayor.Game.Query.Utilities;
using Com.Talletor.Idlemayor.Game.VM.Utilities;
using Com.Talletor.Idlemayor.Main.VM.Data;
using Com.Talletor.Idlemayor.Main.VM.Utilities;
using Com.Talletor.Idlemayor.Tutorial.Constants;
using Com.Talletor.Idlemayor.Tutorial.Models.Impl;
using Com.Talletor.Idlemayor.Tutorial.Models.VO;
using Com.Talletor.Idlemayor.Tutorial.VM.Utilities;
using Com.Talletor.Idlemayor.UI.VM.Utilities;
using UnityEngine;

namespace Com.Talletor.Idlemayor.UI.Tutorial.Utilities
{
	/// <summary>
	/// Builds the tutorial definitions. Each tutorial pairs a start, postpone, skip and late start
	/// query with the step program it runs.
	/// </summary>
	public class TutorialDataLoader : MonoBehaviour
	{
		#region Properties
		/// <summary>
		/// Shared by GetModel and LoadData, and null until GetModel is first called.
		/// </summary>
		TutorialDataModel _Model;
		#endregion



		#region Methods
		/// <summary>
		/// Creates the model only on the first call and returns that same instance afterwards, so
		/// LoadData and every caller work on one tutorial set.
		/// </summary>
		public TutorialDataModel GetModel()
		{
			if (_Model == null) {
				_Model = new TutorialDataModel();
			}

			return _Model;
		}

		/// <summary>
		/// Uses _Model without creating it, so if GetModel has not run yet, the first AddTutorial
		/// call throws a NullReferenceException.
		/// </summary>
		public void LoadData()
		{
			_Model.AddTutorial(CreateTutorial_Intro());
			_Model.AddTutorial(CreateTutorial_NewBuilding());
			_Model.AddTutorial(CreateTutorial_Research());
			_Model.AddTutorial(CreateTutorial_Happiness());
			_Model.AddTutorial(CreateTutorial_TownLevel());
		}

		/// <summary>
		/// Intro starts only on an empty town: no tutorial is active, Intro is not completed and no
		/// building is active yet.
		/// </summary>
		private TutorialDataVO CreateTutorial_Intro()
		{
			TutorialTypes tutorial = TutorialTypes.Intro;

			GameQueryData startQuery = new GameQueryBuilder(GameQueryTypes.All)
				.NoActiveTutorial()
				.TutorialNotCompleted(TutorialTypes.Intro)
				.ActiveBuildingCount(0)
				.CreateQuery();

			// Intro passes no postpone, skip or late start query.
			GameQueryData postponeQuery = null;
			GameQueryData skipQuery = null;
			GameQueryData lateStartQuery = null;

			// Locks the camera and world input and pauses the simulation. It then leads the player
			// from the first empty node through the Construction, NewBuilding and UpgradeBuilding
			// popups. World input is unlocked only just before the wait for a building-node tap,
			// so that tap is the only world interaction allowed. The simulation resumes and the
			// camera unlocks only after the upgrade button is pressed. In each ShowBlocker, Delay,
			// HideBlocker run, the pointer appears only after the blocker is hidden again.
			VMProgramData vmProgram = new VMProgramBuilder()
				.SetCameraControlLock(true)
				.SetWorldInteractionLock(true)
				.PauseSimulation()
				.ShowText("tutorial_intro_1")
				.ShowBlocker()
				.Delay(1.5f)
				.HideBlocker()
				.WaitForContinueButton()
				.ShowText("tutorial_intro_2")
				.ShowWorldMask(TutorialMaskWorldTargets.FirstEmptyNode)
				.ShowBlocker()
				.Delay(1.5f)
				.HideBlocker()
				.ShowWorldPointer(TutorialMaskWorldTargets.FirstEmptyNode, true, 100f, 0f, true)
				.SetWorldInteractionLock(false)
				.WaitForWorldInteraction(TutorialWorldTargets.BuildingNode)
				.HidePointer()
				.HideMask()
				.HideText()
				.ShowBlocker()
				.WaitForPopupToOpen("Construction_PopupView")
				.ShowUIMask(TutorialUITargets.ConstructionListItem, 175f, 200f)
				.Delay(0.25f)
				.ShowText("tutorial_intro_3")
				.Delay(1.5f)
				.HideBlocker()
				.ShowUIPointer(TutorialUITargets.ConstructionListItem, true, 100f, 0f, true)
				.WaitForUIInteraction(TutorialUITargets.ConstructionListItem)
				.HidePointer()
				.HideMask()
				.HideText()
				.ShowBlocker()
				.WaitForPopupToOpen("NewBuilding_PopupView")
				.ShowUIMask(TutorialUITargets.BuildButton, 190f, 140f)
				.Delay(0.25f)
				.ShowText("tutorial_intro_4")
				.Delay(1.5f)
				.HideBlocker()
				.ShowUIPointer(TutorialUITargets.BuildButton, true, 100f, 0f, true)
				.WaitForUIInteraction(TutorialUITargets.BuildButton)
				.HidePointer()
				.HideMask()
				.HideText()
				.ShowBlocker()
				.WaitForPopupToOpen("UpgradeBuilding_PopupView")
				.ShowUIMask(TutorialUITargets.UpgradeButton, 190f, 140f)
				.Delay(0.25f)
				.ShowText("tutorial_intro_5")
				.Delay(1.5f)
				.HideBlocker()
				.ShowUIPointer(TutorialUITargets.UpgradeButton, true, 100f, 0f, true)
				.WaitForUIInteraction(TutorialUITargets.UpgradeButton)
				.ResumeSimulation()
				.SetCameraControlLock(false)
				.HidePointer()
				.HideMask()
				.HideText()
				.Delay(1f)
				.ShowText("tutorial_intro_6")
				.Delay(2f)
				.HideText()
				.CreateProgram();

			// The arguments are positional, in the order type, start, postpone, skip, late start,
			// program, and each factory passes them the same way.
			return new TutorialDataVO(
				tutorial,
				startQuery,
				postponeQuery,
				skipQuery,
				lateStartQuery,
				vmProgram);
		}

		/// <summary>
		/// Covers the step from one building to two: it starts at level 2 with exactly one active
		/// building, and the skip query ends it once a second building exists.
		/// </summary>
		private TutorialDataVO CreateTutorial_NewBuilding()
		{
			TutorialTypes tutorial = TutorialTypes.NewBuilding;

			// Unlike Intro, this start query has no NoActiveTutorial check; an active tutorial is
			// handled instead through TutorialActive in the postpone query.
			GameQueryData startQuery = new GameQueryBuilder(GameQueryTypes.All)
				.IsLevel(2)
				.TutorialNotCompleted(TutorialTypes.NewBuilding)
				.ActiveBuildingCount(1)
				.CreateQuery();

			// Any one of these postpones the tutorial. For example, while a popup is open it
			// stays postponed even after the player can afford WaterWorks.
			GameQueryData postponeQuery = new GameQueryBuilder(GameQueryTypes.Any)
				.TutorialActive()
				.APopupIsOpen()
				.CanNotAffordNewBuilding(BuildingTypes.WaterWorks)
				.CreateQuery();

			// Skipped once a second building exists.
			GameQueryData skipQuery = new GameQueryBuilder(GameQueryTypes.All)
				.ActiveBuildingCount(2)
				.CreateQuery();

			// Each condition negates one postpone condition, and the one-building rule is added.
			// For example, once no tutorial is active, every popup is closed and WaterWorks is
			// affordable, all four conditions hold.
			GameQueryData lateStartQuery = new GameQueryBuilder(GameQueryTypes.All)
				.NoActiveTutorial()
				.AllPopupsClosed()
				.ActiveBuildingCount(1)
				.CanAffordNewBuilding(BuildingTypes.WaterWorks)
				.CreateQuery();

			// Follows the same construction path as Intro, but targets the second empty node and
			// ends after the build button with no upgrade step. The simulation resumes and the
			// camera unlocks right after that tap.
			VMProgramData vmProgram = new VMProgramBuilder()
				.SetCameraControlLock(true)
				.SetWorldInteractionLock(true)
				.PauseSimulation()
				.ShowText("tutorial_newbuilding_1")
				.ShowWorldMask(TutorialMaskWorldTargets.SecondEmptyNode)
				.ShowBlocker()
				.Delay(2f)
				.HideBlocker()
				.ShowWorldPointer(TutorialMaskWorldTargets.SecondEmptyNode, true, 100f, 0f, true)
				.SetWorldInteractionLock(false)
				.WaitForWorldInteraction(TutorialWorldTargets.BuildingNode)
				.HidePointer()
				.HideMask()
				.HideText()
				.ShowBlocker()
				.WaitForPopupToOpen("Construction_PopupView")
				.ShowUIMask(TutorialUITargets.ConstructionListItem, 170f, 200f)
				.Delay(0.25f)
				.ShowText("tutorial_newbuilding_2")
				.Delay(2f)
				.HideBlocker()
				.ShowUIPointer(TutorialUITargets.ConstructionListItem, true, 100f, 0f, true)
				.WaitForUIInteraction(TutorialUITargets.ConstructionListItem)
				.HidePointer()
				.HideMask()
				.HideText()
				.ShowBlocker()
				.WaitForPopupToOpen("NewBuilding_PopupView")
				.ShowUIMask(TutorialUITargets.BuildButton, 190f, 200f)
				.Delay(0.25f)
				.ShowText("tutorial_newbuilding_3")
				.Delay(2f)
				.HideBlocker()
				.ShowUIPointer(TutorialUITargets.BuildButton, true, 100f, 0f, true)
				.WaitForUIInteraction(TutorialUITargets.BuildButton)
				.ResumeSimulation()
				.SetCameraControlLock(false)
				.HidePointer()
				.HideMask()
				.HideText()
				.Delay(1f)
				.ShowText("tutorial_newbuilding_4")
				.Delay(2f)
				.HideText()
				.CreateProgram();

			return new TutorialDataVO(
				tutorial,
				startQuery,
				postponeQuery,
				skipQuery,
				lateStartQuery,
				vmProgram);
		}

		/// <summary>
		/// Needs no level or building count, only that Research is not completed, no research is
		/// running and ProfessionalBookkeeping is affordable.
		/// </summary>
		private TutorialDataVO CreateTutorial_Research()
		{
			TutorialTypes tutorial = TutorialTypes.Research;

			GameQueryData startQuery = new GameQueryBuilder(GameQueryTypes.All)
				.TutorialNotCompleted(TutorialTypes.Research)
				.ActiveResearchCount(0)
				.CanAffordResearch(GameResearchTypes.ProfessionalBookkeeping)
				.CreateQuery();

			// Also postponed while the BuildingBuilt animation plays.
			GameQueryData postponeQuery = new GameQueryBuilder(GameQueryTypes.Any)
				.TutorialActive()
				.APopupIsOpen()
				.GameAnimationIsActive(GameAnimations.BuildingBuilt)
				.CreateQuery();

			// Skipped once one research is running.
			GameQueryData skipQuery = new GameQueryBuilder(GameQueryTypes.All)
				.ActiveResearchCount(1)
				.CreateQuery();

			// Negates the three postpone conditions, but unlike NewBuilding's late start, it does
			// not check affordability again.
			GameQueryData lateStartQuery = new GameQueryBuilder(GameQueryTypes.All)
				.NoActiveTutorial()
				.AllPopupsClosed()
				.GameAnimationIsNotActive(GameAnimations.BuildingBuilt)
				.CreateQuery();

			// Neither pauses the simulation nor locks the camera or world. The program opens with
			// a mask and pointer on the research popup button before any text. That pointer passes
			// false and -90 where the others here pass true and 0. The path runs from the popup
			// button through the Researchs list item and the ResearchDetail popup to the research
			// button.
			VMProgramData vmProgram = new VMProgramBuilder()
				.ShowUIMask(TutorialUITargets.ResearchPopupButton, 190f, 190f)
				.ShowBlocker()
				.Delay(1f)
				.HideBlocker()
				.ShowUIPointer(TutorialUITargets.ResearchPopupButton, false, 100f, -90f, true)
				.WaitForUIInteraction(TutorialUITargets.ResearchPopupButton)
				.HidePointer()
				.HideMask()
				.ShowBlocker()
				.WaitForPopupToOpen("Researchs_PopupView")
				.ShowText("tutorial_research_1")
				.ShowUIMask(TutorialUITargets.ResearchListItem, 420f, 160f)
				.Delay(2f)
				.HideBlocker()
				.ShowUIPointer(TutorialUITargets.ResearchListItem, true, 100f, 0f, true)
				.WaitForUIInteraction(TutorialUITargets.ResearchListItem)
				.HidePointer()
				.HideMask()
				.HideText()
				.ShowBlocker()
				.WaitForPopupToOpen("ResearchDetail_PopupView")
				.ShowText("tutorial_research_2")
				.ShowUIMask(TutorialUITargets.ResearchButton, 230f, 180f)
				.Delay(2f)
				.HideBlocker()
				.ShowUIPointer(TutorialUITargets.ResearchButton, true, 100f, 0f, true)
				.WaitForUIInteraction(TutorialUITargets.ResearchButton)
				.HidePointer()
				.HideText()
				.HideMask()
				.Delay(1f)
				.ShowText("tutorial_research_3")
				.Delay(2f)
				.HideText()
				.CreateProgram();

			return new TutorialDataVO(
				tutorial,
				startQuery,
				postponeQuery,
				skipQuery,
				lateStartQuery,
				vmProgram);
		}

		/// <summary>
		/// Starts at level 3 when no tutorial is active. With no skip query, it has no shortcut
		/// out.
		/// </summary>
		private TutorialDataVO CreateTutorial_Happiness()
		{
			TutorialTypes tutorial = TutorialTypes.Happiness;

			GameQueryData startQuery = new GameQueryBuilder(GameQueryTypes.All)
				.NoActiveTutorial()
				.IsLevel(3)
				.TutorialNotCompleted(TutorialTypes.Happiness)
				.CreateQuery();

			// Same three postpone conditions as Research: any active tutorial, any open popup or a
			// running BuildingBuilt animation.
			GameQueryData postponeQuery = new GameQueryBuilder(GameQueryTypes.Any)
				.TutorialActive()
				.APopupIsOpen()
				.GameAnimationIsActive(GameAnimations.BuildingBuilt)
				.CreateQuery();

			// Happiness passes no skip query.
			GameQueryData skipQuery = null;

			// Each condition is the negation of one postpone condition.
			GameQueryData lateStartQuery = new GameQueryBuilder(GameQueryTypes.All)
				.NoActiveTutorial()
				.AllPopupsClosed()
				.GameAnimationIsNotActive(GameAnimations.BuildingBuilt)
				.CreateQuery();

			// Only explains, with no world or UI target. Each page waits for the continue button
			// while the simulation keeps running. On pages two and three, the blocker covers both
			// delays (0.25 then 2) after the text appears, so Continue cannot be pressed before
			// the screenshot is shown. Each screenshot is hidden before the next page's text.
			VMProgramData vmProgram = new VMProgramBuilder()
				.ShowBlocker()
				.ShowUIMask(TutorialUITargets.HappinessBar, 190f, 80f)
				.Delay(0.25f)
				.ShowText("tutorial_happiness_1")
				.Delay(2f)
				.HideBlocker()
				.WaitForContinueButton()
				.HideMask()
				.ShowBlocker()
				.ShowText("tutorial_happiness_2")
				.Delay(0.25f)
				.ShowTutorialImage("tutorial_happiness_2_screenshot")
				.Delay(2f)
				.HideBlocker()
				.WaitForContinueButton()
				.HideTutorialImage()
				.ShowBlocker()
				.ShowText("tutorial_happiness_3")
				.Delay(0.25f)
				.ShowTutorialImage("tutorial_happiness_3_screenshot")
				.Delay(2f)
				.HideBlocker()
				.WaitForContinueButton()
				.HideTutorialImage()
				.HideText()
				.Delay(1f)
				.ShowText("tutorial_happiness_4")
				.Delay(2f)
				.HideText()
				.CreateProgram();

			return new TutorialDataVO(
				tutorial,
				startQuery,
				postponeQuery,
				skipQuery,
				lateStartQuery,
				vmProgram);
		}

		/// <summary>
		/// Starts at level 1 once CanLevelUp holds and TownLevel is not completed.
		/// </summary>
		private TutorialDataVO CreateTutorial_TownLevel()
		{
			TutorialTypes tutorial = TutorialTypes.TownLevel;

			GameQueryData startQuery = new GameQueryBuilder(GameQueryTypes.All)
				.TutorialNotCompleted(TutorialTypes.TownLevel)
				.IsLevel(1)
				.CanLevelUp()
				.CreateQuery();

			// Same postpone conditions as Research and Happiness.
			GameQueryData postponeQuery = new GameQueryBuilder(GameQueryTypes.Any)
				.TutorialActive()
				.APopupIsOpen()
				.GameAnimationIsActive(GameAnimations.BuildingBuilt)
				.CreateQuery();

			// TownLevel passes no skip query.
			GameQueryData skipQuery = null;

			// Each condition negates one postpone condition.
			GameQueryData lateStartQuery = new GameQueryBuilder(GameQueryTypes.All)
				.NoActiveTutorial()
				.AllPopupsClosed()
				.GameAnimationIsNotActive(GameAnimations.BuildingBuilt)
				.CreateQuery();

			// Pauses the simulation but, unlike Intro and NewBuilding, never locks the camera. It
			// points at the LevelUpReady button, waits for the levelUp popup and then points at
			// the LevelUp button. The simulation resumes right after that tap. The closing text
			// stays for Delay(3f), where the other tutorials use 2.
			VMProgramData vmProgram = new VMProgramBuilder()
				.PauseSimulation()
				.ShowBlocker()
				.ShowUIMask(TutorialUITargets.LevelUpReadyButton, 530f, 90f)
				.Delay(0.25f)
				.ShowText("tutorial_townlevel_1")
				.Delay(2f)
				.HideBlocker()
				.ShowUIPointer(TutorialUITargets.LevelUpReadyButton, false, 100f, 180f, true)
				.WaitForUIInteraction(TutorialUITargets.LevelUpReadyButton)
				.HidePointer()
				.HideMask()
				.HideText()
				.ShowBlocker()
				.WaitForPopupToOpen("levelUp_PopupView")
				.ShowUIMask(TutorialUITargets.LevelUpButton, 240f, 170f)
				.Delay(0.25f)
				.ShowText("tutorial_townlevel_2")
				.Delay(2f)
				.HideBlocker()
				.ShowUIPointer(TutorialUITargets.LevelUpButton, false, 100f, 0f, true)
				.WaitForUIInteraction(TutorialUITargets.LevelUpButton)
				.ResumeSimulation()
				.HidePointer()
				.HideMask()
				.HideText()
				.Delay(1f)
				.ShowText("tutorial_townlevel_3")
				.Delay(3f)
				.HideText()
				.CreateProgram();

			return new TutorialDataVO(
				tutorial,
				startQuery,
				postponeQuery,
				skipQuery,
				lateStartQuery,
				vmProgram);
		}
		#endregion
	}
}
