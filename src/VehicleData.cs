/*
 * Holds one vehicle's catalog values and player progress, and derives the vehicle's stats from its
 * upgrade levels. The unlock flag, the bought flag and the five upgrade levels are written to ES2
 * storage whenever one of their properties is set. Each key is Identifier plus a fixed suffix.
 * Load reads those keys back into the backing fields without saving again. Each stat getter starts
 * from a base value and adds one entry per upgrade category, taken from the UpgradeManager row
 * picked by TiersToUnlock; a level of -1 adds nothing. Identifier must be set before any save,
 * load or delete, because every key depends on it.
 */
using UnityEngine;

/// <summary>
/// Vehicle data.
/// </summary>
[System.Serializable]
public class VehicleData
{
	public TelvevelEnum.eVisibilityState VisibilityState;
	/// <summary>
	/// Read from the localization table each time, using Identifier as the key, so it follows the
	/// current language; assignments through the setter are discarded.
	/// </summary>
	public string Name {
		get { return TelvevelLocalization.instance.Get(Identifier); }
		private set { }
	}
	/// <summary>
	/// Serves both as the localization key for Name and as the prefix of every ES2 key in this
	/// class, so changing it after saving points Load and Delete at different entries.
	/// </summary>
	public string Identifier;

	/// <summary>
	/// Serialized by Unity, so the inspector value is the default; Load replaces it only when a
	/// saved key exists.
	/// </summary>
	[SerializeField] private bool _unlocked = false;
	public bool Unlocked {
		get { return _unlocked; }
		// Setting false also clears Bought through its setter, which saves that key too, so a
		// locked vehicle is not left marked as bought. Setting true leaves Bought alone. The value
		// is saved on every assignment, even if it did not change.
		set {
			_unlocked = value;
			if(!_unlocked) {
				Bought = false;
			}
			ES2.Save(_unlocked, Identifier+"SaveUnlocked");
		}
	}

	[SerializeField] private bool _bought = false;
	public bool Bought {
		get { return _bought; }
		set {
			_bought = value;
			// Every assignment of true increments the three achievements by one, even on a vehicle
			// that is already bought, and then forces Unlocked to true. Setting false clears and
			// saves only the bought flag; Unlocked keeps its value.
			if(_bought) {
				// We add achievements
				var carConnoisseur = AchievementsManager.Instance.Get("carConnoisseur");
				var collector = AchievementsManager.Instance.Get("collector");
				var goToHaveThemAll = AchievementsManager.Instance.Get("goToHaveThemAll");

				// Each achievement is looked up by its string id and advanced by one step.
				AchievementsManager.Instance.IncrementAchievement(carConnoisseur, 1);
				AchievementsManager.Instance.IncrementAchievement(collector, 1);
				AchievementsManager.Instance.IncrementAchievement(goToHaveThemAll, 1);

				// This does not loop back into Bought, because the Unlocked setter writes Bought
				// only when the new value is false.
				Unlocked = true;
			}
			// Saved after the side effects, so a purchase writes both the unlocked and the bought
			// keys.
			ES2.Save(_bought, Identifier+"SaveBought");
		}
	}

	/// <summary>
	/// Every stat getter uses this as the index into UpgradeManager.Instance.Upgrades, which
	/// selects the row of upgrade lists for this vehicle. It is serialized by Unity but not saved
	/// to ES2.
	/// </summary>
	[SerializeField] private int _tiersToUnlock = 0;
	public int TiersToUnlock {
		get { return _tiersToUnlock; }
		set { _tiersToUnlock = value; }
	}

	public TelvevelEnum.ePriceMode PriceMode;
	public int PriceInCoins = 0;
	public int PriceInTokens = 0;

	public int Speed = 0;
	public int MaxSpeed = 0;
	/// <summary>
	/// Not marked SerializeField, so Unity does not serialize it. It starts at -1, meaning no
	/// engine upgrade, until Load finds a saved value or the property is set.
	/// </summary>
	private int _speedUpgradeLevel = -1;
	/// <summary>
	/// Adds the RealSpeed of the current entry in each of the five categories to base Speed, so any
	/// category can raise speed. A level below 0 skips its category. Example: Speed 100, engine
	/// level 1, turbo level 0 and the rest -1 gives 100 + EngineUpgrade[1].RealSpeed +
	/// TurboUpgrade[0].RealSpeed.
	/// </summary>
	public int GetRealSpeed() {
		int speed = Speed;
		int speedUpgradeLevel = this.SpeedUpgradeLevel;
		int accelerationUpgradLevel = this.AccelerationUpgradeLevel;
		int transmissionUpgradeLevel = this.TransmissionUpgradeLevel;
		int wheelUpgradeLevel = this.WheelUpgradeLevel;
		int nitroUpgradeLevel = this.NitroUpgradeLevel;

		if(speedUpgradeLevel >= 0) {
			// The level is clamped to the list range only for indexing, so a saved level past the
			// end of the list reads the last entry instead of going out of range.
			Upgrade speedUpgrade = UpgradeManager.Instance.Upgrades [TiersToUnlock].EngineUpgrade [Mathf.Clamp (speedUpgradeLevel, 0, UpgradeManager.Instance.Upgrades [TiersToUnlock].EngineUpgrade.Count - 1)];
			speed += speedUpgrade.RealSpeed;
		}
		if(accelerationUpgradLevel >= 0) {
			Upgrade speedUpgrade = UpgradeManager.Instance.Upgrades [TiersToUnlock].TurboUpgrade [Mathf.Clamp (accelerationUpgradLevel, 0, UpgradeManager.Instance.Upgrades [TiersToUnlock].TurboUpgrade.Count - 1)];
			speed += speedUpgrade.RealSpeed;
		}
		if(transmissionUpgradeLevel >= 0) {
			Upgrade speedUpgrade = UpgradeManager.Instance.Upgrades [TiersToUnlock].TransmissionUpgrade [Mathf.Clamp (transmissionUpgradeLevel, 0, UpgradeManager.Instance.Upgrades [TiersToUnlock].TransmissionUpgrade.Count - 1)];
			speed += speedUpgrade.RealSpeed;
		}
		if(wheelUpgradeLevel >= 0) {
			Upgrade speedUpgrade = UpgradeManager.Instance.Upgrades [TiersToUnlock].WheelUpgrade [Mathf.Clamp (wheelUpgradeLevel, 0, UpgradeManager.Instance.Upgrades [TiersToUnlock].WheelUpgrade.Count - 1)];
			speed += speedUpgrade.RealSpeed;
		}
		if(nitroUpgradeLevel >= 0) {
			Upgrade speedUpgrade = UpgradeManager.Instance.Upgrades [TiersToUnlock].NitroUpgrade [Mathf.Clamp (nitroUpgradeLevel, 0, UpgradeManager.Instance.Upgrades [TiersToUnlock].NitroUpgrade.Count - 1)];
			speed += speedUpgrade.RealSpeed;
		}
		return speed;
	}

	/// <summary>
	/// Shows the speed for a trial level without changing the stored levels. The category named by
	/// upgradeType is moved by offset and clamped to -1..Count-1, the other four keep their stored
	/// levels, and the sum uses each entry's Speed field instead of RealSpeed. Example with
	/// EngineUpgrade.Count 3 and engine level 1: offset 1 and offset 5 both use index 2, while
	/// offset -3 clamps to -1, so the engine adds nothing. Any other upgradeType gives the total
	/// for the current levels.
	/// </summary>
	public int GetSpeed(TelvevelEnum.eUpgradeType upgradeType, int offset = 0) {
		int speed = Speed;
		int speedUpgradeLevel = this.SpeedUpgradeLevel;
		int accelerationUpgradLevel = this.AccelerationUpgradeLevel;
		int transmissionUpgradeLevel = this.TransmissionUpgradeLevel;
		int wheelUpgradeLevel = this.WheelUpgradeLevel;
		int nitroUpgradeLevel = this.NitroUpgradeLevel;

		if(upgradeType == TelvevelEnum.eUpgradeType.ENGINE) {
			// Clamping to -1 instead of 0 lets a negative offset show the state before any
			// upgrade, which the >= 0 checks below then leave out.
			speedUpgradeLevel = Mathf.Clamp(SpeedUpgradeLevel + offset, -1, UpgradeManager.Instance.Upgrades[TiersToUnlock].EngineUpgrade.Count - 1);
		}
		else if(upgradeType == TelvevelEnum.eUpgradeType.TURBO) {
			accelerationUpgradLevel = Mathf.Clamp(AccelerationUpgradeLevel + offset, -1, UpgradeManager.Instance.Upgrades[TiersToUnlock].TurboUpgrade.Count - 1);
		}
		else if(upgradeType == TelvevelEnum.eUpgradeType.TRANSMISSION) {
			transmissionUpgradeLevel = Mathf.Clamp(TransmissionUpgradeLevel + offset, -1, UpgradeManager.Instance.Upgrades[TiersToUnlock].TransmissionUpgrade.Count - 1);
		}
		else if(upgradeType == TelvevelEnum.eUpgradeType.WHEEL) {
			wheelUpgradeLevel = Mathf.Clamp(WheelUpgradeLevel + offset, -1, UpgradeManager.Instance.Upgrades[TiersToUnlock].WheelUpgrade.Count - 1);
		}
		else if(upgradeType == TelvevelEnum.eUpgradeType.NITRO) {
			nitroUpgradeLevel = Mathf.Clamp(NitroUpgradeLevel + offset, -1, UpgradeManager.Instance.Upgrades[TiersToUnlock].NitroUpgrade.Count - 1);
		}

		// From here every category is summed as in GetRealSpeed, but from the local levels, one of
		// which may have been shifted.
		if(speedUpgradeLevel >= 0) {
			Upgrade speedUpgrade = UpgradeManager.Instance.Upgrades [TiersToUnlock].EngineUpgrade [Mathf.Clamp (speedUpgradeLevel, 0, UpgradeManager.Instance.Upgrades [TiersToUnlock].EngineUpgrade.Count - 1)];
			speed += speedUpgrade.Speed;
		}
		if(accelerationUpgradLevel >= 0) {
			Upgrade speedUpgrade = UpgradeManager.Instance.Upgrades [TiersToUnlock].TurboUpgrade [Mathf.Clamp (accelerationUpgradLevel, 0, UpgradeManager.Instance.Upgrades [TiersToUnlock].TurboUpgrade.Count - 1)];
			speed += speedUpgrade.Speed;
		}
		if(transmissionUpgradeLevel >= 0) {
			Upgrade speedUpgrade = UpgradeManager.Instance.Upgrades [TiersToUnlock].TransmissionUpgrade [Mathf.Clamp (transmissionUpgradeLevel, 0, UpgradeManager.Instance.Upgrades [TiersToUnlock].TransmissionUpgrade.Count - 1)];
			speed += speedUpgrade.Speed;
		}
		if(wheelUpgradeLevel >= 0) {
			Upgrade speedUpgrade = UpgradeManager.Instance.Upgrades [TiersToUnlock].WheelUpgrade [Mathf.Clamp (wheelUpgradeLevel, 0, UpgradeManager.Instance.Upgrades [TiersToUnlock].WheelUpgrade.Count - 1)];
			speed += speedUpgrade.Speed;
		}
		if(nitroUpgradeLevel >= 0) {
			Upgrade speedUpgrade = UpgradeManager.Instance.Upgrades [TiersToUnlock].NitroUpgrade [Mathf.Clamp (nitroUpgradeLevel, 0, UpgradeManager.Instance.Upgrades [TiersToUnlock].NitroUpgrade.Count - 1)];
			speed += speedUpgrade.Speed;
		}

		return speed;
	}

	/// <summary>
	/// Sets the level used to index the EngineUpgrade lists, and saves it right away under its own
	/// key. No range check is made here; the getters clamp when they read. A value of -1 means no
	/// engine upgrade.
	/// </summary>
	public int SpeedUpgradeLevel
	{
		get { return _speedUpgradeLevel; }
		set {
			_speedUpgradeLevel = value;
			ES2.Save (_speedUpgradeLevel, Identifier + "SaveSpeedUpgradeLevel");
		}
	}

	public int Acceleration = 0;
	public int MaxAcceleration = 0;
	/// <summary>
	/// Backing field for the turbo category. It starts at -1 and is not serialized by Unity.
	/// </summary>
	private int _accelerationUpgradeLevel = -1;
	/// <summary>
	/// Works like GetRealSpeed, adding each current entry's RealAcceleration to base Acceleration
	/// across all five categories.
	/// </summary>
	public int GetRealAcceleration() {
		int accelerration = Acceleration;
		int speedUpgradeLevel = this.SpeedUpgradeLevel;
		int accelerationUpgradLevel = this.AccelerationUpgradeLevel;
		int transmissionUpgradeLevel = this.TransmissionUpgradeLevel;
		int wheelUpgradeLevel = this.WheelUpgradeLevel;
		int nitroUpgradeLevel = this.NitroUpgradeLevel;

		if(speedUpgradeLevel >= 0) {
			Upgrade speedUpgrade = UpgradeManager.Instance.Upgrades [TiersToUnlock].EngineUpgrade [Mathf.Clamp (speedUpgradeLevel, 0, UpgradeManager.Instance.Upgrades [TiersToUnlock].EngineUpgrade.Count - 1)];
			accelerration += speedUpgrade.RealAcceleration;
		}
		if(accelerationUpgradLevel >= 0) {
			Upgrade speedUpgrade = UpgradeManager.Instance.Upgrades [TiersToUnlock].TurboUpgrade [Mathf.Clamp (accelerationUpgradLevel, 0, UpgradeManager.Instance.Upgrades [TiersToUnlock].TurboUpgrade.Count - 1)];
			accelerration += speedUpgrade.RealAcceleration;
		}
		if(transmissionUpgradeLevel >= 0) {
			Upgrade speedUpgrade = UpgradeManager.Instance.Upgrades [TiersToUnlock].TransmissionUpgrade [Mathf.Clamp (transmissionUpgradeLevel, 0, UpgradeManager.Instance.Upgrades [TiersToUnlock].TransmissionUpgrade.Count - 1)];
			accelerration += speedUpgrade.RealAcceleration;
		}
		if(wheelUpgradeLevel >= 0) {
			Upgrade speedUpgrade = UpgradeManager.Instance.Upgrades [TiersToUnlock].WheelUpgrade [Mathf.Clamp (wheelUpgradeLevel, 0, UpgradeManager.Instance.Upgrades [TiersToUnlock].WheelUpgrade.Count - 1)];
			accelerration += speedUpgrade.RealAcceleration;
		}
		if(nitroUpgradeLevel >= 0) {
			Upgrade speedUpgrade = UpgradeManager.Instance.Upgrades [TiersToUnlock].NitroUpgrade [Mathf.Clamp (nitroUpgradeLevel, 0, UpgradeManager.Instance.Upgrades [TiersToUnlock].NitroUpgrade.Count - 1)];
			accelerration += speedUpgrade.RealAcceleration;
		}
		return accelerration;
	}

	/// <summary>
	/// Works like GetSpeed: one category is shifted by offset and clamped to -1..Count-1, then each
	/// entry's Acceleration field is added to base Acceleration.
	/// </summary>
	public int GetAcceleration(TelvevelEnum.eUpgradeType upgradeType, int offset = 0) {
		int accelerration = Acceleration;
		int speedUpgradeLevel = this.SpeedUpgradeLevel;
		int accelerationUpgradLevel = this.AccelerationUpgradeLevel;
		int transmissionUpgradeLevel = this.TransmissionUpgradeLevel;
		int wheelUpgradeLevel = this.WheelUpgradeLevel;
		int nitroUpgradeLevel = this.NitroUpgradeLevel;

		if(upgradeType == TelvevelEnum.eUpgradeType.ENGINE) {
			speedUpgradeLevel = Mathf.Clamp(SpeedUpgradeLevel + offset, -1, UpgradeManager.Instance.Upgrades[TiersToUnlock].EngineUpgrade.Count - 1);
		}
		else if(upgradeType == TelvevelEnum.eUpgradeType.TURBO) {
			accelerationUpgradLevel = Mathf.Clamp(AccelerationUpgradeLevel + offset, -1, UpgradeManager.Instance.Upgrades[TiersToUnlock].TurboUpgrade.Count - 1);
		}
		else if(upgradeType == TelvevelEnum.eUpgradeType.TRANSMISSION) {
			transmissionUpgradeLevel = Mathf.Clamp(TransmissionUpgradeLevel + offset, -1, UpgradeManager.Instance.Upgrades[TiersToUnlock].TransmissionUpgrade.Count - 1);
		}
		else if(upgradeType == TelvevelEnum.eUpgradeType.WHEEL) {
			wheelUpgradeLevel = Mathf.Clamp(WheelUpgradeLevel + offset, -1, UpgradeManager.Instance.Upgrades[TiersToUnlock].WheelUpgrade.Count - 1);
		}
		else if(upgradeType == TelvevelEnum.eUpgradeType.NITRO) {
			nitroUpgradeLevel = Mathf.Clamp(NitroUpgradeLevel + offset, -1, UpgradeManager.Instance.Upgrades[TiersToUnlock].NitroUpgrade.Count - 1);
		}

		if(speedUpgradeLevel >= 0) {
			Upgrade speedUpgrade = UpgradeManager.Instance.Upgrades [TiersToUnlock].EngineUpgrade [Mathf.Clamp (speedUpgradeLevel, 0, UpgradeManager.Instance.Upgrades [TiersToUnlock].EngineUpgrade.Count - 1)];
			accelerration += speedUpgrade.Acceleration;
		}
		if(accelerationUpgradLevel >= 0) {
			Upgrade speedUpgrade = UpgradeManager.Instance.Upgrades [TiersToUnlock].TurboUpgrade [Mathf.Clamp (accelerationUpgradLevel, 0, UpgradeManager.Instance.Upgrades [TiersToUnlock].TurboUpgrade.Count - 1)];
			accelerration += speedUpgrade.Acceleration;
		}
		if(transmissionUpgradeLevel >= 0) {
			Upgrade speedUpgrade = UpgradeManager.Instance.Upgrades [TiersToUnlock].TransmissionUpgrade [Mathf.Clamp (transmissionUpgradeLevel, 0, UpgradeManager.Instance.Upgrades [TiersToUnlock].TransmissionUpgrade.Count - 1)];
			accelerration += speedUpgrade.Acceleration;
		}
		if(wheelUpgradeLevel >= 0) {
			Upgrade speedUpgrade = UpgradeManager.Instance.Upgrades [TiersToUnlock].WheelUpgrade [Mathf.Clamp (wheelUpgradeLevel, 0, UpgradeManager.Instance.Upgrades [TiersToUnlock].WheelUpgrade.Count - 1)];
			accelerration += speedUpgrade.Acceleration;
		}
		if(nitroUpgradeLevel >= 0) {
			Upgrade speedUpgrade = UpgradeManager.Instance.Upgrades [TiersToUnlock].NitroUpgrade [Mathf.Clamp (nitroUpgradeLevel, 0, UpgradeManager.Instance.Upgrades [TiersToUnlock].NitroUpgrade.Count - 1)];
			accelerration += speedUpgrade.Acceleration;
		}

		return accelerration;
	}

	/// <summary>
	/// Sets the level used for the TurboUpgrade lists. It is saved on every assignment, and -1
	/// means no turbo upgrade.
	/// </summary>
	public int AccelerationUpgradeLevel
	{
		get { return _accelerationUpgradeLevel; }
		set {
			_accelerationUpgradeLevel = value;
			ES2.Save (_accelerationUpgradeLevel, Identifier + "SaveAccelerationUpgradeLevel");
		}
	}

	public int Nitro = 0;
	public int MaxNitro = 0;
	/// <summary>
	/// Backing field for the nitro category. It starts at -1 and is not serialized by Unity.
	/// </summary>
	private int _nitroUpgradeLevel = -1;

	/// <summary>
	/// Adds each category's current RealNitro to base Nitro. Like the other Real getters, it takes
	/// no offset and reads only the stored levels.
	/// </summary>
	public int GetRealNitro() {
		int nitro = Nitro;
		int speedUpgradeLevel = this.SpeedUpgradeLevel;
		int accelerationUpgradLevel = this.AccelerationUpgradeLevel;
		int transmissionUpgradeLevel = this.TransmissionUpgradeLevel;
		int wheelUpgradeLevel = this.WheelUpgradeLevel;
		int nitroUpgradeLevel = this.NitroUpgradeLevel;

		if(speedUpgradeLevel >= 0) {
			Upgrade nitroUpgrade = UpgradeManager.Instance.Upgrades [TiersToUnlock].EngineUpgrade [Mathf.Clamp (speedUpgradeLevel, 0, UpgradeManager.Instance.Upgrades [TiersToUnlock].EngineUpgrade.Count - 1)];
			nitro += nitroUpgrade.RealNitro;
		}
		if(accelerationUpgradLevel >= 0) {
			Upgrade nitroUpgrade = UpgradeManager.Instance.Upgrades [TiersToUnlock].TurboUpgrade [Mathf.Clamp (accelerationUpgradLevel, 0, UpgradeManager.Instance.Upgrades [TiersToUnlock].TurboUpgrade.Count - 1)];
			nitro += nitroUpgrade.RealNitro;
		}
		if(transmissionUpgradeLevel >= 0) {
			Upgrade nitroUpgrade = UpgradeManager.Instance.Upgrades [TiersToUnlock].TransmissionUpgrade [Mathf.Clamp (transmissionUpgradeLevel, 0, UpgradeManager.Instance.Upgrades [TiersToUnlock].TransmissionUpgrade.Count - 1)];
			nitro += nitroUpgrade.RealNitro;
		}
		if(wheelUpgradeLevel >= 0) {
			Upgrade nitroUpgrade = UpgradeManager.Instance.Upgrades [TiersToUnlock].WheelUpgrade [Mathf.Clamp (wheelUpgradeLevel, 0, UpgradeManager.Instance.Upgrades [TiersToUnlock].WheelUpgrade.Count - 1)];
			nitro += nitroUpgrade.RealNitro;
		}
		if(nitroUpgradeLevel >= 0) {
			Upgrade nitroUpgrade = UpgradeManager.Instance.Upgrades [TiersToUnlock].NitroUpgrade [Mathf.Clamp (nitroUpgradeLevel, 0, UpgradeManager.Instance.Upgrades [TiersToUnlock].NitroUpgrade.Count - 1)];
			nitro += nitroUpgrade.RealNitro;
		}
		return nitro;
	}

	/// <summary>
	/// Gives nitro for a trial level: the category named by upgradeType is shifted by offset and
	/// clamped, then each entry's Nitro field is added to base Nitro.
	/// </summary>
	public int GetNitro(TelvevelEnum.eUpgradeType upgradeType, int offset = 0) {
		int nitro = Nitro;
		int speedUpgradeLevel = this.SpeedUpgradeLevel;
		int accelerationUpgradLevel = this.AccelerationUpgradeLevel;
		int transmissionUpgradeLevel = this.TransmissionUpgradeLevel;
		int wheelUpgradeLevel = this.WheelUpgradeLevel;
		int nitroUpgradeLevel = this.NitroUpgradeLevel;

		if(upgradeType == TelvevelEnum.eUpgradeType.ENGINE) {
			speedUpgradeLevel = Mathf.Clamp(SpeedUpgradeLevel + offset, -1, UpgradeManager.Instance.Upgrades[TiersToUnlock].EngineUpgrade.Count - 1);
		}
		else if(upgradeType == TelvevelEnum.eUpgradeType.TURBO) {
			accelerationUpgradLevel = Mathf.Clamp(AccelerationUpgradeLevel + offset, -1, UpgradeManager.Instance.Upgrades[TiersToUnlock].TurboUpgrade.Count - 1);
		}
		else if(upgradeType == TelvevelEnum.eUpgradeType.TRANSMISSION) {
			transmissionUpgradeLevel = Mathf.Clamp(TransmissionUpgradeLevel + offset, -1, UpgradeManager.Instance.Upgrades[TiersToUnlock].TransmissionUpgrade.Count - 1);
		}
		else if(upgradeType == TelvevelEnum.eUpgradeType.WHEEL) {
			wheelUpgradeLevel = Mathf.Clamp(WheelUpgradeLevel + offset, -1, UpgradeManager.Instance.Upgrades[TiersToUnlock].WheelUpgrade.Count - 1);
		}
		else if(upgradeType == TelvevelEnum.eUpgradeType.NITRO) {
			nitroUpgradeLevel = Mathf.Clamp(NitroUpgradeLevel + offset, -1, UpgradeManager.Instance.Upgrades[TiersToUnlock].NitroUpgrade.Count - 1);
		}

		if(speedUpgradeLevel >= 0) {
			Upgrade nitroUpgrade = UpgradeManager.Instance.Upgrades [TiersToUnlock].EngineUpgrade [Mathf.Clamp (speedUpgradeLevel, 0, UpgradeManager.Instance.Upgrades [TiersToUnlock].EngineUpgrade.Count - 1)];
			nitro += nitroUpgrade.Nitro;
		}
		if(accelerationUpgradLevel >= 0) {
			Upgrade nitroUpgrade = UpgradeManager.Instance.Upgrades [TiersToUnlock].TurboUpgrade [Mathf.Clamp (accelerationUpgradLevel, 0, UpgradeManager.Instance.Upgrades [TiersToUnlock].TurboUpgrade.Count - 1)];
			nitro += nitroUpgrade.Nitro;
		}
		if(transmissionUpgradeLevel >= 0) {
			Upgrade nitroUpgrade = UpgradeManager.Instance.Upgrades [TiersToUnlock].TransmissionUpgrade [Mathf.Clamp (transmissionUpgradeLevel, 0, UpgradeManager.Instance.Upgrades [TiersToUnlock].TransmissionUpgrade.Count - 1)];
			nitro += nitroUpgrade.Nitro;
		}
		if(wheelUpgradeLevel >= 0) {
			Upgrade nitroUpgrade = UpgradeManager.Instance.Upgrades [TiersToUnlock].WheelUpgrade [Mathf.Clamp (wheelUpgradeLevel, 0, UpgradeManager.Instance.Upgrades [TiersToUnlock].WheelUpgrade.Count - 1)];
			nitro += nitroUpgrade.Nitro;
		}
		if(nitroUpgradeLevel >= 0) {
			Upgrade nitroUpgrade = UpgradeManager.Instance.Upgrades [TiersToUnlock].NitroUpgrade [Mathf.Clamp (nitroUpgradeLevel, 0, UpgradeManager.Instance.Upgrades [TiersToUnlock].NitroUpgrade.Count - 1)];
			nitro += nitroUpgrade.Nitro;
		}
		return nitro;
	}

	/// <summary>
	/// Sets the level used for the NitroUpgrade lists, and saves it right away under its own key.
	/// </summary>
	public int NitroUpgradeLevel
	{
		get { return _nitroUpgradeLevel; }
		set {
			_nitroUpgradeLevel = value;
			ES2.Save (_nitroUpgradeLevel, Identifier + "SaveNitroUpgradeLevel");
		}
	}

	public int Transmission = 0;
	public int MaxTransmission = 0;
	/// <summary>
	/// Backing field for the transmission category. It starts at -1 and is not serialized by Unity.
	/// </summary>
	private int _transmissionUpgradeLevel = -1;

	/// <summary>
	/// Sums base Transmission with each category entry's Transmission field, after shifting the
	/// chosen category by offset. Offset 0 gives the current total. Example: Transmission 10 with
	/// only transmission level 0 stored; GetTransmission(TRANSMISSION, 1) adds
	/// TransmissionUpgrade[1].Transmission when that list has two or more entries, but with one
	/// entry the clamp keeps index 0.
	/// </summary>
	public int GetTransmission(TelvevelEnum.eUpgradeType upgradeType, int offset = 0) {
		int transmission = Transmission;
		int speedUpgradeLevel = this.SpeedUpgradeLevel;
		int accelerationUpgradLevel = this.AccelerationUpgradeLevel;
		int transmissionUpgradeLevel = this.TransmissionUpgradeLevel;
		int wheelUpgradeLevel = this.WheelUpgradeLevel;
		int nitroUpgradeLevel = this.NitroUpgradeLevel;

		if(upgradeType == TelvevelEnum.eUpgradeType.ENGINE) {
			speedUpgradeLevel = Mathf.Clamp(SpeedUpgradeLevel + offset, -1, UpgradeManager.Instance.Upgrades[TiersToUnlock].EngineUpgrade.Count - 1);
		}
		else if(upgradeType == TelvevelEnum.eUpgradeType.TURBO) {
			accelerationUpgradLevel = Mathf.Clamp(AccelerationUpgradeLevel + offset, -1, UpgradeManager.Instance.Upgrades[TiersToUnlock].TurboUpgrade.Count - 1);
		}
		else if(upgradeType == TelvevelEnum.eUpgradeType.TRANSMISSION) {
			transmissionUpgradeLevel = Mathf.Clamp(TransmissionUpgradeLevel + offset, -1, UpgradeManager.Instance.Upgrades[TiersToUnlock].TransmissionUpgrade.Count - 1);
		}
		else if(upgradeType == TelvevelEnum.eUpgradeType.WHEEL) {
			wheelUpgradeLevel = Mathf.Clamp(WheelUpgradeLevel + offset, -1, UpgradeManager.Instance.Upgrades[TiersToUnlock].WheelUpgrade.Count - 1);
		}
		else if(upgradeType == TelvevelEnum.eUpgradeType.NITRO) {
			nitroUpgradeLevel = Mathf.Clamp(NitroUpgradeLevel + offset, -1, UpgradeManager.Instance.Upgrades[TiersToUnlock].NitroUpgrade.Count - 1);
		}

		if(speedUpgradeLevel >= 0) {
			Upgrade transmissionUpgrade = UpgradeManager.Instance.Upgrades [TiersToUnlock].EngineUpgrade [Mathf.Clamp (speedUpgradeLevel, 0, UpgradeManager.Instance.Upgrades [TiersToUnlock].EngineUpgrade.Count - 1)];
			transmission += transmissionUpgrade.Transmission;
		}
		if(accelerationUpgradLevel >= 0) {
			Upgrade transmissionUpgrade = UpgradeManager.Instance.Upgrades [TiersToUnlock].TurboUpgrade [Mathf.Clamp (accelerationUpgradLevel, 0, UpgradeManager.Instance.Upgrades [TiersToUnlock].TurboUpgrade.Count - 1)];
			transmission += transmissionUpgrade.Transmission;
		}
		if(transmissionUpgradeLevel >= 0) {
			Upgrade transmissionUpgrade = UpgradeManager.Instance.Upgrades [TiersToUnlock].TransmissionUpgrade [Mathf.Clamp (transmissionUpgradeLevel, 0, UpgradeManager.Instance.Upgrades [TiersToUnlock].TransmissionUpgrade.Count - 1)];
			transmission += transmissionUpgrade.Transmission;
		}
		if(wheelUpgradeLevel >= 0) {
			Upgrade transmissionUpgrade = UpgradeManager.Instance.Upgrades [TiersToUnlock].WheelUpgrade [Mathf.Clamp (wheelUpgradeLevel, 0, UpgradeManager.Instance.Upgrades [TiersToUnlock].WheelUpgrade.Count - 1)];
			transmission += transmissionUpgrade.Transmission;
		}
		if(nitroUpgradeLevel >= 0) {
			Upgrade transmissionUpgrade = UpgradeManager.Instance.Upgrades [TiersToUnlock].NitroUpgrade [Mathf.Clamp (nitroUpgradeLevel, 0, UpgradeManager.Instance.Upgrades [TiersToUnlock].NitroUpgrade.Count - 1)];
			transmission += transmissionUpgrade.Transmission;
		}
		return transmission;
	}

	/// <summary>
	/// Sets the level used for the TransmissionUpgrade lists, and saves it on every assignment.
	/// </summary>
	public int TransmissionUpgradeLevel
	{
		get { return _transmissionUpgradeLevel; }
		set {
			_transmissionUpgradeLevel = value;
			ES2.Save(_transmissionUpgradeLevel, Identifier+"SaveTransmissionUpgradeLevel");
		}
	}

	public int Wheel = 0;
	public int MaxWheel = 0;
	/// <summary>
	/// Backing field for the wheel category. It starts at -1 and is not serialized by Unity.
	/// </summary>
	private int _wheelUpgradeLevel = -1;

	/// <summary>
	/// Sums base Wheel with each category entry's Wheel field, after shifting the chosen category
	/// by offset and clamping it to -1..Count-1. The stored levels are not changed.
	/// </summary>
	public int GetWheel(TelvevelEnum.eUpgradeType upgradeType, int offset = 0) {
		int wheel = Wheel;
		int speedUpgradeLevel = this.SpeedUpgradeLevel;
		int accelerationUpgradLevel = this.AccelerationUpgradeLevel;
		int transmissionUpgradeLevel = this.TransmissionUpgradeLevel;
		int wheelUpgradeLevel = this.WheelUpgradeLevel;
		int nitroUpgradeLevel = this.NitroUpgradeLevel;

		if(upgradeType == TelvevelEnum.eUpgradeType.ENGINE) {
			speedUpgradeLevel = Mathf.Clamp(SpeedUpgradeLevel + offset, -1, UpgradeManager.Instance.Upgrades[TiersToUnlock].EngineUpgrade.Count - 1);
		}
		else if(upgradeType == TelvevelEnum.eUpgradeType.TURBO) {
			accelerationUpgradLevel = Mathf.Clamp(AccelerationUpgradeLevel + offset, -1, UpgradeManager.Instance.Upgrades[TiersToUnlock].TurboUpgrade.Count - 1);
		}
		else if(upgradeType == TelvevelEnum.eUpgradeType.TRANSMISSION) {
			transmissionUpgradeLevel = Mathf.Clamp(TransmissionUpgradeLevel + offset, -1, UpgradeManager.Instance.Upgrades[TiersToUnlock].TransmissionUpgrade.Count - 1);
		}
		else if(upgradeType == TelvevelEnum.eUpgradeType.WHEEL) {
			wheelUpgradeLevel = Mathf.Clamp(WheelUpgradeLevel + offset, -1, UpgradeManager.Instance.Upgrades[TiersToUnlock].WheelUpgrade.Count - 1);
		}
		else if(upgradeType == TelvevelEnum.eUpgradeType.NITRO) {
			nitroUpgradeLevel = Mathf.Clamp(NitroUpgradeLevel + offset, -1, UpgradeManager.Instance.Upgrades[TiersToUnlock].NitroUpgrade.Count - 1);
		}

		if(speedUpgradeLevel >= 0) {
			Upgrade wheelUpgrade = UpgradeManager.Instance.Upgrades [TiersToUnlock].EngineUpgrade [Mathf.Clamp (speedUpgradeLevel, 0, UpgradeManager.Instance.Upgrades [TiersToUnlock].EngineUpgrade.Count - 1)];
			wheel += wheelUpgrade.Wheel;
		}
		if(accelerationUpgradLevel >= 0) {
			Upgrade wheelUpgrade = UpgradeManager.Instance.Upgrades [TiersToUnlock].TurboUpgrade [Mathf.Clamp (accelerationUpgradLevel, 0, UpgradeManager.Instance.Upgrades [TiersToUnlock].TurboUpgrade.Count - 1)];
			wheel += wheelUpgrade.Wheel;
		}
		if(transmissionUpgradeLevel >= 0) {
			Upgrade wheelUpgrade = UpgradeManager.Instance.Upgrades [TiersToUnlock].TransmissionUpgrade [Mathf.Clamp (transmissionUpgradeLevel, 0, UpgradeManager.Instance.Upgrades [TiersToUnlock].TransmissionUpgrade.Count - 1)];
			wheel += wheelUpgrade.Wheel;
		}
		if(wheelUpgradeLevel >= 0) {
			Upgrade wheelUpgrade = UpgradeManager.Instance.Upgrades [TiersToUnlock].WheelUpgrade [Mathf.Clamp (wheelUpgradeLevel, 0, UpgradeManager.Instance.Upgrades [TiersToUnlock].WheelUpgrade.Count - 1)];
			wheel += wheelUpgrade.Wheel;
		}
		if(nitroUpgradeLevel >= 0) {
			Upgrade wheelUpgrade = UpgradeManager.Instance.Upgrades [TiersToUnlock].NitroUpgrade [Mathf.Clamp (nitroUpgradeLevel, 0, UpgradeManager.Instance.Upgrades [TiersToUnlock].NitroUpgrade.Count - 1)];
			wheel += wheelUpgrade.Wheel;
		}
		return wheel;
	}

	/// <summary>
	/// Sets the level used for the WheelUpgrade lists, and saves it on every assignment.
	/// </summary>
	public int WheelUpgradeLevel
	{
		get { return _wheelUpgradeLevel; }
		set {
			_wheelUpgradeLevel = value;
			ES2.Save(_wheelUpgradeLevel, Identifier+"SaveWheelUpgradeLevel");
		}
	}

	/// <summary>
	/// Writes each saved value straight into its backing field, skipping the setters. So nothing is
	/// saved again, Bought does not trigger achievement increments, and a false unlocked flag does
	/// not clear Bought. A missing key leaves the field as it was: the inspector default for the
	/// flags, -1 for the levels. TiersToUnlock is not restored here.
	/// </summary>
	public void Load() {
		if(ES2.Exists (Identifier + "SaveUnlocked")) {
			_unlocked = ES2.Load<bool> (Identifier + "SaveUnlocked");
		}
		if(ES2.Exists (Identifier + "SaveBought")) {
			_bought = ES2.Load<bool> (Identifier + "SaveBought");
		}
		if(ES2.Exists (Identifier + "SaveSpeedUpgradeLevel")) {
			_speedUpgradeLevel = ES2.Load<int> (Identifier + "SaveSpeedUpgradeLevel");
		}
		if(ES2.Exists (Identifier + "SaveAccelerationUpgradeLevel")) {
			_accelerationUpgradeLevel = ES2.Load<int> (Identifier + "SaveAccelerationUpgradeLevel");
		}
		if(ES2.Exists (Identifier + "SaveTransmissionUpgradeLevel")) {
			_transmissionUpgradeLevel = ES2.Load<int> (Identifier + "SaveTransmissionUpgradeLevel");
		}
		if(ES2.Exists (Identifier + "SaveWheelUpgradeLevel")) {
			_wheelUpgradeLevel = ES2.Load<int> (Identifier + "SaveWheelUpgradeLevel");
		}
		if(ES2.Exists (Identifier + "SaveNitroUpgradeLevel")) {
			_nitroUpgradeLevel = ES2.Load<int> (Identifier + "SaveNitroUpgradeLevel");
		}
	}

	/// <summary>
	/// Removes all seven saved keys for this Identifier but leaves the in-memory fields unchanged,
	/// so this object keeps reporting its old state until its properties are set again.
	/// </summary>
	public void Delete() {
		ES2.Delete (Identifier + "SaveUnlocked");
		ES2.Delete (Identifier + "SaveBought");
		ES2.Delete (Identifier + "SaveSpeedUpgradeLevel");
		ES2.Delete (Identifier + "SaveAccelerationUpgradeLevel");
		ES2.Delete (Identifier + "SaveTransmissionUpgradeLevel");
		ES2.Delete (Identifier + "SaveWheelUpgradeLevel");
		ES2.Delete (Identifier + "SaveNitroUpgradeLevel");
	}
}
