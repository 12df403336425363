using UnityEngine;

/// <summary>
/// Base for online listeners; every hook is an empty virtual, so subclasses override only the
/// events they care about.
/// </summary>
public class OnlineEvent : MonoBehaviour {

	public virtual void OnSignIn()
	{
	}
	
	public virtual void OnSignOut()
	{
	}
	
	//The method event of Invitation button Selected by user
	public virtual void InvitationBoxSelect()
	{
		
	}
	//The method event of new Room created by user
	public virtual void onRoomCreated()
	{
	}
	//The method event that user left Room
	public virtual void onLeftRoom()
	{
	}
}
