/*
 * Tracks the donations currently present, keyed by id, and announces each addition and redemption
 * through injected signals. Ids come from GetNextDonationId, whose counter starts again from 1
 * after construction or Uninit.
 */
using System.Collections.Generic;
using Com.Talletor.Idlemayor.Game.Models.VO;
using static Com.Talletor.Idlemayor.Game.Signals.GameDonationSignals.Response;
using UnityEngine;

namespace Com.Talletor.Idlemayor.Game.Models.Impl
{
	public class GameDonationModel
	{
		private Dictionary<int, DonationVO> _Donations;
		private int _DonationIdCounter;

		[Inject]
		private DonationAdded _DonationAddedSignal;
		[Inject]
		private DonationRedeemed _DonationRedeemedSignal;

		public GameDonationModel()
		{
			_Donations = new Dictionary<int, DonationVO>();
		}

		// **** PUBLIC METHODS **** //
		/// <summary>
		/// Donations are not saved, so an unload drops them with their views.
		/// </summary>
		public void Uninit()
		{
			_Donations.Clear();
			_DonationIdCounter = 0;
		}

		public void AddDonation(DonationVO donation)
		{
			// Throws if the id is already present, so ids should be taken from GetNextDonationId.
			_Donations.Add(donation.Id, donation);
			_DonationAddedSignal.Dispatch(donation.Id);
		}

		public void DonationRedeemed(int id)
		{
			// The donation is read before it is removed so its amount can still go out with the
			// signal. An unknown id throws.
			DonationVO donation = _Donations[id];
			_Donations.Remove(id);
			_DonationRedeemedSignal.Dispatch(id, donation.Amount);
		}

		public DonationVO GetDonation(int id)
		{
			return _Donations[id];
		}

		public bool DoBlockHasDonations(int column, int row)
		{
			// A linear scan over all donations, which returns true at the first one on the given
			// block.
			foreach(DonationVO donation in _Donations.Values)
			{
				if(donation.Column == column && donation.Row == row)
					return true;
			}

			return false;
		}

		public int GetNextDonationId()
		{
			// Because of the pre-increment, the first id after a reset is 1, never 0.
			return ++_DonationIdCounter;
		}
	}
}
