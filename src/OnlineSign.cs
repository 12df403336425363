/*
 * A sign-in button that listens on OnlineMessager only while enabled. A click asks the activity to
 * sign in or out, and the texture changes when the matching callback arrives.
 */
using UnityEngine;

public class OnlineSign : OnlineEvent {
	
	public Texture2D SiginInTexture;
	public Texture2D SiginOutTexture;
	
	public GameObject SiginTextObject;
	
	void OnEnable()
	{
		OnlineMessager.AddListener(this);
	}
	
	void OnDisable ()
	{
		OnlineMessager.RemoveListener(this);
	}
	
	//按钮按下事件处理函数
	private void UIsiginBtnOnClick()
	{
		// A click never changes isSigin itself; only the OnSignIn and OnSignOut callbacks do.
		if(AndroidManger.isSigin)
		{
			//关闭登陆动作
			AndroidManger.currentActivity.Call("signOut");
		}
		else
		{
			//启动登录动作
			AndroidManger.DisableFeatureView();
			AndroidManger.currentActivity.Call("signIn");
		}
	}
	
	public override void  OnSignIn ()
	{
		AndroidManger.isSigin = true;
		// When signed in, the button shows the sign-out texture.
		SiginTextObject.guiTexture.texture = SiginOutTexture;
	}
	
	public override void  OnSignOut ()
	{
		AndroidManger.isSigin = false;
		SiginTextObject.guiTexture.texture = SiginInTexture;
	}
	
	void Start () {
		if(AndroidManger.isSigin)
		{
			// Calling the handlers also writes isSigin back with the value it already has.
			OnSignIn();
		}
		else
		{
			OnSignOut();
		}
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
