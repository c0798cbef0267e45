/*
 * Header strip for the lobby screens. On Start it pins itself to the screen's top-right corner and
 * exposes its three buttons to other code. Button handlers open popups through the parent
 * controllers, and each one plays the shared click sound. Other code reaches the live header
 * through the static Instance, which is set in Awake and cleared in OnDestroy, so it is null
 * before Awake runs and after the object is destroyed.
 */
using UnityEngine;
using CommonLibrary;

public class LobbyHeader : MonoBehaviour
{
	private static LobbyHeader instance;
	
	[SerializeField]
	private GameObject settingsButton; 
	[SerializeField]
	private GameObject infoButton;
	[SerializeField]
	private GameObject rateUsButton;
	
	void Awake()
	{
		instance = this;
	}
	
	public static LobbyHeader Instance
	{
		get
		{
			return instance;
		}
	}
	
	void OnDestroy()
	{
		instance = null;
	}
	
	// Use this for initialization
	void Start ()
	{
		Vector2 pos = new Vector2();
		// Subtracting half the rect size puts the centre so that the right and top edges meet
		// GameData.RIGHT_END and TOP_END. For example, with RIGHT_END at 640 and a width of 200,
		// the centre x is 540.
		pos.x =  GameData.RIGHT_END - ((RectTransform)transform).rect.width * 0.5f;
		pos.y = GameData.TOP_END - ((RectTransform)transform).rect.height * 0.5f;
		transform.localPosition = pos;
	}
	
	public void onSettingsBtnClick()
	{
		ParentController.Instance.showSettingsPopup ();
		playButtonSound ();
		
		TrackingData trackData = TrackingData.Instance;
		// TrackingData is a shared instance, so St1 and St2 are blanked to keep values from an
		// earlier event out of this one.
		trackData.setSt1(string.Empty);
		trackData.setSt2 (string.Empty);
		trackData.setSt3 (string.Empty + GamePlayUtils.Instance.getTrackGameID ());
		trackData.setName ("SettingsClicked");
		TrackingUtility.getInstance ().trackAction (trackData);
	}
	
	/// <summary>
	/// The inbox and back-menu handlers only play the click sound.
	/// </summary>
	public void onInboxBtnClick ()
	{
		playButtonSound ();
	}
	
	public void onRateUsBtnClick ()
	{
		LobbyParentController.Instance.showRateUsPopup (true);
		playButtonSound ();
	}
	
	public void onInfoBtnClick ()
	{
		ParentController.Instance.showInfoPopup();  
		playButtonSound ();
	}
	
	public void onBackMenuBtnClick ()
	{
		playButtonSound ();
	}
	
	public GameObject SettingsButton
	{
		get
		{
			return settingsButton;
		}
	}
	
	public GameObject InfoButton
	{
		get
		{
			return infoButton;
		}
	}
	
	public GameObject RateUsButton
	{
		get
		{
			return rateUsButton;
		}
	}
	
	private void playButtonSound()
	{
		GamePlayUtils.playButtonClickSound ();
	}
}
