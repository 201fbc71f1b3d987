/*
 * Holds the player's experience total and level, and dispatches a signal after each change.
 * ExperienceGained only adds to the total and checks no level threshold. LevelUp raises the level
 * by exactly one, so the caller decides when a level is reached.
 */
using static Com.Talletor.Idlemayor.Game.Signals.GameExperienceSignals.Response;

namespace Com.Talletor.Idlemayor.Game.Models.Impl
{
	public class GameExperienceModel
	{
		[Inject]
		private ExperienceGained _ExperienceGainedSignal;
		[Inject]
		private LevelledUp _LevelledUpSignal;

		public GameExperienceModel()
		{
		}

		// **** PROPERTIES **** //
		public long Experience { get; private set; }
		public int Level { get; private set; }

		// **** PUBLIC METHODS **** //
		public void Init(long experience, int level)
		{
			Experience = experience;
			Level = level;
		}

		public void Uninit()
		{
			Experience = 0L;
			Level = 0;
		}

		public void ExperienceGained(long gained)
		{
			Experience += gained;
			// The signal carries the new total first and the gained amount second.
			_ExperienceGainedSignal.Dispatch(Experience, gained);
		}

		public void LevelUp()
		{
			Level++;
			_LevelledUpSignal.Dispatch(Level);
		}
	}
}
