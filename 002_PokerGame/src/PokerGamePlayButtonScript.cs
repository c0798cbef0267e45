/*
 * Drives one table action button whose GameObject name selects the action. A click maps the name
 * to an action id and raises the static OnPlayButClicked event with that id, the name and the
 * checkbox state. setMyTurn decides what a click means. On the player's turn, a click starts a
 * delayed loading indicator while a server reply is awaited; otherwise it toggles a pre-selection
 * checkbox tick. Awake clears the checkbox before Start reads the name and wires the click
 * listener, and showLoadingAnimation(false) ends the wait.
 */
using UnityEngine;
using UnityEngine.UI;
using ServerCommunication.CommonMessage.Response;
using CommonMessage;
using SimpleJSON;

public class PokerGamePlayButtonScript : MonoBehaviour {
	
	public bool isCheckBoxSelected = false;
	
	public Text labelTxt;
	public Image checkBoxTick;
	
	public GameObject loadingAnimation;

	public delegate void GamePlayButClick(string buttonId,string buttonName,bool isCheckBoxSelected);
	/// <summary>
	/// Static, so one subscription receives clicks from every button instance. A handler must be
	/// attached before any click, because onUserAction invokes the event directly.
	/// </summary>
	public static event GamePlayButClick OnPlayButClicked;
	
	string butIdStr = string.Empty;

    /// <summary>
    /// Seconds between an on-turn click and showing the loading indicator.
    /// </summary>
    static readonly float WAIT_TIME_FOR_LOAD_ANIM = 2f;
    private bool waitingForServerResponse = false;
    private readonly string CLASSNAME = "PokerGamePlayButtonScript";
    [SerializeField]
    private GameObject checkBox;
    private bool isMyTurn = false;
    void Start()
    {
        butIdStr = gameObject.name;
        
        showLog("Start : butIdStr = " + butIdStr);
        showLoadingAnimation(false);
        Button but = gameObject.GetComponent<Button>();
        but.onClick.AddListener(() =>
        {
            onUserAction(gameObject.name);
        });
    }

    void Awake()
    {
        initCheckBoxes();
    }
	
	/// <summary>
	/// Names not listed here, for example sideShowButton, map to an empty id, which is still passed
	/// on in the event.
	/// </summary>
	string getButtonId(string butIdStr)
	{
		string butId = string.Empty;
		
		switch (butIdStr) 
		{
		case "foldButton": 
			butId = "fold";
			break;
		case "callButton": 
			butId = "call";
			break;
		case "raiseButton": 
			butId = "raise";
			break;
		case "checkButton": 
			butId = "check";
			break;
		case "betButton": 
			butId = "bet";
			break;
		case "allInButton": 
			butId = "allIn";
			break;
		case "raiseAllInButton": 
			butId = "allInRaise";
			break;
		case "betActiveButton": 
			butId = "betActive";
			break;
		case "checkOrFold": 
			butId = "checkOrFold";
			break;
		case "checkChkButton": 
			butId = "checkChk";
			break;
		case "checkFold": 
			butId = "checkFold";
			break;
		case "checkCall": 
			butId = "checkCall";
			break;
		case "callAny": 
			butId = "callAny";
			break;
		}
		
		return butId;
	}
	
	public void setLabel(string labelStr)
	{
		if (labelTxt != null) 
		{
			labelTxt.text = labelStr ;
		}	
	}
	
	public void setLabelColor(bool isEnabled)
	{
		if (labelTxt != null) 
		{
			// Enabled labels are white and disabled ones grey.
			Color txtColor = (isEnabled) ? Color.white : Color.grey;
			labelTxt.color = txtColor ;
		}	
	}

    void onUserAction(string buttonName)
    {
        showLog("onUserAction : buttonId = " + buttonName+"My Turn"+isMyTurn);

        string buttonId = getButtonId(buttonName);

        // On the player's turn, a click is an action awaiting the server; off turn, it only
        // toggles the pre-select checkbox.
        if(isMyTurn)
        {
            waitingForServerResponse = true;
            // Runs by method name after two seconds. If showLoadingAnimation(false) clears the
            // waiting flag first, such as when a reply arrives in one second, the delayed call
            // shows nothing.
            Invoke("showLoadingAnimationAfterDelay", WAIT_TIME_FOR_LOAD_ANIM);
        }
        if(!isMyTurn)
        {
            handleCheckBoxSelection();
        }
        
        // Fires in both cases, carrying the checkbox state after any toggle.
        OnPlayButClicked(buttonId, buttonName, isCheckBoxSelected);
    }

    void showLoadingAnimationAfterDelay()
    {
        if(waitingForServerResponse)
            showLoadingAnimation(true);
    }

    void handleCheckBoxSelection()
    {
        // Flips the flag first and passes the new value on. If no tick image is assigned,
        // selectCheckBox changes nothing, but the flipped flag still stands.
        isCheckBoxSelected = !isCheckBoxSelected;

        selectCheckBox(isCheckBoxSelected);
    }
 
    void initCheckBoxes()
    {
        selectCheckBox(false);
    }

	void resetCheckBoxes()
	{
		initCheckBoxes();
	}
    public void setMyTurn(bool myTurn)
    {
        isMyTurn = myTurn;
    }

	public void selectCheckBox(bool select)
	{
		showLog ("selectCheckBox : gameObject.name = " + gameObject.name + 
		         " : select = " + select + " : checkBoxTick = " + checkBoxTick + " : isCheckBoxSelected = " + isCheckBoxSelected);
		
		// Without a tick image, neither the tick nor isCheckBoxSelected is touched.
		if (checkBoxTick != null) 
		{
			checkBoxTick.enabled = select;
			isCheckBoxSelected = select;
		}
	}
	
	/// <summary>
	/// Moves the child label named Text to x 22 when it is not the player's turn, leaving room for
	/// the checkbox, and to x 2 on the player's turn. The y and z are kept, and the side-show
	/// button is restyled afterwards.
	/// </summary>
	private void alignButtonLabels(bool isMyTurn)
	{
		Text butLabel = gameObject.transform.Find ("Text").GetComponent<Text> ();

		Vector3 initialLabelPosition = butLabel.transform.localPosition;
		
		Vector3 positionWithCheckBox = new Vector3 (22, initialLabelPosition.y, initialLabelPosition.z);
		Vector3 positionWithoutCheckBox = new Vector3 (positionWithCheckBox.x - 20, initialLabelPosition.y, initialLabelPosition.z);
		
		if (butLabel != null) 
		{
			if (isMyTurn) {
				butLabel.transform.localPosition = positionWithoutCheckBox;
			} else {
				butLabel.transform.localPosition = positionWithCheckBox;
			}

			if (butIdStr == "sideShowButton") {
				setSideShowButTextStyle(butLabel, isMyTurn);
			}
		}
	}
	
	private void setSideShowButTextStyle(Text butLabel, bool isMyTurn)
	{
		Vector3 sideShowInitialPosition = butLabel.transform.localPosition;
		Vector3 sideShowOtherPlayers = new Vector3 (28, sideShowInitialPosition.y, sideShowInitialPosition.z);
		Vector3 sideShowMyTurn = new Vector3 (sideShowOtherPlayers.x - 15, sideShowInitialPosition.y, sideShowInitialPosition.z);

		// On the player's turn, the label sits at x 13 (28 − 15) in size 28 on one line; otherwise
		// it sits at x 28 in size 25 split over two lines.
		if (isMyTurn) {
			butLabel.transform.localPosition = sideShowMyTurn;
			butLabel.fontSize = 28;
			butLabel.text = "Sideshow";
		} else {
			butLabel.transform.localPosition = sideShowOtherPlayers;
			butLabel.fontSize = 25;
			butLabel.text = "Side\nShow";
		}

	}
	
	public void showLoadingAnimation(bool isVisible)
	{
        // Hiding also clears the waiting flag, so any pending delayed show does nothing.
        if (!isVisible)
        {
            waitingForServerResponse = false;
        }
        if (loadingAnimation)
			loadingAnimation.SetActive(isVisible);
	}
	private void showLog(string msg)
	{
	}

	public void updateChipPos()
	{
	}
}
