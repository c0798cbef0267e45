/*
 * Maps button labels to sprites in a serialized list. The dictionary gives a list index for each
 * label, and any unknown label falls back to index 0. Several labels share an index, and some keys
 * are prefixed with a game name and a colon to select game-specific art.
 */
using UnityEngine;
using System.Collections.Generic;

public class LobbySprites : MonoBehaviour
{
	[SerializeField]
	private List<Sprite> playNowButtons;
	
	private readonly Dictionary<string, int> PLAY_NOW_BTN_SPRITES = new Dictionary<string, int>
	{ 
		{"TEEN PATTI", 5}, 
		{"RUMMY", 6}, 
		{"POKER",7 },

		{"PLAY NOW", 0},
		{"Rummy:PLAY NOW", 4},

		{"NO LIMIT", 1},
		{"PRIVATE TABLE", 2},
		{"VARIATIONS", 3},
		{"HIGH STAKES", 1},
		{"BET RUMMY", 2},
		{"DEALS RUMMY", 11},
		{"Rummy:HOW TO PLAY", 8},

		{"Poker:PLAY NOW", 9},
		{"Poker:HIGH STAKES", 10},
	};
	
	private static LobbySprites instance;
	
	void Awake()
	{
		instance = this;
	}
	
	public static LobbySprites Instance
	{
		get
		{
			return instance;
		}
	}
	
	void OnDestroy()
	{
		instance = null;	
	}
	
	public Sprite getSprite(string buttonName)
	{
		int spriteIndex = 0;
		if (PLAY_NOW_BTN_SPRITES.ContainsKey(buttonName))
		{
			spriteIndex = PLAY_NOW_BTN_SPRITES[buttonName];
		}
		
		// The list needs at least 12 sprites, because the largest mapped index is 11.
		return playNowButtons[spriteIndex];
	}
}
