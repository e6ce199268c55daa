using UnityEngine;
using System.Collections.Generic;

//Save the values of an upgrade
[System.Serializable]
public class Upgrade
{
    //Get and set the value of the engine for this upgrade
    public int Speed;
    //Get and set the value of the acceleration for this upgrade
    public int Acceleration;
    //Get and set the value of the transmission for this upgrade
    public int Transmission;
    //Get and set the value of the wheels for this upgrade
    public int Wheel;
    //Get and set the value of the nitro for this upgrade
    public int Nitro;

    //Get and set the value of the engine for this upgrade in real 0 to 100
    public int RealSpeed;
    //Get and set the value of the acceleration for this upgrade in real 0 to 100
    public int RealAcceleration;
    //Get and set the value of the transmission for this upgrade in real 0 to 100
    public int RealTransmission;
    //Get and set the value of the wheels for this upgrade in real 0 to 100
    public int RealWheel;
    //Get and set the value of the nitro for this upgrade in real 0 to 100
    public int RealNitro;

    //Get and set the price of this upgrade
    public int PricePercentage;
    //Get the price of this upgrade
    public int PriceInTokens;
}

//Save the values of all upgrades for a vehicle
[System.Serializable]
public class UpgradeSet
{
    //Get the visibility, hide the set or show the set
    public TelvevelEnum.eVisibilityState Visibility;

    //Save all the values for the engine
    [SerializeField]
    public List<Upgrade> EngineUpgrade = new List<Upgrade>();
    //Save all the values for the turbo
    [SerializeField]
    public List<Upgrade> TurboUpgrade = new List<Upgrade>();
    //Save all the values for the transmission
    [SerializeField]
    public List<Upgrade> TransmissionUpgrade = new List<Upgrade>();
    //Save all the values for the wheels
    [SerializeField]
    public List<Upgrade> WheelUpgrade = new List<Upgrade>();
    //Save all the values for the nitro
    [SerializeField]
    public List<Upgrade> NitroUpgrade = new List<Upgrade>();
}

/// <summary>
/// The tiered upgrade tables for each vehicle, edited in the inspector.
/// </summary>
[System.Serializable]
public class UpgradeManager : SingletonMonoBehaviour<UpgradeManager>
{
    [SerializeField]
    //Save all the upgrades
    public List<UpgradeSet> Upgrades = new List<UpgradeSet>();

	/// <summary>
	/// Kept across scene loads so that one instance holds the tables.
	/// </summary>
	void Start()
    {
        DontDestroyOnLoad(this);
    }
}
