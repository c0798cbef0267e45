/*
 * Runs the in-game chat popup. When it opens, it clears the text field and, once per content
 * cycle, fills a scroll list with one button per predefined message from the stored
 * PredefinedMsgResponse, each labelled from the current game's chat templates. A click on one of
 * those buttons or on send goes through onPredefinedChatButClick, which works out whether typed
 * text or a predefined message was chosen, records a tracking event, sends a Chat message and
 * hides the popup. The contentSet flag ties these steps together: setContent runs only while it is
 * false, and setting ContentSet to false destroys the built buttons so the next opening rebuilds
 * them.
 */
using System;
using System.Collections.Generic;
using CommonLibrary;
using CommonMessage;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ChatWindowScript : BasePopup {

	public GameObject chatCustomMsgBut;

	public InputField inputTextField; 

	public static ChatWindowScript instance;

	private bool contentSet = false;

    /// <summary>
    /// Looked up by tag on first use and then cached; both setContent and chatWindowOpened need a
    /// scene object tagged chatViewportContent to exist.
    /// </summary>
    private GameObject chatViewportContent;

	private readonly string CLASSNAME = "ChatWindowScript";

    public void Awake() {
        instance = this;
    }

    protected override void setPopupView() {
		base.setPopupView();
	}

	protected override void popupClosed (CloseType closeType) {
		base.popupClosed (closeType);
		// Only a close through the close button is tracked as leaving without sending; other close
		// types are not tracked.
		if (closeType == BasePopup.CloseType.CLOSE_BUTTON)
		{
			trackCloseWithoutSendingMessage();
		}
	}

	private void trackCloseWithoutSendingMessage () {
		TrackingData trackingObj = TrackingData.Instance;
		trackingObj.setSt1(GameData.Instance.currTableID + "_" + GameData.Instance.gameId);
		trackingObj.setSt2("Click");
		trackingObj.setName("GameBtnChatCancel");
		TrackingUtility.getInstance().trackAction(trackingObj);
	}


	/// <summary>
	/// Setting this to false also destroys every child of the viewport content, so the next
	/// chatWindowOpened calls setContent again and rebuilds the list.
	/// </summary>
	public bool ContentSet {
		get {
			return contentSet;
		}
		set {
			contentSet = value;
			if (contentSet == false) {
				clearPredefinedChatButtons();
			}
		}
	}

	public void chatWindowOpened () {
		showLog("openWindow");
		clearInputField();
		if (!contentSet)
		{
			setContent();
			contentSet = true;
		}
		TrackingData trackingObj = TrackingData.Instance;
		trackingObj.setSt1(GameData.Instance.currTableID + "_" + GameData.Instance.gameId);
		trackingObj.setSt2("Click");
		trackingObj.setName("GameBtnChatEnter");
		TrackingUtility.getInstance().trackAction(trackingObj);
		if (chatViewportContent == null)
		{
			chatViewportContent = GameObject.FindGameObjectWithTag("chatViewportContent");
		}
		RectTransform contentTransform = chatViewportContent.transform as RectTransform;
		// Resets the scroll content to its anchored origin on every opening, whether or not the
		// list was rebuilt.
		contentTransform.anchoredPosition = new Vector2(0f, 0f);
	}

	private void clearInputField () {
		if (inputTextField != null) {
			inputTextField.enabled = false;
			inputTextField.Select ();
			inputTextField.text = string.Empty;
			inputTextField.enabled = true;
		}
	}

	public void onSendButClick () {
		onPredefinedChatButClick ("sendBut");
	}

	/// <summary>
	/// The branch is chosen from the name of the object the EventSystem currently has selected;
	/// butNameStr is only logged. sendBut and InputField take the typed text, a name containing
	/// customChatMsgBut_ takes its trailing number as a list position, and any other name leaves
	/// both chatMsg and md empty.
	/// </summary>
	private void onPredefinedChatButClick (string butNameStr) {
		showLog("onPredefinedChatButClick : butNameStr = " + butNameStr);
		AudioPlayer.instance.playSound(AudioPlayer.instance.BUTTON_CLICK);
		string name = EventSystem.current.currentSelectedGameObject.name;
		showLog("onPredefinedChatButClick : butName = " + name);
		string chatMsg = string.Empty;

		int msgId = -1;
		MessageDetails md = null;
		string searchString = "customChatMsgBut_";
		int index = name.IndexOf(searchString);
		string msgType = "Custom";
		if (name == "sendBut" || name == "InputField")
		{
			if (inputTextField != null) {
				chatMsg = inputTextField.text;
			}
		}
		else if (index != -1)
		{
			string idStr = name.Substring(index + searchString.Length);
			msgId = int.Parse(idStr);
			if (msgId != -1)
			{
				// setContent numbers the buttons from zero by list position, and one is added
				// before the lookup by msgId, so customChatMsgBut_0 looks up msgId 1 and is
				// tracked as Pre_1.
				msgId = msgId + 1;
				md = getMessageDetails(msgId);
			}
			msgType = "Pre_" + msgId;
		}
		TrackingData trackingObj = TrackingData.Instance;
		long tableId = 0;
		// The table number for tracking comes from the stored GameSetup of the current game; it
		// stays 0 when none is stored or when the game id matches no case.
		switch(GameData.Instance.gameId)
			{
			case GameConstants.GAME_NAME_TEENPATTI:
				TeenpattiMessage.GameSetup teenPattiGameSetup = GameData.Instance.getSocketMessage<TeenpattiMessage.GameSetup>();
				if (teenPattiGameSetup != null)
				{
					tableId = teenPattiGameSetup.gameId;
				}
			break;
			case GameConstants.GAME_NAME_RUMMY:
				RummyMessage.GameSetup rummyGameSetup = GameData.Instance.getSocketMessage<RummyMessage.GameSetup>();
				if (rummyGameSetup != null)
				{
					tableId = rummyGameSetup.gameId;
				}
			break;
			case GameConstants.GAME_NAME_POKER:
				PokerMessage.GameSetup pokerGameSetup = GameData.Instance.getSocketMessage<PokerMessage.GameSetup>();
				if (pokerGameSetup != null)
				{
					tableId = pokerGameSetup.gameId;
				}
			break;
			}
		trackingObj.setSt1(string.Empty + GameData.Instance.currTableID + "_" + tableId);
		switch(GameData.Instance.gameId)
		{
		case GameConstants.GAME_NAME_TEENPATTI:
			trackingObj.setSt2("TeenPatti");
			break;
		case GameConstants.GAME_NAME_RUMMY:
			trackingObj.setSt2("Rummy");
			break;
		case GameConstants.GAME_NAME_POKER:
			trackingObj.setSt2("Poker");
			break;
		}
		trackingObj.setSt3(msgType);
		if (GameData.Instance.gameId == GameConstants.GAME_NAME_POKER)
		{
			trackingObj.setName("Poker_ChatSend");
		}
		else
		{
			trackingObj.setName("ChatSent");
		}
		// The tracked value is the length of the typed text, else the length of the predefined
		// message text, else 0; for example, typing hello gives 5.
		if (chatMsg != string.Empty)
		{
			trackingObj.setValue(chatMsg.Length.ToString());
		}
		else if (md != null)
		{
			trackingObj.setValue(md.msg.Length.ToString());
		}
		else
		{
			trackingObj.setValue("0");
		}
		TrackingUtility.getInstance().trackAction(trackingObj);

		// Nothing is sent when the text is empty and no predefined message matched, but the popup
		// is still hidden below.
		if (chatMsg != string.Empty || md != null) {
			sendChatMessage (chatMsg, md);
			clearInputField ();
		}

		hidePopup();
	}

	/// <summary>
	/// Builds one button per list entry under the viewport content. The height starts at 0 and ends
	/// at 87 per entry, so 4 entries give 348. Null entries still count toward the height but get
	/// no button, and with no list the height stays 0.
	/// </summary>
	public void setContent () {
		if (chatViewportContent == null) {
			chatViewportContent = GameObject.FindGameObjectWithTag("chatViewportContent");
		}
		RectTransform contentTransform = chatViewportContent.transform as RectTransform; 
		contentTransform.sizeDelta = new Vector2(0f, 0f);

		Vector2 cornerTopRight = new Vector2(0f, 0f); 
		Vector2 cornerBottomLeft = new Vector2(0f, 0f); 

		List<MessageDetails>  chatMsgList = getPredefinedMsgList();
		if (chatMsgList != null)
		{
			int size = chatMsgList.Count;
			for (int i = 0; i < size; i++)
			{
				MessageDetails md = chatMsgList[i];
				if (md != null)
				{
					Button but = CreateButton(chatCustomMsgBut, contentTransform, cornerTopRight, cornerBottomLeft); 
					but.transform.localScale = new Vector3(1f, 1f); 
					but.name = "customChatMsgBut_" + i; 
					// The lambda reads but.name at click time, which is customChatMsgBut_i by
					// then.
					but.onClick.AddListener(() => { onPredefinedChatButClick (but.name); } ); 
					ChatButScript chatButScript = but.GetComponent<ChatButScript> ();
					if (chatButScript != null)
					{
						string chatMsg; 
						// The label text comes from the current game's template data, keyed by
						// msgName; an unrecognised game id falls back to the TeenPatti templates.
						switch(GameData.Instance.gameId)
						{
						case GameConstants.GAME_NAME_RUMMY:
							chatMsg = RummyGameData.Instance.getChatTemplateData(md.msgName);
							break;
						case GameConstants.GAME_NAME_TEENPATTI:
							chatMsg = TeenPattiGameData.Instance.getChatTemplateData(md.msgName);
							break;
						case GameConstants.GAME_NAME_POKER:
							chatMsg = PokerGameData.Instance.getChatTemplateData(md.msgName);
							break;
						default:
							chatMsg = TeenPattiGameData.Instance.getChatTemplateData(md.msgName);
							break;
						}
						chatButScript.setLabel(chatMsg);
					}
				}
			}
			contentTransform.sizeDelta = new Vector2 (0f, (size * 87)); 
		}
	}

	private void clearPredefinedChatButtons ()
	{
		showLog("clearPredefinedChatButtons : chatViewportContent = " + chatViewportContent);
		if (chatViewportContent != null)
		{
			foreach (Transform child in chatViewportContent.transform) 
			{
				Destroy(child.gameObject);
			}
		}
	}

	/// <summary>
	/// Returns the server's predefined list only when the stored response carries the local
	/// player's id; it returns null otherwise, or when no response is stored.
	/// </summary>
	public List<MessageDetails> getPredefinedMsgList () {
		List<MessageDetails> chatMsgList = null;
		PredefinedMsgResponse predefinedMsgRes = GameData.Instance.getSocketMessage<PredefinedMsgResponse>();
		if (predefinedMsgRes != null) {
			long senderIdVal = predefinedMsgRes.playerID; 
			if (senderIdVal == UserData.Instance.playerID) {
				chatMsgList = predefinedMsgRes.msgDetails;
			}
		}
		return chatMsgList;
	}

	/// <summary>
	/// A linear scan that keeps going after a match, so with duplicate msgIds the last one wins; it
	/// returns null when nothing matches.
	/// </summary>
	private MessageDetails getMessageDetails (int msgId) {
		MessageDetails messageDetails = null;
		List<MessageDetails>  chatMsgList = getPredefinedMsgList();
		if (chatMsgList != null)
		{
			for (int i = 0; i < chatMsgList.Count; i++)
			{
				MessageDetails md = chatMsgList[i];
				if ((md != null) && (md.msgId == msgId))
				{
					messageDetails = md;
				}
			}
		}
		return messageDetails;
	}

	/// <summary>
	/// Parenting with worldPositionStays false keeps the prefab's local layout inside the content.
	/// </summary>
	private Button CreateButton(GameObject buttonPrefab, Transform parentTransform, Vector2 cornerTopRight, Vector2 cornerBottomLeft) 
	{ 
		GameObject go = Instantiate(buttonPrefab, Vector3.zero, Quaternion.identity) as GameObject;
		Button but = go.GetComponent<Button>(); 
		RectTransform trans = but.GetComponent<RectTransform>(); 
		trans.SetParent(parentTransform, false); 
		return but; 
	}


	/// <summary>
	/// Typed text takes precedence: messageId and messageName stay 0 and empty unless the text is
	/// empty and a predefined message is given. The recipient is set to the local player's own id.
	/// </summary>
	private void sendChatMessage (string msg, MessageDetails md) {
		Chat chatMsg = new Chat ();
		chatMsg.recipientId = UserData.Instance.playerID;
		chatMsg.chatText = msg;

		chatMsg.messageId = 0;
		chatMsg.messageName = string.Empty;

		if (msg == string.Empty && md != null)
		{
			chatMsg.messageId = md.msgId;
			chatMsg.messageName = md.msgName;
		}
		chatMsg.gameId = GameData.Instance.gameId;
		MessageHandler.Instance.sendMessage (chatMsg);
	}

	private void showLog (string msg) {
		ParentController.showLog (DateTime.Now.ToString (@"h:mm:ss:fff tt") + " : " + CLASSNAME + " : " + msg);
	}


	/// <summary>
	/// Rummy places the close button on the left and the popup on the right, and every other game
	/// uses the opposite sides. Both are set before base.showPopup runs.
	/// </summary>
	public override void showPopup (float autoCloseInSeconds = 0) {
		if (GameData.Instance.gameId == GameConstants.GAME_NAME_RUMMY) {
			setCloseBtnPlace = PopupPrefab.CloseButtonPlace.LEFT;
			setPopupPlace = PopupPrefab.PopupPlace.RIGHT;
		} else {
			setCloseBtnPlace = PopupPrefab.CloseButtonPlace.RIGHT;
			setPopupPlace = PopupPrefab.PopupPlace.LEFT;
		}
		base.showPopup (autoCloseInSeconds);
	}
}
