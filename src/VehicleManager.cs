using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Holds every car and the identifier of the one the player drives, and survives scene loads.
/// </summary>
public class VehicleManager : SingletonMonoBehaviour<VehicleManager>
{
    [SerializeField]
    public List<VehicleData> Vehicles = new List<VehicleData>();

    //Identifier of the car the player drives
    public string CurrentVehicleIdentifier;

    //Get the data of the car the player drives, null if no car has that identifier
    public VehicleData CurrentVehicle
    {
        get { return Vehicles.Find(p => p.Identifier == CurrentVehicleIdentifier); }
    }

    void Start()
    {
        DontDestroyOnLoad(this);
    }

    /// <summary>
    /// Reads every car's saved progress.
    /// </summary>
    public static void Load()
    {
        foreach (VehicleData vehicle in Instance.Vehicles)
        {
            vehicle.Load();
        }
    }

    /// <summary>
    /// Removes every car's saved keys; the values in memory stay until the next Load.
    /// </summary>
    public static void DeleteAll()
    {
        foreach (VehicleData vehicle in Instance.Vehicles)
        {
            vehicle.Delete();
        }
    }
}
