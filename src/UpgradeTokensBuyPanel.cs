/*
 * Singleton panel whose label shows a tokens-only upgrade price.
 */
using UnityEngine;

public class UpgradeTokensBuyPanel : SingletonMonoBehaviour<UpgradeTokensBuyPanel>
{
	public UILabel TokensLabel;
}
