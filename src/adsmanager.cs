using UnityEngine;

/// <summary>
/// Shows the menu's reward videos through AdVedioCallBack and pays the reward of the video type
/// that MainMenu set, once the ad SDK reports the video watched.
/// </summary>
public class adsmanager
{
    private static adsmanager mInstance;

    public static adsmanager Instance
    {
        get
        {
            if (mInstance == null)
            {
                mInstance = new adsmanager();
            }
            return mInstance;
        }
    }

    /// <summary>
    /// A reward video can be shown once Adunion4Unity has set up the ad SDK and its AdVedioCallBack.
    /// </summary>
    public bool isrewardedVideoAvailable()
    {
        return AdVedioCallBack.Instance != null;
    }

    public void showVideo()
    {
        Debug.Log("+++ adsmanager showVideo: " + AdVedioCallBack.type);
        // Adunion4Unity makes AdVedioCallBack on its first use, so it is asked for first.
        Adunion4Unity sdk = Adunion4Unity.Instance;
        if (AdVedioCallBack.type == AdVedioCallBack.VideoType.MainMenuwatchvideo)
        {
            AdVedioCallBack.Instance.SetCallback(MainMenu.Instance.Rewardcoins);
        }
        else if (AdVedioCallBack.type == AdVedioCallBack.VideoType.dailyrewardvideo)
        {
            AdVedioCallBack.Instance.SetCallback(MainMenu.Instance.rewarddailycoins);
        }
        AdVedioCallBack.Instance.ShowVideoByType();
    }
}
