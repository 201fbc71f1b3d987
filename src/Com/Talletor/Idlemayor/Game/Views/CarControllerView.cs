/*
 * Spawns car sprites and moves them along a looping path of region-grid waypoints. Initialize must
 * run first, because it sets the z offset and builds the single path that AddCars places ten
 * staggered cars on. UpdateCars scales movement by Time.deltaTime, so it is meant to run every
 * frame. Each call moves a car along its current segment, places it by linear interpolation
 * between the two waypoint world positions, and shows the sprite for its direction of travel. Each
 * CarViewScript holds its own segment index, progress, path and speed, which the controller reads
 * and writes, and RemoveCars destroys every car.
 */
using Com.Talletor.Idlemayor.Game.Constants;
using Com.Talletor.Idlemayor.Game.Utilities;
using System.Collections.Generic;
using UnityEngine;

namespace Com.Talletor.Idlemayor.Game.Views
{
    public class CarControllerView : MonoBehaviour
    {
        [SerializeField]
        private GameObject _CarContainer;

        [SerializeField]
        private GameObject _CarPrefab;

        /// <summary>
        /// World units per second: UpdateCars multiplies it by Time.deltaTime and compares it with
        /// segment lengths in world units.
        /// </summary>
        private const float SPEED = 1f;

        /// <summary>
        /// Added to the z of both segment endpoints in UpdateCars, so every car moves on a plane
        /// shifted from the node positions.
        /// </summary>
        private float _NodeZOffset;
        private List<CarPath> _Paths;
        private List<CarViewScript> _Cars;

        public void Initialize(float nodeZOffset)
        {
            _NodeZOffset = nodeZOffset;
            _Paths = new List<CarPath>();
            _Cars = new List<CarViewScript>();

            // Waypoints are region coordinates, scaled by RegionSize in UpdateCars, and the route
            // wraps from the last waypoint back to the first. Each pair of consecutive waypoints,
            // including that wrap, differs in only one coordinate, which the direction choice in
            // UpdateCars relies on.
            _Paths.Add(new CarPath(new[] {
                new RoadWaypoint(0, 0), new RoadWaypoint(0, 2), new RoadWaypoint(1, 2), new RoadWaypoint(1, 1),
                new RoadWaypoint(2, 1), new RoadWaypoint(2, 0), new RoadWaypoint(1, 0), new RoadWaypoint(1, 1),
                new RoadWaypoint(2, 1), new RoadWaypoint(2, 2), new RoadWaypoint(1, 2), new RoadWaypoint(1, 1),
                new RoadWaypoint(0, 1), new RoadWaypoint(0, 3), new RoadWaypoint(3, 3), new RoadWaypoint(3, 1),
                new RoadWaypoint(2, 1), new RoadWaypoint(2, 2), new RoadWaypoint(1, 2), new RoadWaypoint(1, 3),
                new RoadWaypoint(3, 3), new RoadWaypoint(3, 0)
            }));
        }

        /// <summary>
        /// The integer part of each offset is the starting segment and the fraction is the
        /// progress, so 4.2 starts on segment 4, 0.2 of the way along. The steps of 2.1 spread ten
        /// cars from 0 to 18.9 over the 22 segments. Offsets must stay below 22, because AddCar
        /// does not wrap them.
        /// </summary>
        public void AddCars()
        {
            AddCar(1, _Paths[0], SPEED);
            AddCar(2, _Paths[0], SPEED, 2.100f);
            AddCar(3, _Paths[0], SPEED, 4.200f);
            AddCar(4, _Paths[0], SPEED, 6.300f);
            AddCar(5, _Paths[0], SPEED, 8.400f);
            AddCar(2, _Paths[0], SPEED, 10.5f);
            AddCar(3, _Paths[0], SPEED, 12.6f);
            AddCar(4, _Paths[0], SPEED, 14.7f);
            AddCar(5, _Paths[0], SPEED, 16.8f);
            AddCar(1, _Paths[0], SPEED, 18.9f);
        }

        /// <summary>
        /// A carType of -1 picks a random type from 0 to CarTypeCount - 1. The offset is applied
        /// after Initialize because Initialize resets CurrentRoad and CurrentProgress to 0. An
        /// offset of 0 therefore needs no extra step.
        /// </summary>
        private void AddCar(int carType, CarPath path, float speed, float startOffset = 0)
        {
            GameObject carInstance = Instantiate(_CarPrefab, _CarContainer.transform);
            CarViewScript car = carInstance.GetComponent<CarViewScript>();

            if (carType == -1)
            {
                carType = Random.Range(0, car.CarTypeCount);
            }

            car.Initialize(carType, path, speed);

            if (startOffset > 0)
            {
                car.CurrentRoad = Mathf.FloorToInt(startOffset);
                car.CurrentProgress = startOffset - car.CurrentRoad;
            }

            _Cars.Add(car);
        }

        /// <summary>
        /// The list is cleared after destruction so UpdateCars never touches destroyed cars.
        /// </summary>
        public void RemoveCars()
        {
            for (int i = 0; i < _Cars.Count; i++)
            {
                DestroyImmediate(_Cars[i].gameObject);
            }

            _Cars.Clear();
        }

        public void UpdateCars()
        {
            for (int i = 0; i < _Cars.Count; i++)
            {
                CarViewScript car = _Cars[i];
                RoadWaypoint waypointA = car.Path.GetWaypoint(car.CurrentRoad);
                // The modulo makes the last waypoint lead back to the first.
                RoadWaypoint waypointB = car.Path.GetWaypoint((car.CurrentRoad + 1) % car.Path.WaypointCount);

                // The column is passed as the first coordinate and the row as the second.
                Vector3 positionA = GameWorldUtils.GetNodePosition(waypointA.RegionColumn * GameConstants.RegionSize, waypointA.RegionRow * GameConstants.RegionSize);
                positionA.z += _NodeZOffset;
                Vector3 positionB = GameWorldUtils.GetNodePosition(waypointB.RegionColumn * GameConstants.RegionSize, waypointB.RegionRow * GameConstants.RegionSize);
                positionB.z += _NodeZOffset;
                Vector3 delta = positionB - positionA;

                float distance = car.Speed * Time.deltaTime;
                // Turns the stored fraction into a distance, adds this frame's travel and turns it
                // back into a fraction. With a segment length of 4, progress 0.5 and travel 0.1,
                // the result is (2 + 0.1) / 4 = 0.525.
                float progress = (delta.magnitude * car.CurrentProgress + distance) / delta.magnitude;

                // The position is set before the wrap check, so on the frame progress passes 1 the
                // car sits slightly beyond B.
                car.gameObject.transform.position = positionA + delta * progress;

                // The same column means a vertical segment, and a rising row is up. Any segment
                // whose column changes takes the horizontal branch.
                if (waypointA.RegionColumn == waypointB.RegionColumn)
                {
                    if (waypointA.RegionRow < waypointB.RegionRow)
                    {
                        car.TurnToUp();
                    }
                    else
                    {
                        car.TurnToDown();
                    }
                }
                else
                {
                    if (waypointA.RegionColumn < waypointB.RegionColumn)
                    {
                        car.TurnToRight();
                    }
                    else
                    {
                        car.TurnToLeft();
                    }
                }

                car.CurrentProgress = progress;
                // On passing the end the car moves to the next segment at progress 0, and the
                // overshoot past 1 is dropped.
                if (progress > 1)
                {
                    car.CurrentRoad = (car.CurrentRoad + 1) % car.Path.WaypointCount;
                    car.CurrentProgress = 0;
                }
            }
        }
    }

    /// <summary>
    /// Keeps the given array itself. GetWaypoint indexes it directly, so callers must keep indices
    /// within 0 to WaypointCount - 1.
    /// </summary>
    public class CarPath
    {
        private RoadWaypoint[] _Waypoints;

        public CarPath(RoadWaypoint[] waypoints)
        {
            _Waypoints = waypoints;
        }

        public int WaypointCount
        {
            get
            {
                return _Waypoints.Length;
            }
        }

        public RoadWaypoint GetWaypoint(int index)
        {
            return _Waypoints[index];
        }
    }

    /// <summary>
    /// Four child renderers, one per direction. Right reuses the up sprite and left reuses the down
    /// sprite, each flipped horizontally.
    /// </summary>
    public class CarViewScript : MonoBehaviour
    {
        [SerializeField]
        private Sprite[] _UpSprites;

        [SerializeField]
        private Sprite[] _DownSprites;

        [SerializeField]
        private SpriteRenderer _UpGraphic;

        [SerializeField]
        private SpriteRenderer _RightGraphic;

        [SerializeField]
        private SpriteRenderer _DownGraphic;

        [SerializeField]
        private SpriteRenderer _LeftGraphic;

        /// <summary>
        /// Index of the waypoint where the car's current segment starts. CurrentProgress is the
        /// fraction of that segment already covered.
        /// </summary>
        [HideInInspector]
        public int CurrentRoad;

        [HideInInspector]
        public float CurrentProgress;

        /// <summary>
        /// Taken from the up sprites only, so the down sprites array must be at least as long.
        /// </summary>
        [HideInInspector]
        public int CarTypeCount
        {
            get
            {
                return _UpSprites.Length;
            }
        }

        [HideInInspector]
        public CarPath Path { get; private set; }

        [HideInInspector]
        public float Speed { get; private set; }

        /// <summary>
        /// The type must be a valid index into both sprite arrays.
        /// </summary>
        public void Initialize(int type, CarPath path, float speed)
        {
            _UpGraphic.sprite = _UpSprites[type];
            _RightGraphic.sprite = _UpSprites[type];
            _RightGraphic.flipX = true;

            _DownGraphic.sprite = _DownSprites[type];
            _LeftGraphic.sprite = _DownSprites[type];
            _LeftGraphic.flipX = true;

            Path = path;
            Speed = speed;

            CurrentRoad = 0;
            CurrentProgress = 0;
        }

        /// <summary>
        /// Each Turn method leaves exactly one of the four renderer objects active.
        /// </summary>
        public void TurnToUp()
        {
            _UpGraphic.gameObject.SetActive(true);
            _RightGraphic.gameObject.SetActive(false);
            _DownGraphic.gameObject.SetActive(false);
            _LeftGraphic.gameObject.SetActive(false);
        }

        public void TurnToRight()
        {
            _UpGraphic.gameObject.SetActive(false);
            _RightGraphic.gameObject.SetActive(true);
            _DownGraphic.gameObject.SetActive(false);
            _LeftGraphic.gameObject.SetActive(false);
        }

        public void TurnToDown()
        {
            _UpGraphic.gameObject.SetActive(false);
            _RightGraphic.gameObject.SetActive(false);
            _DownGraphic.gameObject.SetActive(true);
            _LeftGraphic.gameObject.SetActive(false);
        }

        public void TurnToLeft()
        {
            _UpGraphic.gameObject.SetActive(false);
            _RightGraphic.gameObject.SetActive(false);
            _DownGraphic.gameObject.SetActive(false);
            _LeftGraphic.gameObject.SetActive(true);
        }
    }
}
