/*
 * Wraps the Android ad and payment classes behind a lazily created singleton and forwards game
 * requests to them as static JNI calls. The first access to Instance runs Init. Init loads both
 * Java classes, fetches the current activity and its window, and initializes both native sides
 * with the activity. It then creates the two callback GameObjects and passes their names to native
 * code. Later methods reuse these cached handles: payments turn product strings into indices, the
 * mask view is shown and hidden on the UI thread, and the video icon state kept here is polled by
 * AdVedioCallBack to detect taps.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Adunion4Unity {

    private readonly string AndroidAdClassName = "com.sdkUnity.UnityApiAbsorb";
    private readonly string UnityPlayerName = "com.unity3d.player.UnityPlayer";
    private readonly string AndroidPayClassName = "pay.unity.UnityPayAbsorb";

    private static Adunion4Unity mInstance;

    private AndroidJavaClass mAndroidAdClass;
    private AndroidJavaClass mAndroidPayClass;
    private AndroidJavaObject mAndroidMaskView;
    private AndroidJavaObject mActivity;
    private AndroidJavaObject mWindow;
    private bool isShowMask;
    private bool isShowVideoIcon;

    public string iconName = "";

    public static Adunion4Unity Instance{
        get{
            // Init runs right after creation, so every caller of Instance gets already initialized
            // handles.
            if (mInstance == null) {
                mInstance = new Adunion4Unity();
                mInstance.Init();
            }
            return mInstance;
        }
    }

    void Init(){
        if (mAndroidAdClass == null) {
			mAndroidAdClass = new AndroidJavaClass (AndroidAdClassName);
		}
        if (mAndroidPayClass == null) {
			mAndroidPayClass = new AndroidJavaClass (AndroidPayClassName);
		}
		//初始化mActivity
		if(mActivity==null){
			// The using block disposes only the UnityPlayer class handle; the activity fetched
			// from it is kept in mActivity.
			using (AndroidJavaClass playerClass = new AndroidJavaClass (UnityPlayerName)) {
				mActivity = playerClass.GetStatic<AndroidJavaObject> ("currentActivity");
			}
		}
		if (mAndroidAdClass!=null&&mActivity!=null) {
			mAndroidAdClass.CallStatic("init",mActivity); 
		}
		if (mAndroidPayClass!=null&&mActivity!=null) {
			mAndroidPayClass.CallStatic("onCreate",mActivity); 
		}
		if (mWindow==null&&mActivity!=null) {
			mWindow = mActivity.Call<AndroidJavaObject>("getWindow");
		}
		
		// 设置Native回调Unity的方向名
        GameObject gameObj = new GameObject();
		gameObj.name = "AdVedioCallBack";
        SetHandleName(gameObj.name);
		gameObj.AddComponent<AdVedioCallBack> ();
        GameObject payobj =new GameObject();
        payobj.name = "PayCallback";
        if (mAndroidPayClass != null) 
		{
            mAndroidPayClass.CallStatic("setHandleName", payobj.name);
        }
        payobj.AddComponent<AdPayCallback>();
    }

    void SetHandleName(string name){
        mAndroidAdClass.CallStatic("setHandleName",mActivity, name);
    }

	public void ShowBanner(string position){
        Debug.Log("+++ showBanner: "+position);
	}
	public void CloseBanner(){
	}
	public void ShowFullScreenAd(string type){
	}
	public void AndroidFullAd(string type){
		// A stored RemoveAds of 1 skips full-screen ads. Any other value, including the default 0,
		// lets the request through.
		if (PlayerPrefs.GetInt ("RemoveAds", 0) == 1) {
            Debug.Log ("+++ Full Ad index: "+type+" is Free!");
			return;
		}
            Debug.Log("+++ showFullAd: "+type);
	}
	public void ShowVideoAd(string type){
            Debug.Log("+++ showVideo: "+type);
	}
	public void MoreGame(){
         Debug.Log("+++ show Fake MoreGames");
	}
	public void ExitGame(){
		if (mAndroidAdClass!=null) {
            Debug.Log("+++ ExitGame: ");
			mAndroidAdClass.CallStatic("showExitDialog",mActivity,"Are you sure exit game?"); 
		}
	}
	public void ShowMaskLogo(){
		// The flag keeps repeated calls from queueing more UI-thread work; CloseMaskLogo resets
		// it.
		if (!isShowMask) {
			isShowMask = true;
			// Android views must be changed on the UI thread, so ShowMask is posted through
			// runOnUiThread instead of being called from Unity's thread.
			mActivity.Call("runOnUiThread",new AndroidJavaRunnable(ShowMask));
		}
	}
	void ShowMask(){

		// The view is created in whichever of ShowMask or HideMask runs first.
		if (mAndroidMaskView == null) {
			mAndroidMaskView = new AndroidJavaObject("com.lt.simpleimage.SimpleView",mActivity);
		}
		if (mAndroidMaskView!=null) {
			mAndroidMaskView.Call("Show",mWindow);
		}
	}
	void HideMask(){
		if (mAndroidMaskView == null) {
			mAndroidMaskView = new AndroidJavaObject("com.lt.simpleimage.SimpleView",mActivity);
		}
		if (mAndroidMaskView!=null) {
			mAndroidMaskView.Call("Hide",mWindow);
		}
	}
	public void CloseMaskLogo() {
		if (isShowMask) {
			isShowMask = false;
			mActivity.Call("runOnUiThread",new AndroidJavaRunnable(HideMask));
		}
	}
	public void Pay(int payid){
		if (mAndroidPayClass!=null) {
            Debug.Log("+++ pay id: "+payid);
			mAndroidPayClass.CallStatic("doCharge",payid); 
		}
	}

    public void Pay(int payid, string payStr){
        if (payStr != null)
        {
            // The table is static, so it is built once and shared. Each product string maps to an
            // index from 0 to 6, and doCharge receives that index together with the string.
            if (mProductPayIds == null)
            {
                mProductPayIds = new Dictionary<string, int>(7);
				mProductPayIds.Add("com.unity3d.stickmanchamps.elite.shooter.strikeforce.500coins",0);
				mProductPayIds.Add("com.unity3d.stickmanchamps.elite.shooter.strikeforce.1000coins",1);
				mProductPayIds.Add("com.unity3d.stickmanchamps.elite.shooter.strikeforce.2000coins",2);
				mProductPayIds.Add("com.unity3d.stickmanchamps.elite.shooter.strikeforce.4500coins",3);
				mProductPayIds.Add("com.unity3d.stickmanchamps.elite.shooter.strikeforce.6000coins",4);
				mProductPayIds.Add("com.unity3d.stickmanchamps.elite.shooter.strikeforce.10000coins",5);
				mProductPayIds.Add("com.unity3d.stickmanchamps.elite.shooter.strikeforce.15000coins",6);
            }
            int value;
            // Unknown strings, like null ones, never reach native code; they only log a message.
            if (mProductPayIds.TryGetValue(payStr, out value))
            {
                payid = value;
                if (mAndroidPayClass != null)
                {
                    Debug.Log("+++ pay id: " + payid);
                    mAndroidPayClass.CallStatic("doCharge", payid, payStr);
                }
            }
            else
            {
                payid = -1;
                Debug.Log("+++ Over PayId");
            }
        }
        else
        {
            payid = -1;
            Debug.Log("+++ Over PayId");
        }
    }
    private static Dictionary<string, int> mProductPayIds = null;

    // 显示Android的Toast。
    public void ShowToast(string s){
        Debug.Log("+++Show Tosat："+s);

        mAndroidAdClass.CallStatic("toast", s);
    }
    // 获取远程服务器时间
    public long getFakeServerTime() {
        DateTime UnixTime = new DateTime(1970, 1, 1);
        DateTime curTime = DateTime.Now;
        // Counts whole seconds since the Unix epoch using the device's local clock; for example,
        // exactly one day after it gives 86400.
        long fakeTime = (curTime.Ticks - UnixTime.Ticks) / TimeSpan.TicksPerSecond;
        return fakeTime;
    }
    public void Toast(string msg){
        Debug.Log("+++ Show Toast:"+msg);
        mAndroidAdClass.CallStatic ("showAlertDialog", msg); 
    }
    public void ShowVideoRewardDlg(int gold,int cash){
        // Both amounts are doubled in the message; for example, gold 50 and cash 3 show Gold: 100,
        // Cash: 6.
        string msg = String.Format("Congratulations! Get a double rewards, Gold: {0}, Cash: {1}", gold*2, cash*2);
        Toast(msg);
    }
    public void ShowVideoRewardDlg(){ 
        string msg = "Congratulations, You've got " + AdVedioCallBack.Instance.coinsCount +" coins!";
        Toast(msg);
    }

    //imgName: icon图名称
    //position: "20"单倍领取位置，"21"武器开启位置
    //animation "true"为播放动画
    public void ShowVideoIcon( string imgName, string position, int x, int y, int w, int h, bool animation) {
        // CheckInVideoIconArea and AdVedioCallBack.Update read these fields to decide whether a
        // tap counts and which video to play.
        isShowVideoIcon = true;
        iconName = imgName;
        mAndroidAdClass.CallStatic("showVideoIcon", imgName, position, x, y, w, h, animation);
    }

    public void HiddenVideoIcon(){
        isShowVideoIcon = false;
        iconName = "";
        mAndroidAdClass.CallStatic("hiddenVideoIcon");
    }
	/// <summary>
	/// 显示主菜单的 视频图标
	/// </summary>
	public void ShowVideoIconMainMenu(){
	}

    //显示武器商店的视频图
    public void ShowVideoIconWeaponStore() {
        ShowVideoIcon("weaponreward_icon", "21", 67, -5, 200, 180, true);
    }

	/// <summary>
	/// 显示返回关卡界面时的视频图标
	/// </summary>
	public void  ShowVideoIconLevelMenu(){
		ShowVideoIcon ("doublereward_icon", "20", 95, -25, 300, 270, true);
	}

	/// <summary>
	/// 检测是否点在了视频领取图标上面。
	/// </summary>
	/// <returns><c>true</c>, if in video icon area was checked, <c>false</c> otherwise.</returns>
    public bool CheckInVideoIconArea(){
        // Returns true only when the icon is shown, the first touch has just begun, and the native
        // hit test accepts its position. A held touch counts only in its first frame, so one tap
        // triggers one video.
        if (!isShowVideoIcon) return false;
        if (Input.touchCount > 0) {
			if (Input.GetTouch (0).phase == TouchPhase.Began) {
				float x = Input.GetTouch (0).position.x;
				float y = Input.GetTouch (0).position.y;
                bool r = mAndroidAdClass.CallStatic<bool>("checkVideoIconClick", x, y);
                Debug.Log("+++ CheckInVideoIconArea : x: "+x+" y: "+y+"flag: "+r);
                return r;
			} 
		}
        return false;
    }

    public string dealText(string textIn, GameObject go){
        string displayUGUIText = textIn;
        if (textIn != null) {
            // Turns "x2" into "+200", and "50" into "200" only on an object named no_of_coins. All
            // other text passes through unchanged.
            if (textIn == "x2") {
                displayUGUIText = "+200";
            }
        }
        if (textIn == "50" && go.name == "no_of_coins") {
            displayUGUIText = "200";
        }

        Debug.Log("+++ UGUI-dealText::"+textIn +"::Attach on GameObject:"+go.name);

        return displayUGUIText;
    }
}
