/*
 * Receives payment results from native code on an object that survives scene loads. It passes the
 * third comma-separated field to a callback registered with SetCallback, then clears that callback
 * after one use.
 */
using System;
using UnityEngine;

public class AdPayCallback : MonoBehaviour {

	private Action<string> callback;
	private static AdPayCallback mInstance;
	public static AdPayCallback Instance {
		get {
			return mInstance;
		}
	}
    private void Awake()
    {
		Debug.Log("+++AdPayCallback Awake: ");
        mInstance = this;
        DontDestroyOnLoad(this.gameObject);
    }

	public void handleResult(String result){
		Debug.Log("+++AdPayCallback handleResult: " + result);
		if (!string.IsNullOrEmpty(result)) {
			// For example "1,3,abc" passes "abc". Any first field other than "1" is ignored, and
			// the callback stays armed.
			string[] re = result.Split(',');
			if(re[0].Equals("1"))
			{
				Debug.Log("+++AdPayCallback payid : "+re[1]);
				Debug.Log("+++AdPayCallback payStr : "+re[2]);
				if (null != callback) {
                    callback(re[2]);
                    callback = null;  
                }
			}
		}
	}
	public void SetCallback(Action<string> action){
		callback = action;
	}
}
