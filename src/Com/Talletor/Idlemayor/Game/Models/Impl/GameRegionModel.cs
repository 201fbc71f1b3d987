/*
 * Holds the region limits on the grid and which region tiers have been bought, plus the selected
 * tier and the last purchased tier. The purchase flags live in the array passed to Init and are
 * indexed by tier number, from 0 to the array length minus one. Uninit does not reset
 * SelectedRegionTier.
 */
namespace Com.Talletor.Idlemayor.Game.Models.Impl
{
	public class GameRegionModel
	{
		private bool[] _IsRegionTierPurchased;

		public GameRegionModel()
		{
		}

		// **** PROPERTIES **** //
		public int RegionColumnLimit { get; private set; }
		public int RegionRowLimit { get; private set; }
		public int SelectedRegionTier { get; private set; }
		public int LastPurchasedRegionTier { get; private set; }

		// **** PUBLIC METHODS **** //
		public void Init(int regionColumnLimit, int regionRowLimit, bool[] isRegionTierPurchased, int lastPurchasedRegionTier)
		{
			RegionColumnLimit = regionColumnLimit;
			RegionRowLimit = regionRowLimit;
			_IsRegionTierPurchased = isRegionTierPurchased;
			LastPurchasedRegionTier = lastPurchasedRegionTier;
		}

		public void Uninit()
		{
			RegionColumnLimit = 0;
			RegionRowLimit = 0;
			_IsRegionTierPurchased = null;
			LastPurchasedRegionTier = 0;
		}

		public void SelectRegionTier(int tier)
		{
			SelectedRegionTier = tier;
		}

		public void RegionTierPurchased(int tier)
		{
			// Writes into the array given to Init, so the caller's array sees the change.
			_IsRegionTierPurchased[tier] = true;
			LastPurchasedRegionTier = tier;
		}

		public bool GetIsRegionTierPurchased(int tier)
		{
			return _IsRegionTierPurchased[tier];
		}
	}
}
