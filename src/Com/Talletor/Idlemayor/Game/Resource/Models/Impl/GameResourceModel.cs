/*
 * Stores the game's prefabs and sprites in lookup tables keyed by building type, research type and
 * problem type, plus an ordered list of house sprites. The Add methods fill the tables and the Get
 * methods read them back. A lookup for a key that was never added throws instead of returning
 * null, and so does an index outside a list's range.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Com.Talletor.Idlemayor.Game.Constants;

namespace Com.Talletor.Idlemayor.Game.Resource.Models.Impl
{
    public class GameResourceModel
    {
        /// <summary>
        /// Each building type maps to one world prefab here and one thumbnail in the parallel table
        /// below, and AddBuilding fills both together.
        /// </summary>
        private Dictionary<BuildingTypes, GameObject> _BuildingPrefabs;
        private Dictionary<BuildingTypes, GameObject> _BuildingThumbnailPrefabs;
        /// <summary>
        /// Normal and selected research icons are kept in two parallel tables that AddResearch
        /// fills together.
        /// </summary>
        private Dictionary<GameResearchTypes, GameObject> _ResearchIcons;
        private Dictionary<GameResearchTypes, GameObject> _ResearchSelectedIcons;
        private List<Sprite> _HouseSprites;
        /// <summary>
        /// Every problem type maps to a list of prefabs, read back by count and index.
        /// </summary>
        private Dictionary<ProblemTypes, List<GameObject>> _ProblemPrefabs;

        public GameResourceModel(GameObject gameContainerPrefab)
        {
            _BuildingPrefabs = new Dictionary<BuildingTypes, GameObject>();
            _BuildingThumbnailPrefabs = new Dictionary<BuildingTypes, GameObject>();
            _ResearchIcons = new Dictionary<GameResearchTypes, GameObject>();
            _ResearchSelectedIcons = new Dictionary<GameResearchTypes, GameObject>();
            _HouseSprites = new List<Sprite>();
            _ProblemPrefabs = new Dictionary<ProblemTypes, List<GameObject>>();

            // Seeding an empty list for every enum value lets AddProblemPrefab and GetProblemCount
            // index the table without a missing-key check, and a problem type with no prefabs
            // reports a count of zero.
            Array problemValues = Enum.GetValues(typeof(ProblemTypes));
            foreach (ProblemTypes problem in problemValues)
            {
                _ProblemPrefabs[problem] = new List<GameObject>();
            }
        }

        public int HouseSpriteCount
        {
            get { return _HouseSprites.Count; }
        }

        public GameObject GetBuildingPrefab(BuildingTypes type)
        {
            return _BuildingPrefabs[type];
        }

        public GameObject GetBuildingThumbnailPrefab(BuildingTypes type)
        {
            return _BuildingThumbnailPrefabs[type];
        }

        public GameObject GetResearchIconPrefab(GameResearchTypes type)
        {
            return _ResearchIcons[type];
        }

        public GameObject GetResearchSelectedIconPrefab(GameResearchTypes type)
        {
            return _ResearchSelectedIcons[type];
        }

        /// <summary>
        /// Valid indices run from 0 to HouseSpriteCount - 1, and anything else throws.
        /// </summary>
        public Sprite GetHouseSprite(int index)
        {
            return _HouseSprites[index];
        }

        public int GetProblemCount(ProblemTypes problem)
        {
            return _ProblemPrefabs[problem].Count;
        }

        /// <summary>
        /// Callers should keep index below GetProblemCount for the same problem type; for example,
        /// with 3 prefabs, indices 0 to 2 are valid.
        /// </summary>
        public GameObject GetProblemPrefab(ProblemTypes problem, int index)
        {
            return _ProblemPrefabs[problem][index];
        }

        public void AddBuilding(BuildingTypes type, GameObject prefab, GameObject thumbnailPrefab)
        {
            // Dictionary.Add throws on a duplicate key, so registering the same building type
            // twice fails instead of replacing the earlier prefab.
            _BuildingPrefabs.Add(type, prefab);
            _BuildingThumbnailPrefabs.Add(type, thumbnailPrefab);
        }

        public void AddResearch(GameResearchTypes type, GameObject iconPrefab, GameObject selectedIconPrefab)
        {
            _ResearchIcons.Add(type, iconPrefab);
            _ResearchSelectedIcons.Add(type, selectedIconPrefab);
        }

        public void AddHouseSprite(Sprite sprite)
        {
            _HouseSprites.Add(sprite);
        }

        public void AddProblemPrefab(ProblemTypes problem, GameObject prefab)
        {
            _ProblemPrefabs[problem].Add(prefab);
        }
    }
}
