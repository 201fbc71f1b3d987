/*
 * Keeps each research type's level and a count of researches whose level is above zero. Init
 * counts those levels once. After that, UpgradeResearch keeps the count current by adding one only
 * when a level moves from 0 to 1. The levels dictionary is the one passed to Init, not a copy.
 */
using System.Collections.Generic;
using Com.Talletor.Idlemayor.Game.Constants;
using static Com.Talletor.Idlemayor.Game.Signals.GameResearchSignals.Response;

namespace Com.Talletor.Idlemayor.Game.Models.Impl
{
	public class GameResearchModel
	{
		[Inject]
		private ResearchUnlocked _ResearchUnlockedSignal;

		private Dictionary<GameResearchTypes, int> _ResearchLevels;

		public GameResearchModel()
		{
		}

		// **** PROPERTIES **** //
		public bool IsResearchUnlocked { get; private set; }
		public int ActiveResearchCount { get; private set; }

		// **** PUBLIC METHODS **** //
		public void Init(bool isResearchUnlocked, Dictionary<GameResearchTypes, int> researchLevels)
		{
			IsResearchUnlocked = isResearchUnlocked;
			_ResearchLevels = researchLevels;

			ActiveResearchCount = 0;
			// For example, levels of 0, 2 and 1 give an active count of 2.
			foreach(int level in _ResearchLevels.Values)
			{
				if(level > 0)
					ActiveResearchCount++;
			}
		}

		public void Uninit()
		{
			IsResearchUnlocked = false;
			ActiveResearchCount = 0;

			_ResearchLevels = null;
		}

		public void UnlockResearch()
		{
			IsResearchUnlocked = true;
			_ResearchUnlockedSignal.Dispatch();
		}

		public int GetResearchLevel(GameResearchTypes research)
		{
			return _ResearchLevels[research];
		}

		public void UpgradeResearch(GameResearchTypes research)
		{
			// The indexer throws for a type missing from the dictionary, so every upgradable type
			// must be present, even at level 0.
			_ResearchLevels[research]++;

			if(_ResearchLevels[research] == 1)
				ActiveResearchCount++;
		}
	}
}
