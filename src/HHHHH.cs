/*
 * Draws a button that calls getNumber on the current Android activity and shows the returned
 * integer in this object's GUIText.
 */
using UnityEngine;

public class HHHHH : MonoBehaviour {
	AndroidJavaClass jc;
	AndroidJavaObject currentActivity;
	
	// Use this for initialization
	void Start ()
	{
		
		jc = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
		currentActivity = jc.GetStatic<AndroidJavaObject> ("currentActivity");
		
	}
	
	void OnGUI ()
	{
		if (GUI.Button (new Rect (30, 30, 100, 40), "CLICK ME")) 
		{
			guiText.text = currentActivity.Call<int> ("getNumber").ToString ();
		}
	}

}
