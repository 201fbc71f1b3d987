/*
 * Lets the player pick a donation, redeem it, and earn new donations when happiness crosses a
 * level. The selected id lives in GameViewModel between the two steps: SelectDonation writes it
 * and RedeemSelectedDonation reads and clears it, so a redeem relies on a selection made before
 * it. HappinessIncreased reacts to a happiness change by turning amounts into donation levels.
 */
namespace Com.Talletor.Idlemayor.Game.Commands
{
    /// <summary>
    /// Game donation commands.
    /// </summary>
    public class GameDonationCommands
    {
        /// <summary>
        /// <see cref="Com.Talletor.Idlemayor.Game.Signals.GameDonationSignals.Request.SelectDonation.Command"/>
        /// </summary>
        public class SelectDonation : Com.Talletor.Idlemayor.Game.Signals.GameDonationSignals.Request.SelectDonation.Command
        {
            [Inject]
            private Com.Talletor.Idlemayor.Game.Models.Impl.GameViewModel _GameViewModel;

            [Inject]
            private Com.Talletor.Idlemayor.Game.Signals.GameDonationSignals.Response.DonationSelected _DonationSelectedSignal;

            protected override void ExecuteMethod(int donationId)
            {
                // Stored as given, overwriting any earlier choice.
                this._GameViewModel.SelectedDonationId = donationId;
                this._DonationSelectedSignal.Dispatch();
            }
        }

        /// <summary>
        /// <see cref="Com.Talletor.Idlemayor.Game.Signals.GameDonationSignals.Request.RedeemSelectedDonation.Command"/>
        /// </summary>
        public class RedeemSelectedDonation : Com.Talletor.Idlemayor.Game.Signals.GameDonationSignals.Request.RedeemSelectedDonation.Command
        {
            [Inject]
            private Com.Talletor.Idlemayor.Game.Models.Impl.GameSimulationModel _GameStateModel;

            [Inject]
            private Com.Talletor.Idlemayor.Game.Models.Impl.GameDonationModel _DonationModel;

            [Inject]
            private Com.Talletor.Idlemayor.Game.Models.Impl.GameViewModel _GameViewModel;

            protected override void ExecuteMethod()
            {
                int donationId = this._GameViewModel.SelectedDonationId;
                // Cleared to -1 before the lookup, so a second redeem with no new selection reads
                // -1 instead of the same id.
                this._GameViewModel.SelectedDonationId = -1;

                Com.Talletor.Idlemayor.Game.Models.VO.DonationVO donation = this._DonationModel.GetDonation(donationId);

                // The donation is marked redeemed before its amount is credited; the amount was
                // already read into donation above.
                this._DonationModel.DonationRedeemed(donationId);
                this._GameStateModel.TakeDonation(donation.Amount);
            }
        }

        /// <summary>
        /// <see cref="Com.Talletor.Idlemayor.Game.Signals.GameHappinessSignals.Response.HappinessIncreased.Command"/>
        /// </summary>
        public class HappinessIncreased : Com.Talletor.Idlemayor.Game.Signals.GameHappinessSignals.Response.HappinessIncreased.Command
        {
            [Inject]
            private Com.Talletor.Idlemayor.Game.Utilities.GameDonationUtils _DonationUtils;

            protected override void ExecuteMethod(double previousAmount, double newAmount, double gained)
            {
                // Levels are compared rather than amounts, so a gain that stays inside one level
                // adds nothing.
                int initialLevel = this._DonationUtils.GetDonationLevel(previousAmount);
                int level = this._DonationUtils.GetDonationLevel(newAmount);

                if (initialLevel != level)
                {
                    // Only the count for the level reached is added: going from level 2 to level 4
                    // in one increase adds DonationCountForLevel[4] and nothing for 3. The level
                    // must be a valid index into that table.
                    this._DonationUtils.AddDonations(Com.Talletor.Idlemayor.Game.Constants.GameConstants.Donation.DonationCountForLevel[level]);
                }
            }
        }
    }
}
