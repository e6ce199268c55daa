/*
 * Starts an interstitial fetch for every placement when this object starts.
 */
using UnityEngine;

public class Fetch : MonoBehaviour {

    void Start()
    {
        AdManager.Instance.FetchInterstitial();
    }
}
