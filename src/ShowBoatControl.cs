/*
 * Shows the boat picked by GameData.ReadSelectMotor as a child of this object. It is loaded from
 * Resources once and cached in GameManager.MotorShow, so later visits reuse it. Started in
 * SHOW_BOAT_STATE, it plays the camera animation and waits 1.5 seconds before showing the tips and
 * the boat; otherwise it hides the tips and shows the boat at once. Any state entry heard through
 * Messenger other than SHOW_BOAT_STATE hides the tips.
 */
using UnityEngine;

public class ShowBoatControl : EventState {
	
	public GameObject UIGameName ;
	public GameObject UISHowTips ;
	
	public GameObject UIShowBoatGroup001 ; // the topic

	Vector3 mainScenePosition = new Vector3(-1.309f ,0.9493f, 1.63459f) ;
	Vector3 mainSceneAngel = new Vector3(22.89f , 153.0809f ,4.633f ) ;
	
	
	/// <summary>
	/// Resource names indexed by the stored motor id, so that id has to be 0–5.
	/// </summary>
	private string[] BoatName = new string[6]{"ShowBoatOne" , "ShowBoatTwo" , "ShowBoatThird" , "ShowBoatFour" , "ShowBoatFive" , "ShowBoatSix"} ;
	
	void Awake() {
		
	}
	void WaitTime(){
	  UISHowTips.SetActiveRecursively(true);
	}
	
	void Start () {
		
		if( Messenger.GetCurrentState() == ScenceState.SHOW_BOAT_STATE ){
			Camera.mainCamera.animation.Play("cameraAnim1");
			UISHowTips.SetActiveRecursively(false);
			
			Invoke("WaitTime" , 1.5f );
			Invoke("InitShowBoat" , 1.5f ) ;
		} else {
		   UISHowTips.SetActiveRecursively(false);
			InitShowBoat();
		}
		
	}
	
	void InitShowBoat() {
		int id = GameData.ReadSelectMotor() ;
		
		if(GameManager.MotorShow[id] == null ) {
				GameManager.MotorShow[id] = Instantiate( Resources.Load(BoatName[id]) as GameObject , new Vector3(0.200758f , -0.3f , -0.09356f) , Quaternion.Euler(new Vector3(-0.00014f , 0.561359f , 0.001015f ))) as GameObject;
		}
		
		// Reparenting runs on every call, so a cached boat from an earlier visit moves under the
		// current object.
		GameManager.MotorShow[id].transform.parent = transform ;
		
	}
	
	
	public override void EnterState(ScenceState state)
	{
		switch(state) {
			case ScenceState.SHOW_BOAT_STATE:

				break;
			case ScenceState.MAIN_STATE:case ScenceState.OPTIONS_STATE:
				UISHowTips.SetActiveRecursively(false);
				


				break;
			case ScenceState.SELECT_MOTOR_BOATSTATE:case ScenceState.UPDATE_MOTOR_BOATSTATE:
				UISHowTips.SetActiveRecursively(false);
				break;
			default: //lunmching
				UISHowTips.SetActiveRecursively(false);
				break;
		}
		
		
	}
	
	public override void ExitState(ScenceState state)
	{
		
		switch(state) {
			case ScenceState.SHOW_BOAT_STATE:
				
			
				break;//when lunch game  it enter SHOW_BOAT_STATE then  EXIT with lunching scence
		}
		
	}
	
	void OnEnable() {
		Messenger.AddListener(this);
		
		
	}
	
	void OnDisable() {
		Messenger.RemoveListener(this) ;
	}
	
	
	
}
