/*
 * On Start, fetches the current Android activity through UnityPlayer, calls its signIn method and
 * shows the returned int in the GUIText, or a fixed string when no activity exists.
 */
using UnityEngine;

public class Test111 : MonoBehaviour {

	AndroidJavaClass jc;
	AndroidJavaObject current;
	void Start () {
		jc = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
		current = jc.GetStatic<AndroidJavaObject> ("currentActivity");
		if (current == null) {
						guiText.text="123455677888";
		} else {
			guiText.text=current.Call<int>("signIn").ToString();
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
