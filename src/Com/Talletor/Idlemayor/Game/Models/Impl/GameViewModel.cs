/*
 * Keeps state shared by the game's views: the created view object, a count of running instances
 * for each animation, the selected donation and a queue of new-house changes. Every GameAnimations
 * value starts at 0. AnimationStarted and AnimationCompleted raise and lower these counts, and a
 * type counts as active while its count is above zero. New houses are pushed in batches and popped
 * all at once.
 */
using System;
using System.Collections.Generic;
using Com.Talletor.Idlemayor.Game.Constants;
using Com.Talletor.Idlemayor.Game.Models.VO;
using UnityEngine;

namespace Com.Talletor.Idlemayor.Game.Models.Impl
{
	/// <summary>
	/// view related data
	/// </summary>
	public class GameViewModel
	{
		public int SelectedDonationId;
		public NewHouseSourceTypes NewHouseSource;
		private Dictionary<GameAnimations, int> _ActiveAnimations;
		private ResidencyChangeVO[] _NewHouses;

		public GameViewModel()
		{
			_ActiveAnimations = new Dictionary<GameAnimations, int>();
			Array types = Enum.GetValues(typeof(GameAnimations));
			// Pre-filling every enum value lets the other methods use the indexer without a
			// missing-key check.
			foreach(GameAnimations type in types)
				_ActiveAnimations.Add(type, 0);
		}

		// **** PROPERTIES **** //
		public GameObject ViewInstance { get; private set; }

		// **** PUBLIC METHODS **** //
		public void ViewCreated(GameObject viewInstance)
		{
			ViewInstance = viewInstance;
		}

		public void Reset()
		{
			Array types = Enum.GetValues(typeof(GameAnimations));
			foreach(GameAnimations type in types)
				_ActiveAnimations[type] = 0;

			_NewHouses = null;
		}

		public void AnimationStarted(GameAnimations animation)
		{
			_ActiveAnimations[animation]++;
		}

		public void AnimationCompleted(GameAnimations animation)
		{
			// Counts are not clamped, so each completion must pair with an earlier start for
			// IsAnimationActive to report correctly.
			_ActiveAnimations[animation]--;
		}

		public bool IsAnimationActive(GameAnimations animation)
		{
			return _ActiveAnimations[animation] > 0;
		}

		public int ActiveAnimationInstances(GameAnimations animation)
		{
			return _ActiveAnimations[animation];
		}

		public void PushNewHouses(ResidencyChangeVO[] newHouses)
		{
			// The first batch is kept by reference. Later batches build a new array with the older
			// entries first: a batch of 2 followed by a batch of 3 gives one array of 5.
			if(_NewHouses == null)
				_NewHouses = newHouses;
			else
			{
				ResidencyChangeVO[] concatenated = new ResidencyChangeVO[_NewHouses.Length + newHouses.Length];
				Array.Copy(_NewHouses, 0, concatenated, 0, _NewHouses.Length);
				Array.Copy(newHouses, 0, concatenated, _NewHouses.Length, newHouses.Length);
				_NewHouses = concatenated;
			}
		}

		public ResidencyChangeVO[] PopNewHouses()
		{
			// Returns null when nothing has been pushed since the last pop or Reset.
			ResidencyChangeVO[] newHouses = _NewHouses;
			_NewHouses = null;
			return newHouses;
		}
	}
}
