/*
 * Caches the GameCoreVehicleParent on the same object for the HUD and the touch boost to read.
 */
using UnityEngine;

public class InGamePlayerSingleton : SingletonMonoBehaviour<InGamePlayerSingleton>
{
    [HideInInspector]
    public GameCoreVehicleParent VehicleParent;
    
    void Awake()
    {
        VehicleParent = GetComponent<GameCoreVehicleParent>();
    }
}
