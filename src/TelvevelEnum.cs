using UnityEngine;

public class TelvevelEnum {
    private TelvevelEnum() {
    }

    public enum eControlMode {
        /// <summary>
        /// Default before any choice, so code can tell that no control method has been picked.
        /// </summary>
        UNSET, //Helps differentiate when the player does not select any control methods
        TOUCH, //Holds the Enum when the player selects Touch method for the controls
        GYRO, //Holds the Enum when the player selects Gyro method for the controls
    }

    public enum ePriceMode {
        /// <summary>
        /// Explicit values mark these as stored or serialized numbers, so reordering would change
        /// their meaning.
        /// </summary>
        COINS = 0,
        TOKENS = 1,
        COINS_OR_TOKENS = 2
    }

    public enum ePriceType {
        COINS,
        TOKENS
    }

    public enum eRaceCategory {
        RIVAL,
        CHALLENGE,
        RACE
    }

    public enum eRaceType {
        SPRINT,
        CLASSIC,
        TIME_ATTACK,
        SPEED_TRAP,
        LAP_KNOCKOUT,
    }

    public enum eUpgradeType {
        /// <summary>
        /// Numbered explicitly, so the order must stay fixed if the values are stored or used as
        /// indexes.
        /// </summary>
        ENGINE = 0,
        TURBO = 1,
        TRANSMISSION = 2,
        WHEEL = 3,
        NITRO = 4,
    }

    public enum eVisibilityState {
        VISIBLE,
        COLLAPSED,
    }
}
