/*
 * Keeps one persistent instance that looks up the current Android activity through the Unity
 * player class, makes start-up calls on it, and quits the app when Escape is pressed. Awake runs
 * the singleton check before any Java call, so a duplicate copy is destroyed without repeating
 * those calls.
 */
using UnityEngine;
using System;

public class AndroidManger1 :MonoBehaviour
{
	public static AndroidJavaClass jc;
	public static AndroidJavaObject currentActivity;

	/// <summary>
	/// The first instance to run Awake claims this slot, and every later copy destroys its own
	/// GameObject.
	/// </summary>
	public static AndroidManger1 AndroidMangerScript = null;
	public static System.Boolean isSigin = false;
	private int flag;
	
	void Awake ()
	{
		if (AndroidMangerScript == null) 
		{
			AndroidMangerScript = this;
			DontDestroyOnLoad (this);
		} 
		else 
		{
			Destroy (this.gameObject);
			// Returning here stops the duplicate from reaching the activity lookup below.
			return;
		}

		jc = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
		currentActivity = jc.GetStatic<AndroidJavaObject> ("currentActivity");
		InitDefault();
		
		currentActivity.Call("internalHideFullScreen");
		currentActivity.Call("internalHideFakeLoading");
	}
	
	/// <summary>
	/// Entries pair by position with iapCoins, so the first SKU goes with 5000.
	/// </summary>
	private static string[] SKU_ID = {"riptideracing_199","riptideracing_499","riptideracing_999","riptideracing_1999",
							"riptideracing_4999","riptideracing_9999"
							};
	private static int[] iapCoins = {5000,13000,30000,62500,175000,400000 };
	
	
	private void InitDefault()
	{
		currentActivity.Call("InitDefault");
	}

	void Update ()
	{
		if (Input.GetKeyDown (KeyCode.Escape)) {
			Application.Quit ();		
		}
	}
}
