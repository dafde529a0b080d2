/*
 * Turns inbox messages into hearts and banks them. GetHeart prices one message by its type.
 * Advertising messages look up their count in ResultDataManager's advert data by listId,
 * invitations and presents give one, and any other type gives zero. ProcessType adds that amount
 * to the saved stock through ReceiveHeart, which then has the menu's HeartController recheck it.
 * ReceiveAllHeart does this for a whole list and returns the indexes it handled.
 */
using UnityEngine;
using System.Collections.Generic;

public class HeartReceiver {

	public HeartReceiver ()
	{
		dataManager = ResultDataManager.GetInstances;
	}

	private static volatile HeartReceiver _instance;
	private static object _lock = new object();
	/// <summary>
	/// Double-checked locking: the outer test skips the lock once the instance exists, and the
	/// inner test stops two threads from both constructing one.
	/// </summary>
	public static HeartReceiver Instance {
		get{

			if( _instance == null ){
				lock(_lock){
					if( _instance == null ){
						_instance = new HeartReceiver();
					}
				}
			}

			return _instance;
		}
	}

	private int status;

	private ResultDataManager dataManager;

	public int GetTotalHeart(List<MessageList> messageList)
	{
		int total = 0;
		for(int i = 0 ; i < messageList.Count ; i ++ )
		{
			total += GetHeart(messageList[i]);
		}

		return total;

	}

	public int GetHeart(MessageList messageList)
	{
		int heart = 0;
		if(messageList.type == "advertising")
		{
			// listId must be valid for the advert data, or this lookup throws.
			heart = dataManager.GetAdvert()[messageList.listId].number;
		}
		else if(messageList.type == "invitation")
		{
			heart = 1;
		}
		else if(messageList.type == "present")
		{
			heart = 1;
		}

		return heart;

	}

	public List<int> ReceiveAllHeart(List<MessageList> messageList)
	{
		List<int> receive = new List<int>();
		for(int i = 0 ; i < messageList.Count ; i ++ )
		{
			if(ProcessType(messageList[i]))
			receive.Add(i);
		}
		return receive;
	}

	public bool ProcessType(MessageList messageList)
	{

		string type = messageList.type;

		switch( type )
		{
		case "advertising":
			ReceiveHeart(GetHeart(messageList));

			return true;
		case "invitation":

			ReceiveHeart(GetHeart(messageList));

			return true;
		case "present":

			ReceiveHeart(GetHeart(messageList));

			return true;
		default:

			break;
		}

		return false;
	}


	public void ReceiveHeart(int heart)
	{
		// Read, add, then save: the new stock is the saved stock plus heart, and SaveStockHeart
		// clamps a negative result to 0.
		int stockHeart = SaveDataManager.Instance.GetStockHeart() + heart;
		SaveDataManager.Instance.SaveStockHeart(stockHeart);
		
		// Needs a scene object named MenuUIManager that has a HeartController.
		HeartController heartController = GameObject.Find("MenuUIManager").GetComponent<HeartController>();
		heartController.CheckStockHeart ();
	}

}
