/*
 * Mutable settings for one play button, filled by callers and read by PlayButton. The defaults are
 * font size 35, white text and an empty stake list.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using CommonMessage;
using CommonLibrary;

public class PlayButtonData {

	private string 					_buttonName;

	private string 					_superBonusText;

	private bool 					_isNew;
	
	private int						_fontSize = 35;

	private Color 					_fontColor = Color.white;

	private List<TemplateDetailResponse>	_playStakes = new List<TemplateDetailResponse>();
	
	/// <summary>
	/// These fields have no properties, so only this class can reach them.
	/// </summary>
	private long 					_timeLeft = 90000000;

	private int 					_selectedStake;

	private bool					_showRaiseArrow;	

	private bool 					_showMegaBonusTag;

	private bool 					_showTimeLeft;

	private int						_gameLeft;

	private int 					_totalGame;	

	public string buttonName {
		get { return _buttonName; }
		set { _buttonName = value; }
	}

	public string superBonusText {
		get { return _superBonusText; }
		set { _superBonusText = value; }
	}

	/// <summary>
	/// True only when the text is non-null and non-empty; both "" and null give false.
	/// </summary>
	public bool hasSuperBonus {
		get { return _superBonusText != null && _superBonusText.Length > 0; }
	}

	public bool isNew {
		get { return _isNew; }
		set { _isNew = value; }
	}

	public int fontSize {
		get { return _fontSize; }
		set { _fontSize = value; }
	}

	public Color fontColor {
		get { return _fontColor; }
		set { _fontColor = value; }
	}
	
	/// <summary>
	/// The setter accepts any list, including null; PlayButton.setStakesList assigns it and the
	/// stake methods index into it.
	/// </summary>
	public List<TemplateDetailResponse> playStakes {
		get { return _playStakes; }
		set { _playStakes = value; }
	}

	public int selectedStake {
		get { return _selectedStake; }
		set { _selectedStake = value; }
	}
	
	public bool showRaiseArrow {
		get { return _showRaiseArrow; }
		set { _showRaiseArrow = value; }
	}
	
	public bool showMegaBonusTag {
		get { return _showMegaBonusTag; }
		set { _showMegaBonusTag = value; }
	}
}
