/*
 * Restarts the tutorials: sets help mode, resets tutorial flags 0 to 2 to 0 and loads the Loading
 * scene, with isClick blocking repeat presses.
 */
using UnityEngine;

public class UIPicHelp : MonoBehaviour
{
	private bool isClick = false;
	private void UIHelpTutoriasBtnOnClick()
	{
		if(isClick) return;
		AndroidManger.DisableFeatureView();
		GameManager.HelpMode();
		GameData.SaveShowTutorials(0, 0);
		GameData.SaveShowTutorials(1, 0);
		GameData.SaveShowTutorials(2, 0);
		isClick = true;
		Application.LoadLevel("Loading");
	}
}
