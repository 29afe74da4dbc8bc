/*
 * Holds the app ids, ad network ids, key and link settings as a ScriptableObject asset. Instance
 * loads the asset named Ad_Ids from a Resources folder on first use and caches it, and ShowDebugs
 * switches the ad layer's console logging.
 */
using UnityEngine;
[CreateAssetMenu]
public class Ad_Ids : ScriptableObject
{
    public static Ad_Ids Localinstance;
    [Space(5f)]
    [Header("Ads Ids")]
    [Space(3f)]
    [Header("Ads Manager Settings")]
    [Space(12f)]
    public string AppId;

    [Space(3f)]
    public string AdmobBannerId;
    [Space(3f)]
    public string AdmobInterstitialId;
    [Space(3f)]
    public string AdmobRewardedVideoID;
    [Space(3f)]
    public string unityid;
    [Space(3f)]
    public string heyzappid;
    [Space(3f)]
    [Header("IAP Public Key")]
    [Space(5f)]
    [Space(3f)]
    public string PublicKey;
    [Space(5f)]
    [Space(3f)]
    [Header("More")]
    public string MoreLink;
    [Space(5f)]
    [Header("Custom Settings")]
    [Space(3f)]
    public bool ShowDebugs;
    public static Ad_Ids Instance
    {
        get
        {
            // The as cast yields null if the asset is missing or of another type, and then the
            // load is tried again on the next access.
            if (Localinstance == null)
                Localinstance = Resources.Load("Ad_Ids") as Ad_Ids;
            return Localinstance;
        }
    }
}
