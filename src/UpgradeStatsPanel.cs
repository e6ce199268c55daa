/*
 * Draws five stat bars, each made of four stacked sliders, comparing a vehicle's current stats
 * with a pending upgrade. Values are divided by 100, so a stat of 100 fills a slider to 1.0.
 * SetVehicle first resets every bar to base and max only, then adjusts each stat the upgrade
 * changes.
 */
using UnityEngine;

public class UpgradeStatsPanel : SingletonMonoBehaviour<UpgradeStatsPanel>
{
	public UICarDealerSlider EngineSliderBase;

	public UICarDealerSlider EngineSliderUpgrade;

	public UICarDealerSlider EngineSliderMax;

	public UICarDealerSlider EngineSliderMin;

	public UICarDealerSlider TurboSliderBase;

	public UICarDealerSlider TurboSliderUpgrade;

	public UICarDealerSlider TurboSliderMax;

	public UICarDealerSlider TurboSliderMin;

	public UICarDealerSlider TransmissionSliderBase;

	public UICarDealerSlider TransmissionSliderUpgrade;

	public UICarDealerSlider TransmissionSliderMax;

	public UICarDealerSlider TransmissionSliderMin;

	public UICarDealerSlider WheelSliderBase;

	public UICarDealerSlider WheelSliderUpgrade;

	public UICarDealerSlider WheelSliderMax;

	public UICarDealerSlider WheelSliderMin;

	public UICarDealerSlider NitroSliderBase;

	public UICarDealerSlider NitroSliderUpgrade;

	public UICarDealerSlider NitroSliderMax;

	public UICarDealerSlider NitroSliderMin;

	/// <summary>
	/// Base values come from the vehicle's stat getters with second argument 0, and upgraded values
	/// come from the same getters with 1. Max comes from the vehicle's Max fields, and the Upgrade
	/// and Min sliders start at 0.
	/// </summary>
	public void SetVehicle(VehicleData vehicleData, Upgrade upgrade, TelvevelEnum.eUpgradeType upgradeType)
	{
		this.EngineSliderMax.value = vehicleData.MaxSpeed / 100f;
		this.EngineSliderBase.value = vehicleData.GetSpeed(upgradeType, 0) / 100f;
		this.EngineSliderUpgrade.value = 0f;
		this.EngineSliderMin.value = 0f;
		this.TurboSliderMax.value = vehicleData.MaxAcceleration / 100f;
		this.TurboSliderBase.value = vehicleData.GetAcceleration(upgradeType, 0) / 100f;
		this.TurboSliderUpgrade.value = 0f;
		this.TurboSliderMin.value = 0f;
		this.TransmissionSliderMax.value = vehicleData.MaxTransmission / 100f;
		this.TransmissionSliderBase.value = vehicleData.GetTransmission(upgradeType, 0) / 100f;
		this.TransmissionSliderUpgrade.value = 0f;
		this.TransmissionSliderMin.value = 0f;
		this.WheelSliderMax.value = vehicleData.MaxWheel / 100f;
		this.WheelSliderBase.value = vehicleData.GetWheel(upgradeType, 0) / 100f;
		this.WheelSliderUpgrade.value = 0f;
		this.WheelSliderMin.value = 0f;
		this.NitroSliderMax.value = vehicleData.MaxNitro / 100f;
		this.NitroSliderBase.value = vehicleData.GetNitro(upgradeType, 0) / 100f;
		this.NitroSliderUpgrade.value = 0f;
		this.NitroSliderMin.value = 0f;
		// A null upgrade, at the max stage, leaves only base and max visible.
		if (upgrade == null)
		{
			return;
		}
		// A negative change keeps the old base in the Min slider and lowers Base to the new value,
		// so the lost part stays visible. A positive change draws the new value on the Upgrade
		// slider instead. A change of zero leaves the bar as reset.
		if (upgrade.Speed < 0)
		{
			this.EngineSliderMin.value = this.EngineSliderBase.value;
			this.EngineSliderBase.value = vehicleData.GetSpeed(upgradeType, 1) / 100f;
		}
		else if (upgrade.Speed > 0)
		{
			this.EngineSliderUpgrade.value = vehicleData.GetSpeed(upgradeType, 1) / 100f;
		}
		if (upgrade.Acceleration < 0)
		{
			this.TurboSliderMin.value = this.TurboSliderBase.value;
			this.TurboSliderBase.value = vehicleData.GetAcceleration(upgradeType, 1) / 100f;
		}
		else if (upgrade.Acceleration > 0)
		{
			this.TurboSliderUpgrade.value = vehicleData.GetAcceleration(upgradeType, 1) / 100f;
		}
		if (upgrade.Transmission < 0)
		{
			this.TransmissionSliderMin.value = this.TransmissionSliderBase.value;
			this.TransmissionSliderBase.value = vehicleData.GetTransmission(upgradeType, 1) / 100f;
		}
		else if (upgrade.Transmission > 0)
		{
			this.TransmissionSliderUpgrade.value = vehicleData.GetTransmission(upgradeType, 1) / 100f;
		}
		if (upgrade.Wheel < 0)
		{
			this.WheelSliderMin.value = this.WheelSliderBase.value;
			this.WheelSliderBase.value = vehicleData.GetWheel(upgradeType, 1) / 100f;
		}
		else if (upgrade.Wheel > 0)
		{
			this.WheelSliderUpgrade.value = vehicleData.GetWheel(upgradeType, 1) / 100f;
		}
		if (upgrade.Nitro < 0)
		{
			this.NitroSliderMin.value = this.NitroSliderBase.value;
			this.NitroSliderBase.value = vehicleData.GetNitro(upgradeType, 1) / 100f;
			// Nitro is the last stat handled, so returning here only skips the positive-nitro
			// check.
			return;
		}
		if (upgrade.Nitro > 0)
		{
			this.NitroSliderUpgrade.value = vehicleData.GetNitro(upgradeType, 1) / 100f;
		}
	}
}
