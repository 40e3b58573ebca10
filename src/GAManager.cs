/*
 * Wraps the AndroidGoogleAnalytics singleton: Start begins tracking, and the other methods send
 * screen views or events under the fixed strings defined here. Numeric values are turned into
 * strings with "" + value before sending.
 */
using UnityEngine;

public class GAManager : MonoBehaviour
{
	public const string GAME_VIEW = "Game View";

	//
	public const string ADVENTURE_1_VIEW = "Adventure 1 View";

	//
	public const string EVENT_UPGRADE = "Upgrade";
	public const string EVENT_REBORN = "REBORN";
	public const string EVENT_LEVELING = "LEVELING";
	public const string EVENT_ACCESSORY = "ACCESSORY";
	public const string EVENT_ADVENTURE_1 = "ADVENTURE 1";
	
	void Start ()
	{
		AndroidGoogleAnalytics.instance.StartTracking();
	}


	//Send Views

	public void StartGameView()
	{
		AndroidGoogleAnalytics.instance.SendView(GAME_VIEW);
		print("GAManager: Start Game View");
	}

	public void StartAdventure1View()
	{
		AndroidGoogleAnalytics.instance.SendView(ADVENTURE_1_VIEW);
		print("GAManager: Start Adventure 1 View");
	}
		
	//Send Events 

	public void SendUpgradeEvent(string name, long level)
	{
		AndroidGoogleAnalytics.instance.SendEvent(EVENT_UPGRADE, name, "" + level);
	}
		
	public void SendRebornEvent(long times)
	{
		// The second argument is a fixed "-", and the rebirth count goes in the third as a string.
		AndroidGoogleAnalytics.instance.SendEvent(EVENT_REBORN, "-", "" + times);
	}

	public void SendLevelingEvent(string level)
	{
		// Here the level is the second argument and the third is empty, unlike the upgrade and
		// rebirth events, which put the number last.
		AndroidGoogleAnalytics.instance.SendEvent(EVENT_LEVELING, level, "");
	}

	public void SendAccessoryEvent(string name)
	{
		AndroidGoogleAnalytics.instance.SendEvent(EVENT_ACCESSORY, name, "");
	}

	public void SendAdventure1ScoreEvent(long score)
	{
		AndroidGoogleAnalytics.instance.SendEvent(EVENT_ADVENTURE_1, "SCORE", "" + score);
	}

}
