/*
 * Popup shown after a failed payment. Start wires the try-again button so a click logs, plays the
 * click sound, asks PaymentUtils to retry, then hides the popup.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using ServerCommunication.ThreadPool;
using CommonMessage;

public class PaymentFailurePopupScript : BasePopup
{
	#region public fields
	public GameObject tryAgainBut;
	#endregion
		
	#region private fields
	private readonly string CLASSNAME = "PaymentFailurePopupScript";
	#endregion
	
	#region Monobehaviour methods
	
	// Use this for initialization
	public void Start()
	{	
		// A missing button object or Button component leaves the popup with no retry handler
		// instead of throwing.
		if(tryAgainBut != null)
		{
			Button but = tryAgainBut.GetComponent<Button> ();
			if (but != null) 
			{
				but.onClick.AddListener(() => {
					onUserAction(tryAgainBut.name);
				});
			}
		}
    }
	#endregion

	#region Private methods
	private void onUserAction(string buttonId)
	{
		showLog("onUserAction : buttonId = " + buttonId);
		GamePlayUtils.playButtonClickSound();
		PaymentUtils.Instance.onTryAgainClick();
		gameObject.SetActive(false);
	}

	private void showLog(string msg)
	{
		ParentController.showLog(DateTime.Now.ToString("h:mm:ss:fff tt") + " : " + CLASSNAME + " : " + msg);
	}
	#endregion
}
