/*
 * Drives one game action button whose GameObject name selects the action. A click plays a sound,
 * maps the name to an action id and raises the static OnPlayButClicked event with the id, the name
 * and the checkbox state. showCheckBox sets the turn state: on the player's turn a click marks the
 * button as waiting and schedules the loading spinner after two seconds, while off turn a click
 * toggles the pre-selection checkbox instead. showLoadingAnimation(false) clears the waiting flag,
 * so a server reply within the delay keeps the spinner from appearing.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class GamePlayButtonScript : MonoBehaviour {

	/// <summary>
	/// All instances raise the same static event, so subscribers tell buttons apart by the name
	/// argument.
	/// </summary>
	public delegate void GamePlayButClick (string buttonId, string buttonName, bool isCheckBoxSelected);

	public bool isCheckBoxSelected = false;

	private string butIdStr = string.Empty;

	private readonly string CLASSNAME = "GamePlayButtonScript";

	public Text labelTxt;

	public Image checkBoxTick;

	public GameObject loadingAnimation;

	static readonly float WAIT_TIME_FOR_LOAD_ANIM = 2f;

	private bool waitingForServerResponse = false;

    [SerializeField]
    private GameObject checkBox;

	private bool isMyTurn;

	// Use this for initialization
	void Start () {
		// The cached name feeds the sideshow check in alignButtonLabels; the click listener reads
		// the live name.
		butIdStr = gameObject.name;
		showLog("Start : butIdStr = " + butIdStr);
		showLoadingAnimation(false); 
		initCheckBoxes();
		Button butObj = gameObject.GetComponent<Button>(); 
		butObj.onClick.AddListener(() => { onUserAction(gameObject.name); }); 
	}

	/// <summary>
	/// Unknown names return an empty string; raiseButton and betActiveButton both map to raise.
	/// </summary>
	private string getButtonId (string butIdStr) {
		string buttonId = string.Empty;
		switch(butIdStr) {
			case "packButton":
            buttonId = "pack"; break;
			case "blindButton":
            buttonId = "blind"; break;
			case "showButton":
            buttonId = "show"; break;
			case "sideShowButton":
            buttonId = "sideshow"; break;
			case "foldButton":
            buttonId = "fold"; break;
			case "callButton":
            buttonId = "call"; break;
			case "raiseButton":
            buttonId = "raise"; break;
			case "checkButton":
            buttonId = "check"; break;
			case "betButton":
            buttonId = "bet"; break;
			case "allInButton":
            buttonId = "allIn"; break;
			case "raiseAllInButton":
            buttonId = "allInRaise"; break;
			case "betActiveButton":
            buttonId = "raise"; break;
			case "checkOrFold":
            buttonId = "checkOrFold"; break;
			case "checkChkButton":
            buttonId = "checkChk"; break;
			case "checkFold":
            buttonId = "checkFold"; break;
			case "checkCall":
            buttonId = "checkCall"; break;
			case "callAny":
			buttonId = "callAny"; break;
		}
		return buttonId;
	}

	public void setLabel (string labelStr) {
		if (labelTxt != null) {
			labelTxt.text = labelStr;
		}
	}

	public void setLabelColor (bool isEnabled) {
		if (labelTxt != null) {
			Color color = isEnabled ? Color.white : Color.grey;
			labelTxt.color = color;
		}
	}

    public static event GamePlayButClick OnPlayButClicked;

    private void onUserAction (string buttonName) {
		showLog("onUserAction : buttonId = " + buttonName);
		GamePlayUtils.playButtonClickSound();
		string actionType = getButtonId(buttonName);
		if (isMyTurn) {
			waitingForServerResponse = true;
			// Invoke looks the method up by its string name, so renaming
			// showLoadingAnimationAfterDelay stops the delayed spinner without a compile error.
			Invoke("showLoadingAnimationAfterDelay", WAIT_TIME_FOR_LOAD_ANIM);
		}
		if (!isMyTurn) {
			handleCheckBoxSelection();
		}
		// Raised after any checkbox toggle, so subscribers see the new selection.
		OnPlayButClicked (actionType, buttonName, isCheckBoxSelected);
	}

	private void showLoadingAnimationAfterDelay ()
	{
		if (waitingForServerResponse)
			showLoadingAnimation (true);
	}

	private void handleCheckBoxSelection () {
		isCheckBoxSelected = !isCheckBoxSelected;
		selectCheckBox(isCheckBoxSelected);
	}

	private void initCheckBoxes() {
		selectCheckBox(false);
	}

	private void resetCheckBoxes () {
		initCheckBoxes();
	}

	/// <summary>
	/// A visible checkbox means it is not the player's turn. Showing it also clears any selection,
	/// and the labels are then realigned for the new state.
	/// </summary>
	public void showCheckBox (bool isVisible) {
        if (checkBox != null) {
			checkBox.SetActive (isVisible);
		}
		isMyTurn = !isVisible;
		if (!isMyTurn) {
			resetCheckBoxes();
		}
		alignButtonLabels(isMyTurn);
	}

	/// <summary>
	/// isCheckBoxSelected is written only when a tick image is assigned; without one, the field
	/// keeps whatever handleCheckBoxSelection set.
	/// </summary>
	public void selectCheckBox(bool select) {
		showLog("selectCheckBox : gameObject.name = " + gameObject.name + " : select = " + select + " : checkBoxTick = " + checkBoxTick + " : isCheckBoxSelected = " + isCheckBoxSelected);
		if (checkBoxTick != null) { 
			checkBoxTick.enabled = select;
			isCheckBoxSelected = select;
		}
	}

	/// <summary>
	/// The label sits at x 22 with the checkbox and at x 2 without it, keeping y and z; the
	/// sideshow button then overrides x with its own values.
	/// </summary>
	private void alignButtonLabels (bool isMyTurn) {
		Text butLabel = gameObject.transform.Find ("Text").GetComponent<Text> ();
		Vector3 currentLocalPosition = butLabel.transform.localPosition;
		Vector3 newPositionWithCheckBox = new Vector3(22, currentLocalPosition.y, currentLocalPosition.z);
		Vector3 newPositionWithoutCheckBox = new Vector3(newPositionWithCheckBox.x - 20, currentLocalPosition.y, currentLocalPosition.z);
		if (butLabel != null) {
			if (isMyTurn) {
				butLabel.transform.localPosition = newPositionWithoutCheckBox; 
			} else {
				butLabel.transform.localPosition = newPositionWithCheckBox;
			}
			if (butIdStr == "sideShowButton") {
				setSideShowButTextStyle(butLabel, isMyTurn);
			}
		}
	}

	/// <summary>
	/// Off turn the label moves to x 28 with font size 25, split over two lines; on turn it moves
	/// to x 13 with font size 28 on one line.
	/// </summary>
	private void setSideShowButTextStyle (Text butLabel, bool isMyTurn) {
		Vector3 currentLocalPosition = butLabel.transform.localPosition;
		Vector3 positionOffTurn = new Vector3(28, currentLocalPosition.y, currentLocalPosition.z);
		Vector3 positionOnTurn = new Vector3(positionOffTurn.x - 15, currentLocalPosition.y, currentLocalPosition.z);
		if (isMyTurn) {
			butLabel.transform.localPosition = positionOnTurn; 
			butLabel.fontSize = 28;
			butLabel.text = "Sideshow";
		} else {
			butLabel.transform.localPosition = positionOffTurn; 
			butLabel.fontSize = 25;
			butLabel.text = "Side\nShow";
		}
	}

	/// <summary>
	/// Hiding also clears the waiting flag, which cancels a pending delayed spinner; showing leaves
	/// the flag unchanged.
	/// </summary>
	public void showLoadingAnimation (bool isVisible) {
		if (isVisible == false) {
			waitingForServerResponse = false;
		}
		if(loadingAnimation) {
			loadingAnimation.SetActive(isVisible);
		}
	}

	private void showLog (string msg) {
		ParentController.showLog(DateTime.Now.ToString (@"h:mm:ss:fff tt") + " : " + CLASSNAME + " : " + msg);
	}

}
