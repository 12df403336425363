using UnityEngine;

/**
 *  Description : 2d坦克大战游戏 倒计时处理
 **/

public class CountDown : MonoBehaviour
{

    /// <summary>
    /// Clock shows these in order: third, Two, one, then GO.
    /// </summary>
    public Texture2D  third;
	//第二个GUItexture
	public Texture2D   Two;
	//第三个GUItexture
	public Texture2D   one;
	//第四个GUItexture
	public Texture2D   GO;
	//设置倒计时计数变量
	private int countDown= 1;

	// Use this for initialization
	void Start () {
	
	}
	
	/**
	 * 播放动画
	 * */
	public void PlayAnimation()
	{
		//重置倒计时
		countDown= 3 ;
		//播放动画
		animation.Play();
	}
	
	/**
	 * 结束动画
	 * */
	public void  StopAnimation()
	{
		//动画停止
	    animation.Stop();
		//隐藏此GUItexture
		if (guiTexture) {
			guiTexture.enabled =false;
		}
	}
	
	/**
	 * 倒计时的核心过程
	 * 此方法放在Animation中 作为Animation中的Event被调用
	 * */
	private void Clock()
	{
			// Called once per animation event after PlayAnimation sets countDown to 3. Four calls
			// show the pictures, then -1 and -2 both hide the picture and start play, and later
			// calls fall to default.
			switch (countDown) {
				case 3:
				    //如果GUItexture 不为空
					if (guiTexture) {
						//将GUItexture设置为显示
						guiTexture.enabled= true;
					}
			        //更换GUItexture背景图片
					guiTexture.texture= third;
					break;
				case 2:
			        //更换GUItexture背景图片
					guiTexture.texture= Two;
					break ;
				case 1:
				    //更换GUItexture背景图片
					guiTexture.texture= one;
					break ;
				case 0:
				    //更换GUItexture背景图片
					guiTexture.texture= GO;
					break ;
				case -2:
				    //隐藏GUItexture
					hide();
					//设置游戏进行进入游戏进行时状态
					GameState .SetCurrentState( GameState.State .GAME_PlAY_STATE );
					break ;
				case -1:
				    //隐藏GUItexture
					hide();
					//设置游戏进行进入游戏进行时状态
					GameState .SetCurrentState( GameState.State .GAME_PlAY_STATE );
					break ;
				default:
					break ;
			}
        
	        //倒计时计数变量countDown每次自减
			countDown--;
	}
	
	/// <summary>
	/// Hides only; the counter is reset by PlayAnimation.
	/// </summary>
	public void hide()
	{
		if (guiTexture) {
			guiTexture.enabled =false;
		}
	}
}
