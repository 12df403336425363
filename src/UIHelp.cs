/*
 * Runs a step-by-step tutorial. Update checks the current step's condition and starts the SetState
 * coroutine, which hides the old tip, waits, shows the next tip and then records currentState.
 * transitionRequested stops repeat starts during that wait, and startTime anchors each step's
 * timeout.
 */
using UnityEngine;
using System.Collections;

public class UIHelp : MonoBehaviour {

	private UserInputControl UserInputControlScript;
	public GameObject[] TipsGameObject;
	float steerAtEntry;
	bool transitionRequested;
	float startTime;
	/// <summary>
	/// -1 means no tip is shown yet, so the first SetState call hides nothing.
	/// </summary>
	int currentState = -1;


	void Start () {
		currentState = -1;
		UserInputControlScript = GameObject.Find("UserInputControl").GetComponent<UserInputControl>();
		for(int i=0;i<TipsGameObject.GetLength(0);i++)
		{
			TipsGameObject[i].SetActiveRecursively(false);
		}
		steerAtEntry = 0;
		StartCoroutine(SetState(0,1));
		GameData.SaveControlType(0);

	}

	IEnumerator SetState(int state, int time)
	{
		//退出上一个状态
		if(currentState>-1)
		{
			// The old tip is hidden before the delay, so no tip shows during the wait.
			TipsGameObject[currentState].SetActiveRecursively(false);
		}

		yield return new WaitForSeconds(time);
		// startTime is taken after the wait, so each timeout counts from when the new tip appears.
		startTime = Time.time;

		switch(state)
		{
			case 0:
			
				transitionRequested = false;
				TipsGameObject[0].SetActiveRecursively(true);
				
				break;
			
			case 1:
			
				transitionRequested = false;
				TipsGameObject[1].SetActiveRecursively(true);
				// Step 1 in Update compares against this value to require a turn the other way.
				steerAtEntry = UserInputControlScript.MotoSteer;
				break;
			
			case 2:
			
				transitionRequested = false;
				TipsGameObject[1].SetActiveRecursively(false);
				TipsGameObject[2].SetActiveRecursively(true);
				break;
			
			case 3:
			
				transitionRequested = false;
				TipsGameObject[2].SetActiveRecursively(false);
				TipsGameObject[3].SetActiveRecursively(true);
				break;
			
			case 4:
			
				transitionRequested = false;
				TipsGameObject[3].SetActiveRecursively(false);
				TipsGameObject[4].SetActiveRecursively(true);

				break;
			
			case 5:
			
				transitionRequested = false;
				TipsGameObject[4].SetActiveRecursively(false);
				break;
			
			case 6:
			
				transitionRequested = false;
				TipsGameObject[5].SetActiveRecursively(false);
				TipsGameObject[6].SetActiveRecursively(true);
				break;
		}
		// currentState changes only after the wait, so Update keeps polling the old step while
		// transitionRequested blocks duplicates.
		currentState = state;

	}
	
	void Update () {
		switch(currentState)
		{
			case 0:
				
				//检测加载从0计时两秒后执行
				if(Input.touchCount>0 || Time.time - startTime > 2)
				{
					if(!transitionRequested)
					{
						transitionRequested = true;
						StartCoroutine(SetState(1,2));
					}
				}
				break;

			case 1:

				// With a steer of 0.5 at entry, the player must go below -0.2. With 0 or less, the
				// player must go above 0.2. The next tip then appears 3 seconds later.
				if(steerAtEntry>0)
				{
					if(UserInputControlScript.MotoSteer < -0.2f && !transitionRequested)
					{
						transitionRequested = true;
						StartCoroutine(SetState(2,3));
					}
				}
				else
				{
					if(UserInputControlScript.MotoSteer > 0.2f && !transitionRequested)
					{
						transitionRequested = true;
						StartCoroutine(SetState(2,3));
					}
					
				}
				break;
	
			case 2:
			
				if(Input.touchCount>0 || Time.time - startTime > 2)
				{
					if(!transitionRequested)
					{
						transitionRequested = true;
						StartCoroutine(SetState(3,2));
					}
				}
				break;
	
			case 3:
			
				if(UserInputControlScript.BrakeKey && !transitionRequested)
				{
					transitionRequested = true;
					StartCoroutine(SetState(4,2));
				}
				
				break;
	
			case 4:
			
				// This step moves on to step 6 after a 2-second delay.
				if(UserInputControlScript.OpenNitro && !transitionRequested)
				{
					transitionRequested = true;
					StartCoroutine(SetState(6,2));
				}

				break;
	
			case 5:
			
				//检验摩托艇高度进入到浮起状态执行状态6.执行下一个状态时间为0
				if(GameManager.AllPlayer[0].motorBoatControlScripts.GetPlayerHeight()>6 && !transitionRequested)
				{
					// Game time nearly stops while tip 3 shows. A two-finger touch restores full
					// speed and restarts the 10-second count toward step 6.
					Time.timeScale = 0.000001f;
					TipsGameObject[3].SetActiveRecursively(true);
					transitionRequested = true;
					startTime = Time.time;
				}

				if(Input.touchCount>1 && transitionRequested)
				{
					TipsGameObject[3].SetActiveRecursively(false);
					startTime = Time.time;
					Time.timeScale = 1;
				}

				if(Time.time - startTime > 10 && transitionRequested)
				{
					StartCoroutine(SetState(6,0));
				}
				break;
	
			case 6:
			
				if(Time.time - startTime > 3 || Input.touchCount>0)
				{
					// On a touch, or 3 seconds after the last tip appears, this saves the tutorial
					// flag, sets the main state and next scene, and loads the Loading scene.
					GameData.SaveShowTutorials(0,1);
					GameManager.mainState = (int)MainScenceManger.MAIN_STATE.MAIN;
					GameManager.nextScence = "MainScene";
					Application.LoadLevel("Loading");

				}
				break;
	
		}
	}
}
