/*
 * Asks AdManager on start to fetch and show an interstitial with an empty placement.
 */
using UnityEngine;

public class FetchAndShow : MonoBehaviour {

    void Start()
    {
        AdManager.Instance.FetchAndShowInterstitial(string.Empty);
    }
}
