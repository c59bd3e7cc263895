/*
 * Runs a single race: it holds the game state, the player outcome, points and car counts per car
 * type, and the time and distance still left, reading the race length, time limit and reward from
 * the races settings under the current race index. Update does nothing until
 * StartAnimationFinishedEvent sets the state to Started. From then on it raises TimeIsOutEvent or
 * calls Win, adds distance progress to the task data, and lets each task read this handler.
 * Incoming events set the car transform, mark a loss, grant reward coins, or revive the player
 * with extra time after a fully watched ad.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;

public class RacesHandler : ServicesProviderRace, IEventHandler
    {
        /// <summary>
        /// Number of cars counted per type, one for each IncrementPoints call.
        /// </summary>
        public Dictionary<CarType, int> CountCars { get; private set; }
        /// <summary>
        /// Points summed per car type; GetTotalRacePoints adds up their total.
        /// </summary>
        public Dictionary<CarType, int> PointsRace { get; private set; }
        /// <summary>
        /// Distance covered while the combo service reports backward driving, added in
        /// RefreshTotalDistance.
        /// </summary>
        public float BackwardDistanceRace { get; private set; }
        public PlayerState PlayerState { get; private set; }
        public GameState GameState { get; private set; }

        private bool IsTimeOut;
        private Transform carTransform;
        /// <summary>
        /// Extra seconds granted by revives, added on top of the configured race time.
        /// </summary>
        private float addTime;
        private float sinceTime;
        /// <summary>
        /// Furthest distance already credited to the task totals, so each stretch is counted only
        /// once.
        /// </summary>
        private float lastDistance;

        public int RaceIdex
        {
            get { return CommonDataLoader.PlayerData.RaceIndex; }
            set { CommonDataLoader.PlayerData.RaceIndex = value; }
        }

        /// <summary>
        /// Time left is the configured race time plus revive time minus elapsed race time; for
        /// example, 60 s configured, one 10 s revive and 65 s elapsed leave 5 s. It goes negative
        /// past the limit instead of stopping at zero.
        /// </summary>
        public TimeSpan GetTimeLeft()
        {
            // The race index is turned into a string key, so the settings need an entry for every
            // race index.
            var raceTime = (float)SettingsHolder.Settings["races"]["RaceTime"][RaceIdex.ToString()];
            var full = raceTime + addTime;
            return TimeSpan.FromSeconds(full - sinceTime);
        }

        private void Awake()
        {
            // The race starts in CutScene, so Update skips all work until the start animation
            // finishes.
            GameState = GameState.CutScene;
            PointsRace = new Dictionary<CarType, int>();
            CountCars = new Dictionary<CarType, int>();
        }

        private void Update()
        {
            if (GameState != GameState.Started)
            {
                return;
            }

            // Elapsed time grows only while Started and follows Time.timeScale, which a timeout
            // drops almost to zero.
            sinceTime += Time.deltaTime;
            // IsTimeOut makes the event fire once per timeout, until a revive clears it; a Loose or
            // Win state suppresses it.
            if (GetTimeLeft().TotalSeconds <= 0 && !IsTimeOut && PlayerState == PlayerState.None)
            {
                IsTimeOut = true;
                EventSystemCommon.AddEvent(new TimeIsOutEvent());
            }

            // Reaching the win distance wins only from the None state, and Win itself also ignores
            // repeat calls.
            if (GetLeftDistance() <= 0 && PlayerState == PlayerState.None)
            {
                Win();
            }

            // Distance and task updates run on every Started frame, even after a win or a loss.
            RefreshTotalDistance();
            CommonDataLoader.PlayerData.TasksData.Tasks.ForEach(x => x.UpdateRace(this));
        }

        public void EventHandler(IEvent gameEvent)
        {
            if (gameEvent is StartAnimationFinishedEvent)
            {
                GameState = GameState.Started;
            }

            if (gameEvent is CarCreatedEvent)
            {
                carTransform = (gameEvent as CarCreatedEvent).Car.transform;
            }

            if (gameEvent is TimeIsOutEvent || gameEvent is CarIsDeadEvent)
            {
                if (gameEvent is TimeIsOutEvent)
                {
                    // A timeout slows time almost to a stop rather than pausing it; a
                    // CarIsDeadEvent leaves the time scale unchanged.
                    Time.timeScale = 0.00001f;
                }

                PlayerState = PlayerState.Loose;
            }

            if (gameEvent is DoubleCoinsAdsEvent)
            {
                // Pays the current race's reward plus the race's combo reward.
                ExecuteRewardCoins(RaceIdex);
            }

            if (gameEvent is ContinueRaceAfterCrashAdsResultEvent)
            {
                var result = (gameEvent as ContinueRaceAfterCrashAdsResultEvent).Result;

                // Only a fully watched ad revives: the time scale returns to 1, the outcome resets
                // to None, the timeout can fire again, and the configured extra time is added.
                if (result == ShowResult.Finished)
                {
                    Time.timeScale = 1f;
                    PlayerState = PlayerState.None;
                    IsTimeOut = false;
                    addTime += (float)SettingsHolder.Settings["revive"]["addTime"]["values"];
                }
            }
        }

        /// <summary>
        /// Each call adds the value to that type's points and adds one to its car count.
        /// </summary>
        public void IncrementPoints(CarType carType, int value)
        {
            PointsRace.IncrementValue(carType, value);
            CountCars.IncrementValue(carType, 1);
        }

        public void Win()
        {
            if (PlayerState != PlayerState.Win)
            {
                PlayerState = PlayerState.Win;
                EventSystemCommon.AddEvent(new PlayerWinEvent());
                // The best score keeps the higher of the stored best and this race's total; a best
                // of 900 and a total of 1200 stores 1200.
                CommonDataLoader.PlayerData.BestPoints = Mathf.Max(CommonDataLoader.PlayerData.BestPoints, GetTotalRacePoints());
            }
        }

        public int GetTotalRacePoints()
        {
            // Total is the car points, plus the distance covered with its fraction dropped, plus
            // the combo reward; 300 points, 512.7 units and 50 combo give 862.
            return RaceManager.PointsRace.Sum(x => x.Value) + (int)GetRichDistance() + ComboService.ComboRewardRace;
        }

        public float GetLeftDistance()
        {
            var dist = (float)SettingsHolder.Settings["races"]["WinDistance"][RaceIdex.ToString()];
            return dist - GetRichDistance();
        }

        /// <summary>
        /// Takes the first entry in the races settings and returns its number of values minus one.
        /// </summary>
        public int GetTotalLevels()
        {
            return SettingsHolder.Settings["races"].First().Value.Values.Count - 1;
        }

        /// <summary>
        /// Distance is measured along z only: the start point is compared with a copy moved to the
        /// car's z, so sideways and vertical offsets don't count. It returns 0 until a
        /// CarCreatedEvent supplies the car.
        /// </summary>
        public float GetRichDistance()
        {
            if (carTransform == null)
            {
                return 0f;
            }

            var startPosition = StartRaceController.SpawnPosition;
            var endPosition = new Vector3(startPosition.x, startPosition.y, carTransform.position.z);
            return Vector3.Distance(startPosition, endPosition);
        }

        private void ExecuteRewardCoins(int raceIndex)
        {
            // The setting is cast to float and then truncated to int, so a reward of 150.9 pays
            // 150.
            var value = (int)(float)SettingsHolder.Settings["races"]["Reward"][raceIndex.ToString()];
            var comboBonus = ComboService.ComboRewardRace;
            CommonDataLoader.PlayerData.IncrementCoins(value + comboBonus);
        }

        private void RefreshTotalDistance()
        {
            var currentDistance = GetRichDistance();

            // Only progress beyond the previous maximum is credited, so driving back and forth
            // over the same stretch adds nothing.
            if (currentDistance > lastDistance)
            {
                var deltaDistance = currentDistance - lastDistance;
                CommonDataLoader.PlayerData.TasksData.DistanceRaces += deltaDistance;

                if (ComboService.IsBackward)
                {
                    CommonDataLoader.PlayerData.TasksData.DistanceBackwardRaces += deltaDistance;
                    BackwardDistanceRace += deltaDistance;
                }

                lastDistance = currentDistance;
            }
        }
    }
