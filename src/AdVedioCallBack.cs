/*
 * Links reward-video and full-screen ad requests to the Adunion4Unity bridge and runs whatever
 * must happen after them. Each frame, Update does two jobs: an idle timer shows a full ad after
 * five seconds without touches, and it polls the bridge's video icon so a tap plays a video and
 * arms ExtraCallBack. When native code reports a result of 1 through handleResult, the armed
 * callback runs once and is cleared. The bridge's Init creates this component, and
 * DontDestroyOnLoad keeps it alive across scenes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AdVedioCallBack : MonoBehaviour {

	private System.Action callback;
	private static AdVedioCallBack mInstance;
	public static AdVedioCallBack Instance {
		get {
			return mInstance;
		}
	}
    public enum VideoType{ videodoublecoins, videoresume, InGamewatchvideo ,dailyrewardvideo,MainMenuwatchvideo};
    /// <summary>
    /// Static and shared by all callers, so set it before calling ShowVideoByType.
    /// </summary>
    public static VideoType type = VideoType.videodoublecoins;

    public void ShowVideoByType()
    {
        // Starts at "22", so only videoresume ("23") and MainMenuwatchvideo ("26") change it; the
        // other three types keep "22".
        string index = "22";
        if (type == VideoType.videodoublecoins)
        {
            index = "22";
        }
        if (type == VideoType.videoresume)
        {
            index = "23";
        }
        if (type == VideoType.InGamewatchvideo)
        {
            index = "22";
        }
        if (type == VideoType.dailyrewardvideo)
        {
            index = "22";
        }
        if (type == VideoType.MainMenuwatchvideo)
        {
            index = "26";
        }
        Adunion4Unity.Instance.ShowVideoAd(index);
    }
    private void Awake()
    {
		Debug.Log("+++AdVedioCallBack Awake: ");
        mInstance = this;
        DontDestroyOnLoad(this.gameObject);
    }

	public void handleResult(string result){
		Debug.Log("+++AdVedioCallBack handleResult: " + result);
		if (!string.IsNullOrEmpty(result)) {
			int re = int.Parse(result);
			// Only a value of 1 fires the callback. Clearing it afterwards means a second success
			// report does nothing until SetCallback is called again.
			if(re==1)
			{
				Debug.Log("+++AdVedioCallBack");
                if (null != callback) {
                    callback();
                    callback = null;  
                }
			}
		}
	}
	public void SetCallback(System.Action action){
		callback = action;
	}

    IEnumerator delayNomal(string index)
    {
        Debug.Log("+++ Ready To Show Nomal Delay");
        yield return new WaitForSeconds(normalDelay);
        Adunion4Unity.Instance.AndroidFullAd(index);
    }
    IEnumerator delayStart()
    {
        Debug.Log("+++ Ready To Show Start Delay");
		yield return new WaitForSeconds(overDelay);
       	Adunion4Unity.Instance.AndroidFullAd("10");
        Adunion4Unity.Instance.ShowVideoIconMainMenu();
    }

    private float normalDelay = 0.2f;
    private float overDelay = 0.3f;

    public void showDelayFull(string index) {
        // The string form of StartCoroutine finds the coroutine by name, so these strings must
        // match the method names delayNomal and delayStart.
        StartCoroutine("delayNomal", index);
    }

    public void showDelayStart() {
        StartCoroutine("delayStart");
    }

    private bool isPause = false;
    private float timeAtPauseStart = 0f;
    public void stratPauseTimer() {
        Debug.Log("+++ PauseAd Timer Started!");
        // Time.realtimeSinceStartup is not affected by Time.timeScale, so the countdown keeps
        // running even when game time is scaled or stopped.
        timeAtPauseStart = Time.realtimeSinceStartup;
        isPause = true;
    }

    public void stopPauseTimer() {
        Debug.Log("+++ PauseAd Timer Stoped!");
        isPause = false;
    }

    public int coinsCount = 200;

    //extra call back
    public void ExtraCallBack () {
        // Adds coinsCount to the saved total; for example, 350 saved becomes 550 with the default
        // of 200.
        PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins",0)+coinsCount);
        MainMenu.Instance.LoadCoinsVisuals();
        Adunion4Unity.Instance.ShowVideoRewardDlg();
    }

    void Update () {
        //定时器巡检，注意在update里面操作时间
        if (isPause && Time.realtimeSinceStartup - timeAtPauseStart > 5 ) {
            isPause = false;
            //全屏中插
            Adunion4Unity.Instance.AndroidFullAd("11");
        }

        // Any touch restarts the five-second window, so the ad appears only after five full
        // seconds with no touches.
        if (isPause && Input.touchCount > 0) {
            Debug.Log("+++ PauseAd Timer Restarted!");
            timeAtPauseStart = Time.realtimeSinceStartup;
        }

        // A tap on the shown icon picks the video index by icon name and arms ExtraCallBack, so
        // coins are granted only after native code reports success.
        if (Adunion4Unity.Instance.CheckInVideoIconArea()) {
            if (Adunion4Unity.Instance.iconName.Equals("doublereward_icon")) {
                Adunion4Unity.Instance.ShowVideoAd("20");
            } else {
                Adunion4Unity.Instance.ShowVideoAd("21");
            }
			//set back call
			SetCallback(ExtraCallBack);
        }
    } 
}
