/*
 * Buys the focused upgrade with coins once the player confirms a popup. The price, the name and
 * the target vehicle all come from the static state that UpgradeButton.Focus left behind. If the
 * player lacks coins, a second popup offers the shop.
 */
using UnityEngine;

public class UpgradeBuyForCoinsButton : MonoBehaviour
{
	private void OnClick()
	{
		UIConfirmationPopup confirmationPopup = PopupManager.CreateConfirmationPopup("Do you want to upgrade your car with\n" + UpgradeButton.CurrentUpgradeName + " ?");

		confirmationPopup.OnConfirm += () =>
			{
				// An exact balance is enough, since the check is greater-or-equal.
				if (RunTimeData.Instance.Coins >= UpgradeButton.CurrentPriceInCoins)
				{
					RunTimeData.Instance.Coins -= UpgradeButton.CurrentPriceInCoins;
					switch (UpgradeButton.CurrentUpgradeButton.UpgradeType)
					{
					case TelvevelEnum.eUpgradeType.ENGINE:
						UpgradeButton.CurrentUpgradeButton.VehicleData.SpeedUpgradeLevel++;
						break;
					case TelvevelEnum.eUpgradeType.NITRO:
						UpgradeButton.CurrentUpgradeButton.VehicleData.NitroUpgradeLevel++;
						break;
					case TelvevelEnum.eUpgradeType.TRANSMISSION:
						UpgradeButton.CurrentUpgradeButton.VehicleData.TransmissionUpgradeLevel++;
						break;
					case TelvevelEnum.eUpgradeType.TURBO:
						UpgradeButton.CurrentUpgradeButton.VehicleData.AccelerationUpgradeLevel++;
						break;
					case TelvevelEnum.eUpgradeType.WHEEL:
						UpgradeButton.CurrentUpgradeButton.VehicleData.WheelUpgradeLevel++;
						break;
					}
					// Forced refresh: moves the label, stats and price on to the next stage, or to
					// Max.
					UpgradeButton.CurrentUpgradeButton.Focus(true);
					UpgradeButton.CheckAchievements();
					ES8.Synchronize();
				}
				else
				{
					UIConfirmationPopup shopPopup = PopupManager.CreateConfirmationPopup("Do you want to visit the shop to get more coins ?");

					shopPopup.OnConfirm += () =>
					{
						// The upgrade screen is destroyed before the plus button's OnClick is
						// triggered by message.
						Destroy(UpgradeAccessor.Instance.gameObject);
						PlusButtonAccessor.Instance.gameObject.SendMessage("OnClick");
                    };
				}				
			};
	}
}
