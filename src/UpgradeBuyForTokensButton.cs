/*
 * Token counterpart of the coin buy button. It deducts CurrentPriceInTokens after confirmation and
 * raises the level of the focused button's type. It then refreshes the button and counts
 * achievements, or offers the shop when tokens are short.
 */
using UnityEngine;

public class UpgradeBuyForTokensButton : MonoBehaviour
{
	private void OnClick()
	{
		UIConfirmationPopup confirmationPopup = PopupManager.CreateConfirmationPopup("Do you want to upgrade your car with\n" + UpgradeButton.CurrentUpgradeName + " ?");

		// Cancelling does nothing; the popup is simply dismissed.
		confirmationPopup.OnCancel += () =>
		{
		};

		confirmationPopup.OnConfirm += () =>
		{
			// Equal balance passes; the price is whatever the last focus stored in
			// CurrentPriceInTokens.
			if (RunTimeData.Instance.Tokens >= UpgradeButton.CurrentPriceInTokens)
			{
				RunTimeData.Instance.Tokens -= UpgradeButton.CurrentPriceInTokens;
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
				// Force is needed because the button is still focused.
				UpgradeButton.CurrentUpgradeButton.Focus(true);
				UpgradeButton.CheckAchievements();
			}
			else
			{
				UIConfirmationPopup shopPopup = PopupManager.CreateConfirmationPopup("Do you want to visit the shop to get more tokens ?");
				
				shopPopup.OnConfirm += () =>
				{
					Destroy(UpgradeAccessor.Instance.gameObject);
					PlusButtonAccessor.Instance.gameObject.SendMessage("OnClick");
				};
			}
		};
	}
}
