/*
 * During a race, a click moves the player's car to the waypoint nearest its current position. The
 * car is placed 10 units above that waypoint, takes the waypoint's local rotation, and loses all
 * linear and angular velocity. Start caches the waypoints once from the race manager's container,
 * so later changes to that container are not seen.
 */
using UnityEngine;
using System.Collections.Generic;
using RacingGameKit.Events;
using RacingGameKit.Vehicles;

/// <summary>
/// 座標セットの座標で最も近い地点へプレイヤーの車を移動させるスクリプト
/// </summary>
public class GameUIRecoverButton : MonoBehaviour
{
    private GameObject waypointContainer; // 座標セットのGameObject
    private List<Transform> waypoints; // 座標セットの全座標

    private void Start()
    {
        waypointContainer = GameUIMain.Instance.RaceManager.Waypoints;
        GetWaypoints();
    }

    //　座標セットから要素（座標）をすべて抜き取る
    private void GetWaypoints()
    {
        // GetComponentsInChildren also returns the container's own Transform and nested
        // descendants, so the container is skipped below while every deeper child is kept.
        var waypointTransforms = waypointContainer.GetComponentsInChildren<Transform>();
        waypoints = new List<Transform>();
        foreach (var wpt in waypointTransforms)
        {
            if (wpt == waypointContainer.transform) { continue; } // 先頭の座標は飛ばす
            waypoints.Add(wpt);
        }
    }

    /*
     * ボタンをクリックするときの処理
     *
     * プレイ中でない場合は処理を中断して何もしない
     *
     * 座標セットから最も近い座標を見つける
     *
     * プレイヤーの車が2項目の座標に移動し、速度・回転速度をリセットする
     */
    private void OnClick()
    {
        // レースが始まっていなければ何もしない
        if (!GameUIMain.Instance.RaceManager.IsRaceStarted) { return; }

        var player = InGamePlayerSingleton.Instance.gameObject;

        // The starting distance acts as a bound: a waypoint 1e10 units or farther away is never
        // chosen.
        var minDist = 10000000000f;
        float nowDist;
        Transform nearestWaypoint = null;

        // 座標セットから最も近い座標を見つける
        foreach (var waypoint in waypoints)
        {
            nowDist = Vector3.Distance(waypoint.position, player.transform.position);
            // A strict comparison keeps the earliest waypoint in hierarchy order when two
            // distances tie.
            if (nowDist < minDist)
            {
                minDist = nowDist;
                nearestWaypoint = waypoint;
            }
        }

        // プレイヤーの車の座標・回転をリセットして修復
        player.transform.position = nearestWaypoint.position + new Vector3(0, 10, 0);
        player.transform.localEulerAngles = nearestWaypoint.transform.localEulerAngles;
        // Velocity is cleared so the car drops from the raised spot without keeping its earlier
        // momentum.
        player.rigidbody.velocity = Vector3.zero;
        player.rigidbody.angularVelocity = Vector3.zero;
    }
}
