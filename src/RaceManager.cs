/*
 * A scene-persistent singleton that owns every RaceData, grouped into race sets whose duels hold
 * three races each, alongside challenge and classic lists, with a visibility state per group. Load
 * and DeleteAll walk the same nesting in the same order and forward to each race's own Load or
 * Delete, so they cover exactly the races in RaceSets at the time of the call. Both are static and
 * go through Instance, so the singleton must exist before either is called.
 */
using UnityEngine;
using System.Collections.Generic;

public class RaceManager : SingletonMonoBehaviour<RaceManager> {
    [System.Serializable]
    public class Duel {
        [SerializeField]
        public RaceData RaceOne;
        [SerializeField]
        public RaceData RaceTwo;
        [SerializeField]
        public RaceData RaceThree;

        /// <summary>
        /// Fills all three slots so a freshly constructed Duel holds no null races for Load and
        /// DeleteAll to call into.
        /// </summary>
        public Duel () {
            RaceOne = new RaceData ();
            RaceTwo = new RaceData ();
            RaceThree = new RaceData ();
        }
    }

    [System.Serializable]
    public class RaceSet {
        [SerializeField]
        public List<Duel> DuelList = new List<Duel> ();
        [SerializeField]
        public List<RaceData> ChallengeList = new List<RaceData> ();
        [SerializeField]
        public List<RaceData> ClassicList = new List<RaceData> ();

        public TelvevelEnum.eVisibilityState DuelVisibility;
        public TelvevelEnum.eVisibilityState ChallengeVisibility;
        public TelvevelEnum.eVisibilityState ClassicVisibility;
    }

    [SerializeField]
    public List<RaceSet> RaceSets = new List<RaceSet> ();

    void Start () {
        // Keeps this object, and the records loaded into its races, alive across scene loads.
        DontDestroyOnLoad ( this );
    }

    public static void Load () {
        foreach ( var set in Instance.RaceSets ) {
            foreach ( var duel in set.DuelList ) {
                duel.RaceOne.Load ();
                duel.RaceTwo.Load ();
                duel.RaceThree.Load ();
            }
            foreach ( var challenge in set.ChallengeList ) {
                challenge.Load ();
            }
            foreach ( var classic in set.ClassicList ) {
                classic.Load ();
            }
        }
    }

    public static void DeleteAll () {
        foreach ( var set in Instance.RaceSets ) {
            foreach ( var duel in set.DuelList ) {
                duel.RaceOne.Delete ();
                duel.RaceTwo.Delete ();
                duel.RaceThree.Delete ();
            }
            foreach ( var challenge in set.ChallengeList ) {
                challenge.Delete ();
            }
            foreach ( var classic in set.ClassicList ) {
                classic.Delete ();
            }
        }
    }
}
