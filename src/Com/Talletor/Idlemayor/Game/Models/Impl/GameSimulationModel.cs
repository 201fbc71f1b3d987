/*
 * Holds the simulation clock and the player's money and gold, and dispatches a signal for each
 * earning or spending. The clock moves in fixed steps: AddCycle advances LastUpdate by Step and
 * counts the step, while ResumeSimulation jumps it to the current UTC time. SetOfflineEarnings
 * stores offline earnings, and they are added to money only when RedeemOfflineEarnings runs. Each
 * method that adds money tags its signal with an income source.
 */
using System;
using Com.Talletor.Idlemayor.Game.Models.VO;
using Com.Talletor.Idlemayor.Game.Constants;
using static Com.Talletor.Idlemayor.Game.Signals.GameSimulationSignals.Response;

namespace Com.Talletor.Idlemayor.Game.Models.Impl
{
	public class GameSimulationModel
	{
		[Inject]
		private MoneySpend _MoneySpendSignal;
		[Inject]
		private MoneyEarned _MoneyEarnedSignal;
		[Inject]
		private GoldSpend _GoldSpendSignal;
		[Inject]
		private GoldEarned _GoldEarnedSignal;

		public GameSimulationModel()
		{
		}

		// **** PROPERTIES **** //
		public TimeSpan Step { get; private set; }
		public long StepCounter { get; private set; }
		public DateTime LastUpdate { get; private set; }
		public double SimulationLastUpdateIncome { get; private set; }
		public TimeSpan OfflineDuration { get; private set; }
		public double OfflineEarnings { get; private set; }
		public double Money { get; private set; }
		public long Gold { get; private set; }

		// **** PUBLIC METHODS **** //
		public void Init(TimeSpan step, long stepCounter, DateTime lastUpdate, double money, long gold)
		{
			Step = step;
			StepCounter = stepCounter;
			LastUpdate = lastUpdate;
			Money = money;
			Gold = gold;
		}

		public void Uninit()
		{
			// Uninit sets Step to TimeSpan.MinValue rather than zero, so Init must supply a real
			// step before AddCycle is used.
			Step = TimeSpan.MinValue;
			StepCounter = 0L;
			LastUpdate = DateTime.MinValue;
			Money = 0d;
			Gold = 0L;
		}

		public void ResumeSimulation()
		{
			LastUpdate = DateTime.UtcNow;
		}

		public void UpdateIncomePerStep(double perStepIncome)
		{
			SimulationLastUpdateIncome = perStepIncome;
		}

		public void SetOfflineEarnings(DateTime lastUpdate, TimeSpan offlineDuration, double offlineEarnings)
		{
			LastUpdate = lastUpdate;
			OfflineDuration = offlineDuration;
			OfflineEarnings = offlineEarnings;
		}

		public void RedeemOfflineEarnings()
		{
			Money += OfflineEarnings;
			// The amount is kept before it is zeroed so the signal can report the redeemed sum
			// next to the new balance.
			double savedOfflineEarnings = OfflineEarnings;
			OfflineEarnings = 0d;
			OfflineDuration = TimeSpan.MinValue;
			_MoneyEarnedSignal.Dispatch(IncomeSource.OfflineTax, Money, savedOfflineEarnings);
		}

		public void AddCycle(double perCycleIncome)
		{
			StepCounter++;
			// Each call adds exactly one step: with a 5-second step, three calls move LastUpdate
			// forward by 15 seconds.
			LastUpdate += Step;
			SimulationLastUpdateIncome = perCycleIncome;
		}

		public void TakeDonation(double amount)
		{
			Money += amount;
			_MoneyEarnedSignal.Dispatch(IncomeSource.Donation, Money, amount);
		}

		public void CollectLevelupReward(double amount)
		{
			Money += amount;
			_MoneyEarnedSignal.Dispatch(IncomeSource.LevelupReward, Money, amount);
		}

		public void CollectTax(double amount)
		{
			Money += amount;
			_MoneyEarnedSignal.Dispatch(IncomeSource.Tax, Money, amount);
		}

		public void GoldEarned(long amount)
		{
			Gold += amount;
			_GoldEarnedSignal.Dispatch(Gold, amount);
		}

		public void Spend(Price amount)
		{
			// Only positive parts are applied. A zero money or gold part changes nothing and sends
			// no signal.
			if(amount.Money > 0d)
			{
				Money -= amount.Money;
				_MoneySpendSignal.Dispatch(Money, amount.Money);
			}

			if(amount.Gold > 0L)
			{
				Gold -= amount.Gold;
				_GoldSpendSignal.Dispatch(Gold, amount.Gold);
			}
		}
	}
}
