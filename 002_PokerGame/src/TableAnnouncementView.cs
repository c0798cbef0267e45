/**
* This class is for handling Table's announcement views 
*/

using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/**
 * Controller class to control the table's view
 * */
public class TableAnnouncementView : MonoBehaviour {

	#region public fields

	#endregion

	#region private and protected fields

	private Vector2 defaultPositionVector = Vector2.zero;

	public GameObject announcementsView;

	public Text announceMsg;
	
	/// <summary>
	/// timeLeft counts down in Update only while isAutoClose is set.
	/// </summary>
	private float timeLeft;
	private bool isAutoClose;

	#endregion

	#region Constructor

	#endregion

	#region	event Handlers

	#endregion

	#region public methods
	/// <summary>
	/// The position stored here is the one the three-argument show overload uses.
	/// </summary>
	public void init(Vector2 positionVector)
	{
		defaultPositionVector = positionVector;
		setPosition (positionVector);
	}

	/**
	 * This is used for show the announcements view. And also used to show the announcement messages
	 * */
	public void show(bool isVisible, string msg, float closeInterval){
		show (isVisible, msg, closeInterval, defaultPositionVector);
	}


	/**
	 * This is used for show the Table control views on perticular position
	 * */
	public void show(bool isVisible, string msg, float closeInterval, Vector2 positionVector)
	{
		timeLeft = closeInterval;
		// A closeInterval of zero or less keeps the announcement up until show(false, ...) is
		// called.
		isAutoClose = (timeLeft > 0);

		if (announcementsView != null) {

			// An empty msg, or a hide call, leaves the previous text in place.
			if (announceMsg != null && msg != string.Empty && isVisible)
				announceMsg.text = msg;
				
			announcementsView.SetActive (isVisible);

			// GameParentController is notified on hide as well as on show.
			GameParentController.Instance.showingTableAnnouncement();

			setPosition (positionVector);
		}
	}

	private void setPosition(Vector2 positionVector)
	{
		if (announcementsView != null) {
			announcementsView.transform.localPosition = positionVector;
		}
	}
	#endregion

	#region private and protected methods

	// Use this for initialization
	void Start () {
	
	}


	// Update is called once per frame
	void Update () {
		if (isAutoClose) {
			timeLeft -= Time.deltaTime;
			if (timeLeft <= 0) {
				// Passing 0 clears isAutoClose, so the countdown stops after one auto-close.
				show (false, string.Empty, 0);
			}
		}
	}
	#endregion

}
