namespace Com.Talletor.Idlemayor.Game.Constants
{
	/// <summary>
	/// The type in this file is NewHouseSourceTypes, the sources of new houses.
	/// </summary>
	public enum NewHouseSourceTypes
	{
		NewBuilding,
		UpgradedBuilding,
		RegionTierPurchase
	}
}
