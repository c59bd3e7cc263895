/*
 * Gives race-scene components typed access to the services on the race services object, which
 * Helper finds once and which is then reused. Each instance has its own ServicesHolder, so every
 * component keeps its own cached lookups.
 */
using UnityEngine;

public class ServicesProviderRace : ServicesProviderCommon
    {
        /// <summary>
        /// The cache is keyed by type only, so it keeps the services found on the first object it
        /// was given, even if the object lookup later returns a different one.
        /// </summary>
        private readonly ServicesHolder servicesHolder = new ServicesHolder();
        private GameObject raceServicesObject;

        protected GameObject RaceServicesObject
        {
            get { return GetRaceServicesObject(); }
        }

        public RacesHandler RaceManager
        {
            get { return servicesHolder.GetService<RacesHandler>(RaceServicesObject); }
        }

        public ComboService ComboService
        {
            get { return servicesHolder.GetService<ComboService>(RaceServicesObject); }
        }

        protected RoadManager RoadManager
        {
            get { return servicesHolder.GetService<RoadManager>(RaceServicesObject); }
        }

        public HealthSpawner HealthSpawner
        {
            get { return servicesHolder.GetService<HealthSpawner>(RaceServicesObject); }
        }

        protected TasksService TasksService
        {
            get { return servicesHolder.GetService<TasksService>(RaceServicesObject); }
        }

        protected RaceLoaderService StartRaceController
        {
            get { return servicesHolder.GetService<RaceLoaderService>(RaceServicesObject); }
        }

        protected TrafficCreator TrafficCreator
        {
            get { return servicesHolder.GetService<TrafficCreator>(RaceServicesObject); }
        }

        /// <summary>
        /// Searches again whenever the cached reference is null, and that includes a Unity object
        /// that has been destroyed.
        /// </summary>
        private GameObject GetRaceServicesObject()
        {
            if (raceServicesObject == null)
            {
                raceServicesObject = Helper.FindRaceServicesObject();
            }

            return raceServicesObject;
        }
    }
