/*
 * Lays out the lobby's row of play buttons from a pool of PlayButton instances and loops a sheen
 * across them. setButtons hides every pooled button, then takes inactive ones, creating a new
 * instance from the prefab when none is free, and fills each. Buttons stay in the pool for the
 * life of this object. Instance is a static handle set in Awake and cleared in OnDestroy.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using CommonLibrary;
using CommonMessage;
using DG.Tweening;
public class PlayNowButtons : MonoBehaviour {
	
	[SerializeField]
	private ScrollRect scrollRect;
	
	[SerializeField]
	private GameObject scrollContent;

	[SerializeField]
	private HorizontalLayoutGroup horizontalLayout;
	
	private GameObject prefabResource;
	
	/// <summary>
	/// Holds the last instance to run Awake.
	/// </summary>
	private static PlayNowButtons instance;
	private int countVal;
	private List<PlayButton> buttonPool = new List<PlayButton>();
	private float sheenTime = 0.5f;
	private Sequence sheenSequence;
	
	public static PlayNowButtons Instance {
		get {
			return instance;
		}
	}
	
	void Awake() {
		instance = this;
	}
	
	void OnDestroy() {
		instance = null;
		sheenSequence.Kill();
	}
	
	/// <summary>
	/// Sizes the strip to the full screen width and a fixed height of 400.
	/// </summary>
	void Start () {
		Vector2 size;
		size = new Vector2();
		size.x = GameData.TOTAL_SCREEN_WIDTH;
		size.y = 400.0f;
		
		transform.GetComponent<RectTransform>().sizeDelta = size;
	}

	public void setButtons(List<PlayButtonData> playNowButtons) {
		clearButtons();
		
		int count = playNowButtons.Count;
		if (count > 0) {
			// Below four buttons the gaps are equal, edges included. For a 1280 screen with three
			// 300-wide buttons: (1280-900)/4 = 95. The width probe returns an inactive pooled
			// button, which the loop below then takes first.
			if(count<4){
				float spacing = (GameData.TOTAL_SCREEN_WIDTH - getPlayButton().width*count)/(count+1);
				horizontalLayout.spacing = spacing;
				scrollRect.enabled = false;
			}else{
				horizontalLayout.spacing = 90.0f;
				RectTransform rectTransform = (RectTransform)horizontalLayout.transform;
				rectTransform.sizeDelta = new Vector2(getPlayButton().width, rectTransform.sizeDelta.y);
				scrollRect.enabled = true;
				scrollRect.horizontalNormalizedPosition = 0;
			}
			// Each button is activated before the next getPlayButton call, so the same inactive
			// button is never handed out twice.
			for (int i = 0; i < count; i++) {
				PlayButton button = getPlayButton();
				button.gameObject.SetActive(true);
				button.setButton(playNowButtons[i]);
			}
		}

		playSheen ();
	}
	
	/// <summary>
	/// Applies stakes to the first active button with that name; nothing happens when none matches.
	/// </summary>
	public void addMultipleStakes(string buttonName, List<TemplateDetailResponse> stakesList, int defaultStake) {
		for (int i = 0; i < buttonPool.Count; i++) {
			if (buttonPool[i].gameObject.activeSelf && buttonName.Equals(buttonPool[i].buttonName)) {
				buttonPool[i].setStakesList(stakesList, defaultStake);
				break;
			}
		}
	}
	
	public List<PlayButton> getButtons() {
		return buttonPool;
	}
	
	private void clearButtons() {
		for (int i = 0; i < buttonPool.Count; i++) {
			buttonPool[i].gameObject.SetActive(false);
		}
	}
	/// <summary>
	/// Reuses the first inactive button; otherwise loads the prefab once, caches it, and parents a
	/// new copy under the content without keeping world position. New buttons start inactive.
	/// </summary>
	private PlayButton getPlayButton () {
		for (int i = 0; i < buttonPool.Count; i++) {
			if (!buttonPool[i].gameObject.activeSelf) {
				return buttonPool[i];
			}
		}

		if (prefabResource == null) {
			prefabResource = GameLoader.Instance.GetLoadedGameObject ("Prefabs/Common/Lobby/PlayButton",false);
		}
		GameObject obj = Instantiate(prefabResource);
		PlayButton button = obj.GetComponent<PlayButton>();
		button.transform.SetParent(scrollContent.transform,false);
		button.gameObject.SetActive(false);
		
		buttonPool.Add(button);

		return button;
	}


	/// <summary>
	/// The move tween targets the first pooled button's shine, fixed when the sequence is built.
	/// Each loop's callback activates the shine of the next pooled button, inactive ones included,
	/// and wraps to 0 at the pool count.
	/// </summary>
	private void playSheen () {
		if (buttonPool.Count == 0) {
			return;
		}
		// One sheen loop runs at a time: a new set of buttons replaces the last loop.
		sheenSequence.Kill();
		Sequence mSequence = DOTween.Sequence();
		sheenSequence = mSequence;
		int sheenButtonIndex = 0;
		mSequence.Append(buttonPool[sheenButtonIndex].shineGameObj.transform.DOLocalMove(new Vector3(1f, 1f, 1f), sheenTime, false));
		mSequence.AppendCallback(() =>
			{
				buttonPool[sheenButtonIndex].shineGameObj.gameObject.SetActive(true);
				sheenButtonIndex++;
				if(sheenButtonIndex == buttonPool.Count){
					sheenButtonIndex = 0;
				}
			});
		mSequence.SetLoops(-1, LoopType.Restart);
		
	}
	/// <summary>
	/// Hides every pooled shine object but leaves the sheen sequence running.
	/// </summary>
	private void killSheen () {
		for (int i = 0; i < buttonPool.Count; i++) {
			PlayButton button = buttonPool[i];
			button.shineGameObj.SetActive(false);
		}
	}
	/// <summary>
	/// Only active buttons receive the resume time.
	/// </summary>
	public void onAppResume(long pauseTime) {
		for (int i = 0; i < buttonPool.Count; i++) {
			if (buttonPool[i].gameObject.activeSelf) {
				buttonPool[i].onAppResume(pauseTime);
			}
		}
	}
}
