// Stand-in for the racing kit (RacingGameKit), not the kit itself: the race state that the game reads.
// The kit's race logic (spawning, AI, checkpoints, timing, countdown) is played by the host, which
// sets this state and calls the game's IRGKUI.
using System.Collections.Generic;
using UnityEngine;

namespace RacingGameKit
{
    public class Race_Manager : MonoBehaviour
    {
        public GameObject HumanRacerPrefab;
        public GameObject Waypoints;
        public bool IsRaceStarted;
        public float TimeTotal;
        public int RaceActiveLap;
        public int RaceLaps;

        private readonly List<Racer_Detail> _registeredRacers = new List<Racer_Detail>();

        public List<Racer_Detail> RegisteredRacers { get { return _registeredRacers; } }
    }

    public class Racer_Detail
    {
        public float RacerStanding;
        public float RacerBestTime;
        public float RacerTotalTime;
        public bool IsPlayer;
    }

    public class CheckPointItem
    {
    }
}

namespace RacingGameKit.Interfaces
{
    public interface IRGKUI
    {
        float CurrentCount { get; set; }

        void RaceFinished(string RaceType);
    }

    public interface IRGKCamera
    {
        Transform TargetVehicle { get; set; }
    }
}

namespace RacingGameKit.Events
{
}

namespace RacingGameKit.Vehicles
{
}
