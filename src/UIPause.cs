/*
 * Each time the pause menu is enabled in an online game, it hides restart and setting and moves
 * resume into their place.
 */
using UnityEngine;

public class UIPause : MonoBehaviour
{
	public GameObject UIExitButton;
	public GameObject UIRestart;
	public GameObject UIResume;
	public GameObject UISetting;
	void OnEnable()
	{
		if(GameMode.GetCurrentGameMode() == GameMode.GAMEMODE.ONLINE){
			UIRestart.SetActiveRecursively(false);
			UISetting.SetActiveRecursively(false);
			UIResume.transform.localPosition = new Vector3(0, -0.305F, 2);
		}
	}
}
