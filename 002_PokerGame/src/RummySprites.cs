/*
 * A scene-wide registry of sprites for cards, group holders, add-here buttons and toss graphics.
 * It is published through a static Instance set in Awake and cleared in OnDestroy. Card sprites
 * are looked up by suit letter and number, and holder sprites by colour constant and edge
 * constant.
 */
using System.Collections.Generic;
using CommonLibrary.CommonData;
using UnityEngine;

public class RummySprites : MonoBehaviour {

	[SerializeField]
	private Sprite[] clubs;
	[SerializeField]
	private Sprite[] diamonds;
	[SerializeField]
	private Sprite[] hearts;
	[SerializeField]
	private Sprite[] spades;

	[SerializeField]
	private Sprite jokerCard;

	[SerializeField]
	private List<Sprite> greenGroupHolder;
	[SerializeField]
	private List<Sprite> redGroupHolder;
	[SerializeField]
	private List<Sprite> yellowGroupHolder;

	[SerializeField]
	private List<Sprite> addHereButtons;
	/// <summary>
	/// Edge constants index into each holder colour list.
	/// </summary>
	public const int SHARP_EDGE = 0;
	public const int CURVED_EDGE = 1;
	public const int MIDDLE_BAR = 2;

	/// <summary>
	/// Holder colour constants pick a list in getGroupHolder and index addHereButtons.
	/// </summary>
	public const int GREEN_GROUP_HOLDER = 0;
	public const int RED_GROUP_HOLDER = 1;
	public const int YELLOW_GROUP_HOLDER = 2;
	
	private static RummySprites instance;

	public static RummySprites Instance
	{
		get{ return instance; }
	}

	private void Awake()
	{
		instance = this;
	}
	private void OnDestroy()
	{
		instance = null;
	}
	
	/// <summary>
	/// number is 1-based: a card numbered 1 reads index 0, so each suit array needs one sprite per
	/// number. Any suit string other than the four letters returns jokerCard.
	/// </summary>
	public Sprite getCard(string suit, int number)
	{
		switch(suit){
		case "c":
			return clubs[number - 1];
		case "d":
			return diamonds[number - 1];
		case "h":
			return hearts[number - 1];
		case "s":
			return spades[number - 1];
		default:
			return jokerCard;
		}
	}

	[SerializeField]
	private Sprite[] _tossFan;
	[SerializeField]
	private Sprite[] _tossNeedle;

	public Sprite[] tossFan{
		get{return _tossFan;}
	}
	public Sprite[] tossNeedle{
		get{return _tossNeedle;}
	}

	/// <summary>
	/// An unknown holderType returns null. edgeType must be a valid index into the chosen list.
	/// </summary>
	public Sprite getGroupHolder(int holderType, int edgeType)
	{
		switch(holderType)
		{
		case GREEN_GROUP_HOLDER:
			return greenGroupHolder[edgeType];
		case RED_GROUP_HOLDER:
			return redGroupHolder[edgeType];
		case YELLOW_GROUP_HOLDER:
			return yellowGroupHolder[edgeType];
		default:
			return null;
		}
	}

	public Sprite getAddHereButton(int holderType)
	{
		return addHereButtons[holderType];
	}

}
