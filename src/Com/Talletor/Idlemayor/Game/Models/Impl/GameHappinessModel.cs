/*
 * Holds the happiness value, the unlock flag and the list of open problems, and builds a scripted
 * program for clearing those problems. HappinessIncreased and RemoveLastProblem raise happiness,
 * each capped at the game maximum. SetOfflineHappinessDrop writes a value directly, with no cap
 * and no signal. Problems are added at the end and removed from the end, and TotalProblemCount
 * keeps the peak list size of the current batch. Init must be called before the problem methods,
 * because Init creates the list.
 */
using System;
using System.Collections.Generic;
using Com.Talletor.Idlemayor.Game.Models.VO;
using static Com.Talletor.Idlemayor.Game.Signals.GameHappinessSignals.Response;
using Com.Talletor.Idlemayor.Main.VM.Data;
using Com.Talletor.Idlemayor.Game.VM.Utilities;
using Com.Talletor.Idlemayor.Tutorial.Constants;
using Com.Talletor.Idlemayor.Main.VM.Utilities;
using Com.Talletor.Idlemayor.Game.Query.Utilities;
using Com.Talletor.Idlemayor.Game.Query.Constants;
using Com.Talletor.Idlemayor.UI.VM.Utilities;
using Com.Talletor.Idlemayor.Game.Constants;

namespace Com.Talletor.Idlemayor.Game.Models.Impl
{
	public class GameHappinessModel
	{
		[Inject]
		private HappinessUnlocked _HappinessUnlockedSignal;
		[Inject]
		private HappinessIncreased _HappinessIncreasedSignal;
		[Inject]
		private ProblemRemoved _ProblemRemovedSignal;

		private List<ProblemVO> _Problems;

		public GameHappinessModel()
		{
			// The program locks camera and world input, then loops. It masks the last remaining
			// problem, shows the cleaning overlay, waits for the clear button, hides the overlay
			// and mask, and waits for the removal animation. It jumps back to StartRemoving while
			// problems remain and unlocks input only when none are left.
			CleanProblemsProgram = new VMProgramBuilder()
				.SetCameraControlLock(true)
				.SetWorldInteractionLock(true)
				.Label("StartRemoving")
					.ShowWorldMask(TutorialMaskWorldTargets.LastAvailableProblem)
					.ShowProblemCleaningOverlay(true)
				.WaitForUIInteraction(TutorialUITargets.ClearProblemButton)
					.ShowProblemCleaningOverlay(false)
					.HideMask()
				.WaitForGameAnimation(GameAnimations.ProblemRemoved)
				.JumpIfTrue(new GameQueryBuilder(GameQueryTypes.All)
					.ThereAreProblems().CreateQuery(), "StartRemoving")
					.SetCameraControlLock(false)
					.SetWorldInteractionLock(false)
				.CreateProgram();
		}

		// **** PROPERTIES **** //
		public bool IsHappinessUnlocked { get; private set; }
		public double Happiness { get; private set; }
		public int TotalProblemCount { get; private set; }
		/// <summary>
		/// Throws after Uninit, because the list is null then.
		/// </summary>
		public int RemainingProblemCount { get { return _Problems.Count; } }
		public VMProgramData CleanProblemsProgram { get; private set; }

		// **** PUBLIC METHODS **** //
		public void Init(bool isHappinessUnlocked, double happiness)
		{
			IsHappinessUnlocked = isHappinessUnlocked;
			Happiness = happiness;
			TotalProblemCount = 0;

			_Problems = new List<ProblemVO>();
		}

		public void Uninit()
		{
			IsHappinessUnlocked = false;
			Happiness = 0d;
			TotalProblemCount = 0;

			_Problems = null;
		}

		public void UnlockHappiness()
		{
			IsHappinessUnlocked = true;
			_HappinessUnlockedSignal.Dispatch();
		}

		public void HappinessIncreased(double gainedHappiness)
		{
			double currentHappiness = Happiness;
			// Happiness is clamped to GameConstants.Happiness.Maximum. The signal reports the old
			// value, the new value and the requested gain, which can be larger than the actual
			// change.
			Happiness = Math.Min(GameConstants.Happiness.Maximum, Happiness + gainedHappiness);
			_HappinessIncreasedSignal.Dispatch(currentHappiness, Happiness, gainedHappiness);
		}

		public void SetOfflineHappinessDrop(double happiness)
		{
			Happiness = happiness;
		}

		public void AddProblem(ProblemVO problem)
		{
			_Problems.Add(problem);

			// Keeps the highest count seen since the list last emptied: after three problems are
			// added the total is 3, and removing one leaves it at 3.
			if(TotalProblemCount < _Problems.Count)
				TotalProblemCount = _Problems.Count;
		}

		public ProblemVO GetProblem(int index)
		{
			return _Problems[index];
		}

		public void RemoveLastProblem(double gainedHappiness)
		{
			// Removal is from the end, so the index sent with the signal is the position the
			// problem held. An empty list gives index -1, and RemoveAt then throws.
			int index = _Problems.Count - 1;
			_Problems.RemoveAt(index);

			// The total resets only once the list is empty, so a batch of 3 reports a total of 3
			// until its last problem is removed.
			if(_Problems.Count == 0)
				TotalProblemCount = 0;

			// The removal signal goes out before the happiness update and its signal.
			_ProblemRemovedSignal.Dispatch(index);

			double previousHappiness = Happiness;
			Happiness = Math.Min(GameConstants.Happiness.Maximum, Happiness + gainedHappiness);
			_HappinessIncreasedSignal.Dispatch(previousHappiness, Happiness, gainedHappiness);
		}
	}
}
