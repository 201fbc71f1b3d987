/*
 * Names three causes of new houses: a new building, an upgraded building and a region tier
 * purchase.
 */
namespace Com.Talletor.Idlemayor.Game.Constants
{
	public enum NewHouseSourceTypes
	{
		NewBuilding,
		UpgradedBuilding,
		RegionTierPurchase
	}
}
