/*
 * Static events linking the game's scripts; each trigger checks for subscribers before raising.
 * The lowercase gameStart event is separate from GameStart and has its own trigger.
 */
using UnityEngine;

public class GameEventManager {
	public delegate void GameEvent();
	
	public static event GameEvent GameStart;
	public static event GameEvent GameOver;
	
	public static void triggerGameStart()
	{
		if(GameStart != null)
		{
			GameStart();
		}
	}
	
	public static void triggerGameOver()
	{
		if(GameOver != null)
		{
			GameOver();
		}
	}

	public static event GameEvent gameStart;

	public static void  triggergameStart()
	{
		if(gameStart != null)
		{
			gameStart();
		}
	}
}
