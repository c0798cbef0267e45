/*
 * Handles clicks on the strip under a play button. tagType, set by PlayButton.setButton, sends the
 * click to the mega bonus tag or to the play button's own click, and other types do nothing.
 * PlayButton toggles the text and object fields.
 */
using UnityEngine;
using UnityEngine.UI;
using Facebook.Unity;
using CommonLibrary;
using CommonMessage;

public class PlayButtonBottomTag : MonoBehaviour {

	public Text txtGameLeftNum;
	public Text txtGames;
	public Animator megaBonusAnimator;
    public Text gameTxt;
    public Text txtGamesLeftPlayXGames;
    public GameObject gamesLeftGO;
    public GameObject playXGamesGO;

    public PlayButton playButton;
    public MegaBonusTag megabonusTag;

	public BottomTagType tagType;

	public void OnBtnClicked () {
		switch (this.tagType) {
		case BottomTagType.MegaBonus:
			this.megabonusTag.onMegaBonusClick();
			break;
		case BottomTagType.NoLimit:
			this.playButton.onButtonClick();
			break;
		default:
			break;
		}
	}
}
