using UnityEngine;

/// <summary>
/// The plus button beside the wallet; a click on its object opens the shop.
/// </summary>
public class PlusButtonAccessor : SingletonMonoBehaviour<PlusButtonAccessor>
{
}
