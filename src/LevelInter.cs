/*
 * Shows an AdMob interstitial every time this object becomes enabled.
 */
using UnityEngine;

public class LevelInter : MonoBehaviour
{
    void OnEnable()
    {
        AdCallBacks.Instance.ShowAdMobInterstial();
    }
}
