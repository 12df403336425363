/*
 * Keeps a static list of OnlineEvent listeners and passes each online event to them in the order
 * they were added.
 */
using UnityEngine;
using System.Collections.Generic;

public static class OnlineMessager
{
	static List<OnlineEvent> list = new List<OnlineEvent>();
	public static void AddListener(OnlineEvent state)
	{
		// Duplicates are ignored, so each listener gets a given event only once.
		if(!list.Contains(state))
		{
			list.Add(state);
		}
	}
	
	public static void RemoveListener(OnlineEvent state)
	{
		if(list.Contains(state))
		{
			list.Remove(state);
		}
	}
	
	public static void OnSignIn()
	{
		// The count is read on each pass. A listener that removes itself during a broadcast shifts
		// the next listener into its slot, and that one is skipped for the pass.
		for(int i = 0; i< list.Count;i++)
		{
			list[i].OnSignIn();
		}
	}
	
	public static void OnSignOut()
	{
		for(int i = 0; i< list.Count;i++)
		{
			list[i].OnSignOut();
		}
	}
	
	public static void InvitationBoxSelect()
	{
		for(int i = 0; i< list.Count;i++)
		{
			list[i].InvitationBoxSelect();
		}
	}
	
	public static void onRoomCreated()
	{
		for(int i = 0; i< list.Count;i++)
		{
			list[i].onRoomCreated();
		}
	}
	
	public static void onLeftRoom()
	{
		for(int i = 0; i< list.Count;i++)
		{
			list[i].onLeftRoom();
		}
	}
}
