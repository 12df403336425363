/*
 * Switches the event selection screen between the event list and the series list, each built from
 * a Resources prefab at z 2, and swaps the flag texture to match. Start builds the list for
 * Messenger's current state and shows the total of missing grade points. Later EnterState calls
 * destroy the other list before making the new one, and any other state destroys this screen and
 * both lists.
 */
using UnityEngine;

public class UISelectEventControl : EventState
{
	private GameObject			UISelectEventLevelRoot;
	public  GameObject    		UISelectEventFlag;
	
	private GameObject			UISelectSeriesLevelRoot;
	
	public 	Texture2D			UISelectEventFlagTexture1;
	public 	Texture2D			UISelectEventFlagTexture2;
	
	public  GameObject			UISelectEventProp11;
	public	SimplifyShowNum 	UIShowAllCpNumShow;	
	
	/// <summary>
	/// For each topic it walks level indices below careerModeLevel[topic] and adds 3 minus any
	/// grade under 3; grades 1 and 3 add 2 and 0, and the total shows as "2k".
	/// </summary>
	private void ShowAllCp()
	{
		int cp = 0;
		for(int topic = 0; topic < GameManager.CARRER_MAX_TOPIC; topic++){
			for(int index = 0; index < GameManager.careerModeLevel[topic]; index++){
				if(GameData.ReadLevelGetGrade(topic, index) < 3){
					cp += 3 - GameData.ReadLevelGetGrade(topic, index);
				}
			}
		}
		
		UIShowAllCpNumShow.show(cp.ToString() + 'k', 8, SimplifyShowNum.NumberAlignment.Left);
	}
	public override void EnterState (ScenceState state)
	{
		switch(state)
		{
			case ScenceState.SELECT_EVENT_STATE:
				
				DestoryGameObject(UISelectSeriesLevelRoot);
				UISelectEventLevelRoot =  Instantiate(Resources.Load("UISelectEventLevelRoot"),new Vector3(0, 0, 2) , Quaternion.identity) as GameObject;
				UISelectEventFlag.guiTexture.texture = UISelectEventFlagTexture1;
				break;
			case ScenceState.SELECT_SERIES_STATE:
				DestoryGameObject(UISelectEventLevelRoot);
				UISelectSeriesLevelRoot =  Instantiate(Resources.Load("UISelectSeriesLevelRoot"),new Vector3(0, 0, 2) , Quaternion.identity) as GameObject;
				UISelectEventFlag.guiTexture.texture = UISelectEventFlagTexture2;
				break;
			default:
				DestoryGameObject(gameObject);
				DestoryGameObject(UISelectSeriesLevelRoot);
				DestoryGameObject(UISelectEventLevelRoot);
				break;
		}
	}

	/// <summary>
	/// Skips null; Unity carries out Destroy at the end of the frame.
	/// </summary>
	void DestoryGameObject(GameObject obj)
	{
		if(obj != null)
		{
			Destroy(obj);
			obj = null;
		}
	}
	
	void OnEnable()
	{
		Messenger.AddListener(this);
	}
	void OnDisable()
	{
		Messenger.RemoveListener(this);
	} 
	// Use this for initialization
	void Start()
	{
		if(Messenger.GetCurrentState() == ScenceState.SELECT_EVENT_STATE)
		{
			UISelectEventLevelRoot =  Instantiate(Resources.Load("UISelectEventLevelRoot"),new Vector3(0, 0, 2) , Quaternion.identity) as GameObject;
			UISelectEventFlag.guiTexture.texture = UISelectEventFlagTexture1;
		}
		else
		{
			UISelectSeriesLevelRoot =  Instantiate(Resources.Load("UISelectSeriesLevelRoot"),new Vector3(0, 0, 2) , Quaternion.identity) as GameObject;
			UISelectEventFlag.guiTexture.texture = UISelectEventFlagTexture2;
		}
		ShowAllCp();
	}

	// Update is called once per frame
	void Update()
	{
	}
}
