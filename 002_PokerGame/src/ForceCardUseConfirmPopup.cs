/*
 * Confirmation popup for a force sideshow: it shows the required token count, Yes asks ActionCards
 * to perform the sideshow and then hides, and No only hides.
 */
using CommonMessage;
using UnityEngine;
using UnityEngine.UI;

public class ForceCardUseConfirmPopup : BasePopup {

	[SerializeField]
	private Text count;

	public GameObject yesButton;

	public GameObject noButton;

	public void setData (int requiredForceTokens, long availableForceTokens) {
		count.text = string.Empty + requiredForceTokens;
	}

	public void closePopup () {
		gameObject.SetActive (false);
	}

	public void yesClicked () {
		AudioPlayer.instance.playSound(AudioPlayer.instance.BUTTON_CLICK);
		ActionCards.Instance.doForceSideShow();
		hidePopup ();
	}

	public void noCLicked () {
		AudioPlayer.instance.playSound(AudioPlayer.instance.BUTTON_CLICK);
		hidePopup ();
	}

}
