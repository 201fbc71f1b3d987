/*
 * Holds population, population limit and house count, along with the list of resident block nodes
 * passed to Init. The update methods replace these numbers outright rather than adjusting them.
 * SortResidentBlocks reorders that list in place, which also changes the order seen by
 * GetResidentBlocks and by the enumerator.
 */
using System;
using Com.Talletor.Idlemayor.Game.Grid;
using System.Collections.Generic;
using UnityEngine;

namespace Com.Talletor.Idlemayor.Game.Models.Impl
{
	public class GameResidencyModel
	{
		private List<GameNode> _ResidentBlockNodes;

		public GameResidencyModel()
		{
		}

		// **** PROPERTIES **** //
		public double PopulationLimit { get; private set; }
		public double Population { get; private set; }
		public int HouseCount { get; private set; }

		// **** PUBLIC METHODS **** //
		public void Init(List<GameNode> residentBlockNodes, double populationLimit, double population, int houseCount)
		{
			_ResidentBlockNodes = residentBlockNodes;
			PopulationLimit = populationLimit;
			Population = population;
			HouseCount = houseCount;
		}

		public void Uninit()
		{
			_ResidentBlockNodes = null;
			PopulationLimit = 0d;
			Population = 0d;
			HouseCount = 0;
		}

		public void UpdatePopulation(double populationLimit, double population)
		{
			PopulationLimit = populationLimit;
			Population = population;
		}

		public void UpdateHouseCount(int houseCount)
		{
			HouseCount = houseCount;
		}

		public List<GameNode> GetResidentBlocks()
		{
			// Returns the stored list itself rather than a copy.
			return _ResidentBlockNodes;
		}

		public IEnumerator<GameNode> GetResidentBlockNodesEnumerator()
		{
			return _ResidentBlockNodes.GetEnumerator();
		}

		public void SortResidentBlocks()
		{
			// Sorts in ascending order of NewResidencyRate, so the lowest rate comes first.
			// List.Sort is not stable, so nodes with equal rates may change places.
			_ResidentBlockNodes.Sort((GameNode n1, GameNode n2) => n1.Data.NewResidencyRate.CompareTo(n2.Data.NewResidencyRate));
		}
	}
}
