/*
 * Singleton panel whose label shows a coins-only upgrade price.
 */
using UnityEngine;

public class UpgradeCoinsBuyPanel : SingletonMonoBehaviour<UpgradeCoinsBuyPanel>
{
	public UILabel CoinsLabel;
}
