/*
 * A scene component that holds prefabs, icons and sprites assigned in the Unity inspector and
 * turns them into a GameResourceModel the first time it is asked. GetGameResourceModel builds the
 * model once. It registers each building with its thumbnail, each research with its normal and
 * selected icon, the house sprites in array order, and the three problem arrays under their
 * problem types. Later calls return the same instance, so inspector changes made after the first
 * call do not reach the model.
 */
using UnityEngine;
using Com.Talletor.Idlemayor.Game.Resource.Models.Impl;
using Com.Talletor.Idlemayor.Game.Constants;

namespace Com.Talletor.Idlemayor.Game.Resource.Utilities
{
    public class GameResourceUtil : MonoBehaviour
    {
        /// <summary>
        /// Cached model, which stays null until the first GetGameResourceModel call.
        /// </summary>
        private GameResourceModel _GameResourceModel;

        [Header("Game")]
        [SerializeField] private GameObject _GameContainer;

        /// <summary>
        /// Each building needs both a prefab and a thumbnail field here, and both must be
        /// registered in GetGameResourceModel, or the model's building lookups throw for that type.
        /// </summary>
        [Header("Buildings")]
        [SerializeField] private GameObject _AirportPrefab;
        [SerializeField] private GameObject _AirportThumbnailPrefab;
        [SerializeField] private GameObject _CityCollegePrefab;
        [SerializeField] private GameObject _CityCollegeThumbnailPrefab;
        [SerializeField] private GameObject _CityHallPrefab;
        [SerializeField] private GameObject _CityHallThumbnailPrefab;
        [SerializeField] private GameObject _CityParkPrefab;
        [SerializeField] private GameObject _CityParkThumbnailPrefab;
        [SerializeField] private GameObject _CultureCenterPrefab;
        [SerializeField] private GameObject _CultureCenterThumbnailPrefab;
        [SerializeField] private GameObject _FireStationPrefab;
        [SerializeField] private GameObject _FireStationThumbnailPrefab;
        [SerializeField] private GameObject _HighSchoolPrefab;
        [SerializeField] private GameObject _HighSchoolThumbnailPrefab;
        [SerializeField] private GameObject _HospitalPrefab;
        [SerializeField] private GameObject _HospitalThumbnailPrefab;
        [SerializeField] private GameObject _MuseumPrefab;
        [SerializeField] private GameObject _MuseumThumbnailPrefab;
        [SerializeField] private GameObject _PoliceHQPrefab;
        [SerializeField] private GameObject _PoliceHQThumbnailPrefab;
        [SerializeField] private GameObject _PostOfficePrefab;
        [SerializeField] private GameObject _PostOfficeThumbnailPrefab;
        [SerializeField] private GameObject _PowerPlantPrefab;
        [SerializeField] private GameObject _PowerPlantThumbnailPrefab;
        [SerializeField] private GameObject _TransportHubPrefab;
        [SerializeField] private GameObject _TransportHubThumbnailPrefab;
        [SerializeField] private GameObject _TvTowerPrefab;
        [SerializeField] private GameObject _TvTowerThumbnailPrefab;
        [SerializeField] private GameObject _WaterWorksPrefab;
        [SerializeField] private GameObject _WaterWorksThumbnailPrefab;
        [SerializeField] private GameObject _StadiumPrefab;
        [SerializeField] private GameObject _StadiumThumbnailPrefab;

        /// <summary>
        /// Icons come in pairs per research type and are registered together by AddResearch.
        /// </summary>
        [Header("Researchs")]
        [SerializeField] private GameObject _BookKeepingIcon;
        [SerializeField] private GameObject _BookKeepingSelectedIcon;
        [SerializeField] private GameObject _ManifestIcon;
        [SerializeField] private GameObject _ManifestSelectedIcon;

        [Header("Houses")]
        [SerializeField] private Sprite[] _HouseSprites;

        [Header("Problems")]
        [SerializeField] private GameObject[] _BlockProblems;
        [SerializeField] private GameObject[] _StreetProblems;
        [SerializeField] private GameObject[] _RoadProblems;

        public GameResourceModel GetGameResourceModel()
        {
            // The null check makes building the model lazy and one-time, so the registration below
            // runs on the first call only.
            if (_GameResourceModel == null)
            {
                _GameResourceModel = new GameResourceModel(_GameContainer);

                // Each building type may appear only once in this block, since the model's Add
                // throws on duplicates; registration order does not matter for the keyed lookups.
                _GameResourceModel.AddBuilding(BuildingTypes.Airport, _AirportPrefab, _AirportThumbnailPrefab);
                _GameResourceModel.AddBuilding(BuildingTypes.CityCollege, _CityCollegePrefab, _CityCollegeThumbnailPrefab);
                _GameResourceModel.AddBuilding(BuildingTypes.CityHall, _CityHallPrefab, _CityHallThumbnailPrefab);
                _GameResourceModel.AddBuilding(BuildingTypes.CityPark, _CityParkPrefab, _CityParkThumbnailPrefab);
                _GameResourceModel.AddBuilding(BuildingTypes.CultureCenter, _CultureCenterPrefab, _CultureCenterThumbnailPrefab);
                _GameResourceModel.AddBuilding(BuildingTypes.FireStation, _FireStationPrefab, _FireStationThumbnailPrefab);
                _GameResourceModel.AddBuilding(BuildingTypes.HighSchool, _HighSchoolPrefab, _HighSchoolThumbnailPrefab);
                _GameResourceModel.AddBuilding(BuildingTypes.Hospital, _HospitalPrefab, _HospitalThumbnailPrefab);
                _GameResourceModel.AddBuilding(BuildingTypes.Museum, _MuseumPrefab, _MuseumThumbnailPrefab);
                _GameResourceModel.AddBuilding(BuildingTypes.Stadium, _StadiumPrefab, _StadiumThumbnailPrefab);
                _GameResourceModel.AddBuilding(BuildingTypes.PoliceHQ, _PoliceHQPrefab, _PoliceHQThumbnailPrefab);
                _GameResourceModel.AddBuilding(BuildingTypes.PostOffice, _PostOfficePrefab, _PostOfficeThumbnailPrefab);
                _GameResourceModel.AddBuilding(BuildingTypes.PowerPlant, _PowerPlantPrefab, _PowerPlantThumbnailPrefab);
                _GameResourceModel.AddBuilding(BuildingTypes.TransportHub, _TransportHubPrefab, _TransportHubThumbnailPrefab);
                _GameResourceModel.AddBuilding(BuildingTypes.TvTower, _TvTowerPrefab, _TvTowerThumbnailPrefab);
                _GameResourceModel.AddBuilding(BuildingTypes.WaterWorks, _WaterWorksPrefab, _WaterWorksThumbnailPrefab);

                // Only these two research types get icons, so asking the model for the icon of a
                // research type not listed here throws.
                _GameResourceModel.AddResearch(GameResearchTypes.ProfessionalBookkeeping, _BookKeepingIcon, _BookKeepingSelectedIcon);
                _GameResourceModel.AddResearch(GameResearchTypes.ManifestDestiny, _ManifestIcon, _ManifestSelectedIcon);

                // Sprites are appended in array order, so the model's house sprite count equals
                // this array's length at the time of the first call.
                for (int i = 0; i < _HouseSprites.Length; ++i)
                {
                    _GameResourceModel.AddHouseSprite(_HouseSprites[i]);
                }

                // Problem prefabs are appended in array order, so
                // GetProblemPrefab(ProblemTypes.Block, i) returns element i of _BlockProblems; the
                // street and road loops follow the same rule.
                for (int i = 0; i < _BlockProblems.Length; ++i)
                {
                    _GameResourceModel.AddProblemPrefab(ProblemTypes.Block, _BlockProblems[i]);
                }

                for (int i = 0; i < _StreetProblems.Length; ++i)
                {
                    _GameResourceModel.AddProblemPrefab(ProblemTypes.Street, _StreetProblems[i]);
                }

                for (int i = 0; i < _RoadProblems.Length; ++i)
                {
                    _GameResourceModel.AddProblemPrefab(ProblemTypes.Road, _RoadProblems[i]);
                }
            }

            return _GameResourceModel;
        }
    }
}
