/*
 * Initializes Unity Ads one second after start and plays rewarded ads, telling the caller whether
 * the ad finished.
 */
using UnityEngine;
using UnityEngine.Advertisements;



public class UnityAdsManager : Singleton<UnityAdsManager>
{

    const string ADS_ID = "YOUR_UNITY_ADS_GAME_ID";

    public void ShowUnityAd(System.Action<bool> adResultCallback)
    {
        ShowOptions options = new ShowOptions();
        options.resultCallback = delegate (ShowResult result)
        {
            // Skipped and failed results both report false.
            adResultCallback(result == ShowResult.Finished);
        };

        Advertisement.Show(options: options);
    }

    public bool p_isReady { get { return Advertisement.IsReady(); } }
    public bool p_isInitialized { get { return Advertisement.isInitialized; } }

    private void Start()
    {

        Invoke("InitializeUnityAds", 1);
    }

    public void InitializeUnityAds()
    {
        // On unsupported platforms nothing initializes, leaving p_isReady false for AdAdapter's
        // continue checks.
        if (!Advertisement.isSupported)
        {
            Debug.Log("Platform not supported");
        }
        else if (!p_isInitialized)
            Advertisement.Initialize(ADS_ID, Debug.isDebugBuild);
        Debug.Log("UNITYADS :" + p_isInitialized + " : " + p_isReady);
    }

}
