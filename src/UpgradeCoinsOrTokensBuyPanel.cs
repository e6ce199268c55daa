/*
 * Singleton panel showing both coin and token prices of an upgrade.
 */
using UnityEngine;

public class UpgradeCoinsOrTokensBuyPanel : SingletonMonoBehaviour<UpgradeCoinsOrTokensBuyPanel>
{
	public UILabel CoinsLabel;

	public UILabel TokensLabel;
}
