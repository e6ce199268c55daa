/*
 * Memberless singleton that exposes its scene object through Instance.
 */
using UnityEngine;

public class GameCoreZDeathLimit : SingletonMonoBehaviour<GameCoreZDeathLimit>
{
}
