/*
 * Force-show popup whose OK button plays a click sound and hides it.
 */
using UnityEngine;

public class ForceShowPopup : BasePopup {
	
	public void setData (int requiredForceTokens, long availableForceTokens) {
	}

	public void onOkClicked () {
		AudioPlayer.instance.playSound(AudioPlayer.instance.BUTTON_CLICK);
		hidePopup ();
	}
}
