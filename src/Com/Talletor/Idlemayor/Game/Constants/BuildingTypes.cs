/*
 * Names each kind of city building. None comes first, so it has the underlying value 0 and is the
 * default of any BuildingTypes field.
 */
namespace Com.Talletor.Idlemayor.Game.Constants
{
    public enum BuildingTypes
    {
        None,

        CityHall,
        WaterWorks,
        PowerPlant,
        FireStation,
        PoliceHQ,
        HighSchool,
        TransportHub,
        Hospital,
        PostOffice,
        CityPark,
        Museum,
        TvTower,
        Stadium,
        CityCollege,
        CultureCenter,
        Airport
    }
}
