/*
 * Popup that compares a required minimum buy-in with the player's chip stack from the cached
 * account response. When the player is short, it shows both amounts with chip icons for the
 * current game. Otherwise it shows only a plain text message. Its store button opens the store
 * popup and hides this one.
 */
using UnityEngine;
using UnityEngine.UI;
using CommonMessage;

public class NotEnoughChipsPopup : BasePopup {
		
		[SerializeField] private LabelTick minimumNeededLabel;
		[SerializeField] private LabelTick youHaveLabel;
		[SerializeField] private Image minimumNeededChip;
		[SerializeField] private Image youHaveChip;
		[SerializeField] private Text notEnoughText;
		[SerializeField] private GameObject parentObj;
		
		public void setData(int minBuyIn) {
				AccountDetailResponse resp = GameData.Instance.getSocketMessage<AccountDetailResponse>();
				// A zero or negative minimum, or a stack that already covers it, falls through to
				// the text-only view.
				if (minBuyIn > 0 && minBuyIn > resp.chipsStck) {
						parentObj.SetActive(true);
						notEnoughText.gameObject.SetActive(false);
			
						youHaveLabel.setInitialValue(resp.chipsStck, true);
						minimumNeededLabel.setInitialValue(minBuyIn, true);
						youHaveChip.sprite = UtilLayer.Instance.getChip(GameData.Instance.gameId);
						minimumNeededChip.sprite = UtilLayer.Instance.getChip(GameData.Instance.gameId);
						return;
				}
		
				ShowNotEnoughText();
		
		}
	
		public void showStore() {
    				GamePlayUtils.playButtonClickSound();
				ParentController.Instance.showStorePopup(false, true);
				gameObject.SetActive(false);
		}
		
		private void ShowNotEnoughText() {
				parentObj.SetActive(false);
				notEnoughText.gameObject.SetActive(true);
		}
    
}
