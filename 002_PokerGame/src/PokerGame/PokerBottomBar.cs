/*
 * Drives the action bar at the bottom of a poker table. Server turn data (GamePlayNotif,
 * GamePlayTurn) decides which buttons or pre-selection checkboxes are shown and where they sit.
 * Clicks come through a static event: on the local player's turn they become GamePlayMessage
 * sends, and off-turn they tick or untick a pre-selection. startPlayerTurn, handleGamePlayTurn and
 * setState share _preSelectedButtonId, _preSelActionHappen, _gamePlayTurn and
 * _currentPlayOptionsState. Once a pre-selected action has been sent, the next actual-turn
 * handleGamePlayTurn returns before building any buttons.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

using PokerMessage;
using CommonLibrary;
using CommonMessage;
using DG.Tweening;
using CommonBridge;

namespace PokerGame
{
	public class PokerBottomBar : MonoBehaviour
	{
		public GameObject foldButton = null;
		public GameObject callButton = null;
		public GameObject checkButton = null;
		public GameObject betButton = null;
		public GameObject allInButton = null;
		public GameObject raiseButton = null;
		public GameObject betActiveButton = null;
		public GameObject checkChkButton = null;
		public GameObject checkFoldButton = null;
		public GameObject checkCallButton = null;
		public GameObject checkOrFoldButton = null;
		public GameObject callAnyButton = null;
		public GameObject infoBar = null;
		public GameObject gamePlayButtons = null;
		public GameObject nextGameMsg = null;
		public GameObject raiseSlider = null;

		public Text tableIdTxt = null;
		public Text playerIdTxt = null;
		public Text smallBlindValue = null;
		public Text bigBlindValue = null;
		public Text minBuyInValue = null;
		public Text maxBuyInValue = null;
		public Text callValue = null;
		public Text allInValue = null;
		public Text checkCallValue = null;

		/// <summary>
		/// Twelve slots indexed by GamePlayButtons values and filled in initUserActionButtons.
		/// Loops over all slots use this array, while disablePlayButtons hides every child of
		/// gamePlayButtons instead.
		/// </summary>
		private GameObject[] _bottomBarGameObjects = new GameObject[12];
		/// <summary>
		/// The last amount written to a call, check-call or all-in label. startPlayerTurn uses it
		/// as the default amount for a pre-selected action, and resetValues sets it back to 0.
		/// </summary>
		private long _betAmount = 0;
		/// <summary>
		/// Id of the ticked pre-selection checkbox, such as "callAny" or "checkOrFold". The empty
		/// string means nothing is pre-selected.
		/// </summary>
		private string _preSelectedButtonId = string.Empty;
		private bool _isMyTurn = false;
		private bool _isFirstTimePlayerTurn = false;
		/// <summary>
		/// Set when a checkbox is ticked, when a pre-selected action is sent, and in
		/// clearPreSelections. While it is true, the next actual-turn handleGamePlayTurn skips
		/// building buttons, and off-turn calls do not carry callAny or checkOrFold ticks forward.
		/// </summary>
		private bool _preSelActionHappen = false;
		/// <summary>
		/// Carry-over ticks that setState applies while it rebuilds and then clears. If setState
		/// returns early, they stay set until the next rebuild.
		/// </summary>
		private bool _isCallAnyPreSelected = false;
		private bool _isCheckOrFoldSelected = false;
		private bool _isSliderActive = false;
		/// <summary>
		/// Latest turn options passed to setState. Later clicks read callValue, allInValue and
		/// betAmounts from it.
		/// </summary>
		private GamePlayTurn _gamePlayTurn = null;

		private long _callAnyValue = 0;
		/// <summary>
		/// Read and reset by the next startPlayerTurn, which then ignores whatever pre-selection is
		/// pending.
		/// </summary>
		private bool _forceClearPreSelections = false;
		/// <summary>
		/// setState compares the incoming state with this value to decide whether it can skip
		/// rebuilding the buttons.
		/// </summary>
		private int _currentPlayOptionsState = 0;

		/// <summary>
		/// True when the slider was opened from bet and false when opened from raise. It chooses
		/// CHIP_UPVALUE or CHIP_MEDIUMVALUE once betActive confirms the amount.
		/// </summary>
		private bool _isBet = true;
		#region UNITY_FUNCTIONS
		// Use this for initialization
		void Start()
		{
			initUserActionButtons();
		}

		void OnEnable()
		{
			// The event is static, so removing the handler in OnDisable stops a disabled bar from
			// acting on clicks.
			PokerGamePlayButtonScript.OnPlayButClicked += GamePlayButtonClicked;
		}

		void OnDisable()
		{
			PokerGamePlayButtonScript.OnPlayButClicked -= GamePlayButtonClicked;
		}
		#endregion

		#region PRIVATE FUNCTIONS
		/// <summary>
		/// Each button goes into the array slot given by its enum value, so the per-button loops
		/// and getGamePlayButtonScript can find it by index. The trailing setUserTurn(false) marks
		/// every button as off-turn and hides the raise slider.
		/// </summary>
		private void initUserActionButtons()
		{
			_bottomBarGameObjects.SetValue(foldButton, (int)GamePlayButtons.FOLD);
			_bottomBarGameObjects.SetValue(callButton, (int)GamePlayButtons.CALL);
			_bottomBarGameObjects.SetValue(checkButton, (int)GamePlayButtons.CHECK);
			_bottomBarGameObjects.SetValue(betButton, (int)GamePlayButtons.BET);
			_bottomBarGameObjects.SetValue(allInButton, (int)GamePlayButtons.ALLIN);
			_bottomBarGameObjects.SetValue(raiseButton, (int)GamePlayButtons.RAISE);
			_bottomBarGameObjects.SetValue(checkChkButton, (int)GamePlayButtons.CHECK_CHECK);
			_bottomBarGameObjects.SetValue(checkFoldButton, (int)GamePlayButtons.CHECK_FOLD);
			_bottomBarGameObjects.SetValue(checkCallButton, (int)GamePlayButtons.CHECK_CALL);
			_bottomBarGameObjects.SetValue(checkOrFoldButton, (int)GamePlayButtons.CHECK_OR_FOLD);
			_bottomBarGameObjects.SetValue(callAnyButton, (int)GamePlayButtons.CALL_ANY);
			_bottomBarGameObjects.SetValue(betActiveButton, (int)GamePlayButtons.BET_ACTIVE);
			setUserTurn(false);
		}

		/// <summary>
		/// The info bar and the gamePlayButtons container are shown in turn, never together. The
		/// second flag separately toggles each child of the info bar, so the bar can be active
		/// while its content is hidden. gamePlayButtons is toggled even when infoBar is null.
		/// </summary>
		public void showInfoBar(bool isVisible, bool displayInfoBarContent = true)
		{
			if (infoBar != null)
			{
				infoBar.SetActive(isVisible);

				Transform tr = infoBar.transform;
				foreach (Transform childTransform in tr)
				{
					childTransform.gameObject.SetActive(displayInfoBarContent);
				}
			}
			gamePlayButtons.SetActive(!isVisible);
		}

		/// <summary>
		/// The small blind label shows jackpotValue and the big blind label shows double it. For
		/// example, 50 gives 50 and 100.
		/// </summary>
		public void updateInfoBar(TableInfo ti)
		{
			if (ti != null)
			{
				smallBlindValue.text = PokerGameData.getFormattedAmountString(ti.jackpotValue, 999);
				bigBlindValue.text = PokerGameData.getFormattedAmountString(2 * ti.jackpotValue, 999);
				minBuyInValue.text = PokerGameData.getFormattedAmountString(ti.minBuyin, 999);
				maxBuyInValue.text = PokerGameData.getFormattedAmountString(ti.maxBuyin, 999);
			}
		}

		public void resetValues()
		{
			_preSelectedButtonId = string.Empty;
			_betAmount = 0;
			resetButtonsAfterTurn();
		}

		/// <summary>
		/// Expects a non-null object, because SetActive runs before enableButton's null check.
		/// </summary>
		private void activateButton(GameObject buttonGameObj, bool isEnabled)
		{
			buttonGameObj.SetActive(isEnabled);
			enableButton(buttonGameObj, isEnabled);
		}

		private void enableButton(GameObject buttonGameObj, bool isEnabled)
		{
			if (buttonGameObj != null)
			{
				Button buttonObj = buttonGameObj.GetComponent<Button>();
				if (buttonObj != null)
				{
					buttonObj.interactable = isEnabled;

					PokerGamePlayButtonScript pokerGamePlayButtonObj = buttonGameObj.GetComponent<PokerGamePlayButtonScript>();
					if (pokerGamePlayButtonObj != null)
					{
						pokerGamePlayButtonObj.setLabelColor(isEnabled);
					}
				}
			}
		}

		/// <summary>
		/// Runs when the server announces whose turn it is. If it is the local player's turn and a
		/// pre-selection is pending and still valid, the matching action is sent at once. In every
		/// other case the seat's turn timer is started, receiving playTimeout divided by 1000 as
		/// integer division, so 15000 becomes 15.
		/// </summary>
		public void startPlayerTurn(GamePlayNotif gpn, long totalTime)
		{
			long playingUserID = gpn.playingUser;

			long betAmount = _betAmount;
			long turnBetAmount = gpn.betAmount;

			// Stored, but nothing in this class reads it.
			_callAnyValue = gpn.betAmount;

			// The call value of the previous turn, or 0 when no turn has been stored yet.
			long prevBetAmount = 0;
			if (_gamePlayTurn != null)
			{
				prevBetAmount = _gamePlayTurn.callValue;
			}
			int actionType = -1;

			// A pre-selection goes stale when the bet situation changed after it was ticked. For
			// example, "checkChk" is dropped when the new bet is 200, and "checkCall" is dropped
			// when the call moved from 100 to 200.
			bool isCheckSelectedWhenBetValueChange = (_preSelectedButtonId == "checkChk" && turnBetAmount != 0)
												|| (_preSelectedButtonId == "checkCall" && turnBetAmount == 0)
												|| (_preSelectedButtonId == "checkCall" && prevBetAmount != 0 && prevBetAmount != turnBetAmount);

			bool isClearPreSelections = isCheckSelectedWhenBetValueChange;
			if (_forceClearPreSelections)
			{
				isClearPreSelections = true;
				_forceClearPreSelections = false;
			}
			if (playingUserID == UserData.Instance.playerID && _preSelectedButtonId != string.Empty && !isClearPreSelections)
			{
				_preSelActionHappen = true;

				// Starts from the default action for the button id. The branches below override
				// the amount or the action for the check-style and any-style ids.
				actionType = PokerGameData.Instance.getActionTypeFromButton(_preSelectedButtonId);
				if (_preSelectedButtonId == "checkChk" || _preSelectedButtonId == "checkFold")
				{
					betAmount = 0;
				}
				if (_preSelectedButtonId == "checkCall")
				{
					turnBetAmount = 0;
				}

				//This is a special  case for call any and checkOrFold to map their actions to fold,check or call depending on the bet amounts
				if (_preSelectedButtonId == "callAny")
				{
					// Call-any sends whatever the notification's bet is, for example 300. When the
					// bet is 0 it becomes a CHECK with amount 0.
					betAmount = turnBetAmount;

					if (turnBetAmount == 0)
					{
						actionType = (int)ActionType.CHECK;
					}
				}

				if (_preSelectedButtonId == "checkOrFold")
				{
					// Check-or-fold always sends amount 0. A bet of 0 or less gives CHECK, and
					// anything higher, such as 100, gives FOLD.
					bool isValidCheck = turnBetAmount <= 0;
					betAmount = 0;

					if (isValidCheck)
					{
						actionType = (int)ActionType.CHECK;
					}
					else
					{
						actionType = (int)ActionType.FOLD;
					}
				}

				if (actionType == -1)
				{
					Debug.LogError("##Action type -1. Fix this");
				}

				// Runs before the send, so that the server's echo of this turn reaches
				// handleGamePlayTurn with _preSelActionHappen already true and does not show the
				// buttons again.
				resetCheckBoxes();
				clearPreSelections();

				sendGamePlayMessage(actionType, betAmount);
			}
			else
			{
				_preSelActionHappen = false;
				// Assumes the seat lookup finds a view for the playing user.
				PokerPlayerView playerView = PokerGameController.Instance.GetPokerSeat().getPlayerViewFromPlayerID(gpn.playingUser);
				playerView.setTurn(true, gpn.playTimeout / 1000);
			}
		}

		public void clearPreSelections()
		{
			_preSelActionHappen = true;     //such that bot bar should not enable buttons and wait for same message to come back
			_forceClearPreSelections = true;
			_currentPlayOptionsState = 0;   //because received message will have same state as previous state which is flooded
			_preSelectedButtonId = string.Empty;
		}

		/// <summary>
		/// When isActualTurn is true, it refreshes the slider, marks the turn and makes the buttons
		/// interactable. It then picks a layout from the allowed actions, checked in the order
		/// written, so fold, call, raise and allIn all true gives FoldCallRaise. Any combination
		/// without fold throws. Off-turn, it shows pre-selection checkboxes instead, or hides
		/// everything for a player who can do nothing.
		/// </summary>
		public void handleGamePlayTurn(GamePlayTurn gt, bool isActualTurn)
		{
			bool isPreSelectionActive = true;
			if (isActualTurn)
			{
				updateBetValues(gt);
				setUserTurn(true);
				activateButtons();
				resetCheckBoxes();
				showInfoBar(false, false);

				// A pre-selected action was already sent for this turn. The flag is consumed and
				// no buttons are built.
				if (_preSelActionHappen)
				{
					_preSelActionHappen = false;
					return;
				}

				if (gt.fold && gt.check && gt.raise)
				{
					setState(PokerGameData.GamePlayState.e_StateFoldCheckRaise, gt);
				}
				else if (gt.fold && gt.call && gt.raise)
				{
					setState(PokerGameData.GamePlayState.e_StateFoldCallRaise, gt);
				}
				else if (gt.fold && gt.check && gt.allIn)
				{
					setState(PokerGameData.GamePlayState.e_StateFoldCheckAllIn, gt);
				}
				else if (gt.fold && gt.check && gt.bet)
				{
					setState(PokerGameData.GamePlayState.e_StateFoldCheckBet, gt);
				}
				else if (gt.fold && gt.call && gt.bet)
				{
					setState(PokerGameData.GamePlayState.e_StateFoldCallBet, gt);
				}
				else if (gt.fold && gt.call && gt.allIn)
				{
					setState(PokerGameData.GamePlayState.e_StateFoldCallAllIn, gt);
				}
				else if (gt.fold && gt.allIn)
				{
					setState(PokerGameData.GamePlayState.e_StateFoldAllIn, gt);
				}
				else if (gt.fold && gt.call)
				{
					setState(PokerGameData.GamePlayState.e_StateFoldCall, gt);
				}
				else if (gt.fold && gt.check)
				{
					setState(PokerGameData.GamePlayState.e_StateFoldCheck, gt);
				}
				else
				{
					throw new Exception("Error ! Unknown state encountered" + gt.toJSON());
				}
			}
			else
			{
				setUserTurn(false);
				bool callAnySelected = false;
				bool checkOrFoldSelected = false;

				// startPlayerTurn clears this flag for another player's turn, so a tick that is
				// still pending is carried into the rebuilt checkboxes.
				if (!_preSelActionHappen)
				{
					callAnySelected = _preSelectedButtonId == "callAny";
					checkOrFoldSelected = _preSelectedButtonId == "checkOrFold";
				}

				if (gt.fold && gt.call)
				{
					retainPreviousSelection(callAnySelected, checkOrFoldSelected);
					setState(PokerGameData.GamePlayState.e_StateFoldCallAny, gt);
				}
				else if (gt.fold && gt.check)
				{
					retainPreviousSelection(callAnySelected, checkOrFoldSelected);
					setState(PokerGameData.GamePlayState.e_StateCheckOrFoldCheckCallAny, gt);
				}
				else if (!gt.fold && !gt.check && !gt.call && !gt.allIn)         //All-In player
				{
					disablePlayButtons();
				}
			}
		}

		/// <summary>
		/// Passes the turn's amounts to the raise slider when it has a RaiseSliderScript.
		/// </summary>
		public void updateBetValues(GamePlayTurn gpt)
		{
			RaiseSliderScript rss = raiseSlider.GetComponent<RaiseSliderScript>();
			if (rss != null)
			{
				rss.updateBetValues(gpt);
			}
		}

		private void retainPreviousSelection(bool callAnyPreSelected, bool checkOrFoldSelected)
		{
			_isCallAnyPreSelected = callAnyPreSelected;
			_isCheckOrFoldSelected = checkOrFoldSelected;
		}

		/// <summary>
		/// Shows only the buttons for the given layout and places them at fixed local positions.
		/// The rebuild is skipped when the layout is unchanged and the call value is zero or equal
		/// to the last one. For example, FoldCallAny with a call of 100 and then 200 is rebuilt,
		/// while 100 then 100 is not.
		/// </summary>
		public void setState(PokerGameData.GamePlayState playOptionsState, GamePlayTurn gpt)
		{
			// lastCallValue holds the call value from the previous turn, or -1 when none exists.
			long newCallValue = gpt.callValue;
			long lastCallValue = -1;
			if (_gamePlayTurn != null)
			{
				lastCallValue = _gamePlayTurn.callValue;
			}

			// Stored before the early return, so clicks always read the newest turn even when the
			// buttons are not rebuilt.
			_gamePlayTurn = gpt;

			bool skipRebuild = true;
			if ((int)playOptionsState == _currentPlayOptionsState)
			{
				if (newCallValue != 0 && newCallValue != lastCallValue)
				{
					skipRebuild = false;
				}

				if (skipRebuild)
				{
					return;
				}
			}

			_currentPlayOptionsState = (int)playOptionsState;
			// Every button is hidden first, and each case then activates only the buttons it
			// needs.
			showInfoBar(false, false);
			disablePlayButtons();

			PokerGamePlayButtonScript pokerGamePlayButtonScript = null;

			switch (playOptionsState)
			{
				case PokerGameData.GamePlayState.e_StateFoldCheckRaise:
					activateButton(foldButton, true);
					activateButton(checkButton, true);
					activateButton(raiseButton, true);

					foldButton.transform.localPosition = new Vector3(-306, -27);
					checkButton.transform.localPosition = new Vector3(79, -27);
					raiseButton.transform.localPosition = new Vector3(464, -27);
					break;

				case PokerGameData.GamePlayState.e_StateFoldCallRaise:
					activateButton(foldButton, true);
					activateButton(callButton, true);
					activateButton(raiseButton, true);

					updateCallText();

					foldButton.transform.localPosition = new Vector3(-306, -27);
					callButton.transform.localPosition = new Vector3(79, -33);
					raiseButton.transform.localPosition = new Vector3(467, -27);
					break;

				case PokerGameData.GamePlayState.e_StateFoldCheckAllIn:
					activateButton(foldButton, true);
					activateButton(checkButton, true);
					activateButton(allInButton, true);

					updateAllInText();

					foldButton.transform.localPosition = new Vector3(-311, -27);
					checkButton.transform.localPosition = new Vector3(26, -27);
					allInButton.transform.localPosition = new Vector3(416, -31);
					break;

				case PokerGameData.GamePlayState.e_StateFoldCheckBet:
					activateButton(foldButton, true);
					activateButton(checkButton, true);
					activateButton(betButton, true);

					foldButton.transform.localPosition = new Vector3(-306, -27);
					checkButton.transform.localPosition = new Vector3(79, -27);
					betButton.transform.localPosition = new Vector3(464, -27);
					break;

				// FoldCallBet, FoldCall and FoldCheck set no positions, so their buttons keep the
				// positions from the last layout that placed them.
				case PokerGameData.GamePlayState.e_StateFoldCallBet:
					activateButton(foldButton, true);
					activateButton(callButton, true);
					activateButton(betButton, true);
					updateCallText();
					break;

				case PokerGameData.GamePlayState.e_StateFoldCallAllIn:
					activateButton(foldButton, true);
					activateButton(callButton, true);
					activateButton(allInButton, true);

					updateCallText();
					updateAllInText();

					foldButton.transform.localPosition = new Vector3(-306, -27);
					callButton.transform.localPosition = new Vector3(39.9f, -33);
					allInButton.transform.localPosition = new Vector3(441, -31);
					break;

				case PokerGameData.GamePlayState.e_StateFoldAllIn:
					activateButton(foldButton, true);
					activateButton(allInButton, true);

					updateAllInText();

					foldButton.transform.localPosition = new Vector3(-212, -27);
					allInButton.transform.localPosition = new Vector3(255, -31);
					break;

				case PokerGameData.GamePlayState.e_StateFoldCall:
					activateButton(foldButton, true);
					activateButton(callButton, true);

					updateCallText();
					break;

				case PokerGameData.GamePlayState.e_StateCheckOrFoldCheckCallAny:
					activateButton(checkOrFoldButton, true);
					activateButton(checkChkButton, true);
					activateButton(callAnyButton, true);

					// The check-or-fold box is fetched straight from its object, because
					// getGamePlayButtonScript has no "checkOrFold" case.
					if (_isCheckOrFoldSelected)
					{
						pokerGamePlayButtonScript = getGamePlayButtonScriptObject(checkOrFoldButton);
						pokerGamePlayButtonScript.selectCheckBox(true);
					}

					if (_isCallAnyPreSelected)
					{
						pokerGamePlayButtonScript = getGamePlayButtonScript("callAny");
						pokerGamePlayButtonScript.selectCheckBox(true);
					}

					checkOrFoldButton.transform.localPosition = new Vector3(-279, -29);
					checkChkButton.transform.localPosition = new Vector3(95f, -27);
					callAnyButton.transform.localPosition = new Vector3(465, -25);
					break;

				case PokerGameData.GamePlayState.e_StateFoldCallAny:
					activateButton(checkFoldButton, true);
					activateButton(checkCallButton, true);
					activateButton(callAnyButton, true);

					// A check-or-fold tick from the earlier layout is shown on the checkFold box
					// in this one.
					if (_isCheckOrFoldSelected)
					{
						pokerGamePlayButtonScript = getGamePlayButtonScript("checkFold");
						pokerGamePlayButtonScript.selectCheckBox(true);
					}

					if (_isCallAnyPreSelected)
					{
						pokerGamePlayButtonScript = getGamePlayButtonScript("callAny");
						pokerGamePlayButtonScript.selectCheckBox(true);
					}

					updateCheckCallText();

					checkFoldButton.transform.localPosition = new Vector3(-306, -27);
					checkCallButton.transform.localPosition = new Vector3(78, -34);
					callAnyButton.transform.localPosition = new Vector3(465, -25);
					break;

				case PokerGameData.GamePlayState.e_StateFoldCheck:
					activateButton(foldButton, true);
					activateButton(checkButton, true);
					break;

				default:
					Debug.LogError("##Unhandled Game Play State" + playOptionsState + "Fix this");
					break;
			}

			// The carry-over ticks are used by one rebuild only.
			_isCallAnyPreSelected = false;
			_isCheckOrFoldSelected = false;
		}

		/// <summary>
		/// Shows the table id and the local player id, for example "TableID = 12 / 345".
		/// </summary>
		public void showTableId(long tableId)
		{
			if (tableIdTxt != null)
			{
				tableIdTxt.text = "TableID = " + tableId + " / " + UserData.Instance.playerID;
			}
		}

		/// <summary>
		/// Pushes the turn flag into every button script. GamePlayButtonClicked uses the same flag
		/// to treat a click as an action or as a checkbox toggle. Going off-turn also hides the
		/// raise slider.
		/// </summary>
		public void setUserTurn(bool myTurn)
		{
			_isMyTurn = myTurn;

			if (_bottomBarGameObjects != null)
			{
				for (int ctr = 0; ctr < _bottomBarGameObjects.Length; ctr++)
				{
					GameObject buttonObj = _bottomBarGameObjects[ctr];

					if (buttonObj != null)
					{
						PokerGamePlayButtonScript pokerGamePlayButtonObj = buttonObj.GetComponent<PokerGamePlayButtonScript>();

						if (pokerGamePlayButtonObj != null)
						{
							pokerGamePlayButtonObj.setMyTurn(myTurn);
						}
					}
				}
			}

			if (!_isMyTurn)
			{
				resetButtonsAfterTurn();
			}
		}

		/// <summary>
		/// Updates _betAmount as well as the label. The chip icon is repositioned by a DOTween
		/// callback 0.05 seconds later instead of immediately.
		/// </summary>
		private void updateCallText()
		{
			_betAmount = _gamePlayTurn.callValue;
			callValue.text = PokerGameData.getFormattedAmountString(_betAmount, 999999);
			Sequence sequence = DOTween.Sequence();
			sequence.SetDelay(0.05f);
			sequence.AppendCallback(() =>
			{
				PokerGamePlayButtonScript buttonScript = getGamePlayButtonScriptObject(callButton);
				if (buttonScript != null)
				{
					buttonScript.updateChipPos();
				}
			});
		}

		private void updateCheckCallText()
		{
			_betAmount = _gamePlayTurn.callValue;
			checkCallValue.text = PokerGameData.getFormattedAmountString(_betAmount, 999999);
			Sequence sequence = DOTween.Sequence();
			sequence.SetDelay(0.05f);
			sequence.AppendCallback(() =>
			{
				PokerGamePlayButtonScript buttonScript = getGamePlayButtonScriptObject(checkCallButton);
				if (buttonScript != null)
				{
					buttonScript.updateChipPos();
				}
			});
		}

		private void updateAllInText()
		{
			// In FoldCallAllIn this runs after updateCallText, so _betAmount ends up holding
			// allInValue.
			_betAmount = _gamePlayTurn.allInValue;
			allInValue.text = PokerGameData.getFormattedAmountString(_betAmount, 999999);
			Sequence sequence = DOTween.Sequence();
			sequence.SetDelay(0.05f);
			sequence.AppendCallback(() =>
			{
				PokerGamePlayButtonScript buttonScript = getGamePlayButtonScriptObject(allInButton);
				if (buttonScript != null)
				{
					buttonScript.updateChipPos();
				}
			});
		}

		public void resetButtonsAfterTurn()
		{
			raiseSlider.SetActive(false);
		}

		/// <summary>
		/// Hides every child of the container, whether or not it is registered in the array, then
		/// hides the slider and stops all loading animations.
		/// </summary>
		public void disablePlayButtons()
		{
			for (int ctr = 0; ctr < gamePlayButtons.transform.childCount; ctr++)
			{
				GameObject gameObj = gamePlayButtons.transform.GetChild(ctr).gameObject;

				if (gameObj != null)
				{
					gameObj.SetActive(false);
				}
			}

			raiseSlider.SetActive(false);
			disableLoadingAnimationForAll();
		}

		private void disableLoadingAnimationForAll()
		{
			if (_bottomBarGameObjects != null)
			{
				int count = _bottomBarGameObjects.GetLength(0);
				for (int ctr = 0; ctr < count; ctr++)
				{
					GameObject buttonObj = _bottomBarGameObjects[ctr];

					if (buttonObj != null)
					{
						PokerGamePlayButtonScript pokerGamePlayButtonObj = getGamePlayButtonScriptObject(buttonObj);

						if (pokerGamePlayButtonObj != null)
						{
							pokerGamePlayButtonObj.showLoadingAnimation(false);
						}
					}
				}
			}
		}
		#endregion

		#region BUTTON_PROCESS
		private void GamePlayButtonClicked(string buttonId, string buttonName, bool isCheckBoxSelected)
		{
			if (_isMyTurn)
			{
				deactivateButtons(buttonId);
				handleButtonAction(buttonId);
			}
			else
			{
				handleCheckBoxSelection(buttonId, buttonName, isCheckBoxSelected);
			}
		}

		/// <summary>
		/// Bet and raise only open the slider, so they leave the buttons usable. Any other click
		/// locks all twelve buttons until activateButtons runs on the next actual turn. The
		/// disabled color is set to white so locked buttons keep that tint. Every slot must hold an
		/// object with a Button.
		/// </summary>
		private void deactivateButtons(string buttonId)
		{
			if (buttonId == "bet" || buttonId == "raise")
			{
				return;
			}

			foreach (GameObject gameObj in _bottomBarGameObjects)
			{
				gameObj.GetComponent<Button>().interactable = false;
				ColorBlock cb = gameObj.GetComponent<Button>().colors;
				cb.disabledColor = Color.white;
				gameObj.GetComponent<Button>().colors = cb;
			}
		}

		private void activateButtons()
		{
			foreach (GameObject gameObj in _bottomBarGameObjects)
			{
				gameObj.GetComponent<Button>().interactable = true;
			}
		}

		/// <summary>
		/// Ticking a box unticks every other button whose GameObject name differs from buttonName,
		/// so at most one pre-selection stays ticked. Unticking clears the id, after tracking it.
		/// </summary>
		private void handleCheckBoxSelection(string buttonId, string buttonName, bool isCheckBoxSelected)
		{
			GamePlayUtils.playButtonClickSound();

			if (isCheckBoxSelected)
			{
				_preSelActionHappen = true;
				_preSelectedButtonId = buttonId;

				if (_bottomBarGameObjects != null)
				{
					int count = _bottomBarGameObjects.GetLength(0);
					for (int ctr = 0; ctr < count; ctr++)
					{
						GameObject buttonObj = _bottomBarGameObjects[ctr];

						if (buttonObj != null && buttonObj.name != buttonName)
						{
							PokerGamePlayButtonScript pokerGamePlayButtonObj = buttonObj.GetComponent<PokerGamePlayButtonScript>();

							if (pokerGamePlayButtonObj != null)
							{
								pokerGamePlayButtonObj.selectCheckBox(false);
							}
						}
					}
				}
				trackPreCheck(_preSelectedButtonId);
			}
			else
			{
				_preSelActionHappen = false;
				trackUnCheck(_preSelectedButtonId);
				_preSelectedButtonId = string.Empty;
			}
		}

		/// <summary>
		/// Sends the action for a button clicked on the player's own turn. The amount defaults to
		/// the turn's callValue, check and fold send 0, allIn sends allInValue and allInRaise sends
		/// betAmounts[1]. Bet and raise only open the slider, and betActive sends the slider
		/// amount. Any other id sends nothing.
		/// </summary>
		private void handleButtonAction(string buttonClicked)
		{
			long betAmount = _gamePlayTurn.callValue;

			int actionType = PokerGameData.Instance.getActionTypeFromButton(buttonClicked);

			if (buttonClicked == "bet" || buttonClicked == "raise")
			{

				// The confirm button takes the x position of the clicked button but always the y
				// position of the raise button.
				float x = betButton.transform.localPosition.x;
				float y = betButton.transform.localPosition.y;

				if (buttonClicked == "raise")
				{
					x = raiseButton.transform.localPosition.x;
				}
				y = raiseButton.transform.localPosition.y;

                if(buttonClicked == "raise")
                {
                    _isBet = false;
                }
                else
                {
                    _isBet = true;
                }

				long chipUpValue = _gamePlayTurn.betAmounts[0];

				long mediumval = _gamePlayTurn.betAmounts[1];

				long topval = _gamePlayTurn.betAmounts[2];

				if (raiseSlider != null)
				{
					RaiseSliderScript rs = raiseSlider.GetComponent<RaiseSliderScript>();

					GamePlayUtils.playButtonClickSound();

					rs.resetSliderValue();

					raiseSlider.SetActive(true);

					if (betButton.activeSelf)
					{
						betButton.SetActive(false);
					}

					if (raiseButton.activeSelf)
					{
						raiseButton.SetActive(false);
					}

					// betActive replaces bet or raise while the slider is open. A later betActive
					// click reads the amount from the slider.
					if (betActiveButton.activeSelf == false)
					{
						betActiveButton.SetActive(true);

                            betActiveButton.transform.localPosition = new Vector3(x, y);
                       
					}
				}
				trackRaiseButtonClick(_gamePlayTurn.callValue);
			}
			else if (buttonClicked == "betActive")
			{
				if (raiseSlider != null)
				{
					RaiseSliderScript rs = raiseSlider.GetComponent<RaiseSliderScript>();


					// A betActive click with the slider hidden sends nothing.
					if (raiseSlider.activeSelf)
					{

						betAmount = rs.getCurrentBetAmount();

						raiseSlider.SetActive(false);

                        if (_isBet)
                        {
                            actionType = (int)ActionType.CHIP_UPVALUE;//Send Slice Value
                        }
                        else
                        {
                            actionType = (int)ActionType.CHIP_MEDIUMVALUE;//Send Slice Value
                        }
						
						sendGamePlayMessage(actionType, betAmount);
					}
				}
			}
			else if (buttonClicked == "check" || buttonClicked == "fold")
			{
				betAmount = 0;

				if (raiseSlider.activeSelf)
				{
					raiseSlider.SetActive(false);
				}
				sendGamePlayMessage(actionType, betAmount);
			}
			else if (buttonClicked == "call")
			{
				// Only logs a zero call value, and the message is still sent.
				if (betAmount == 0)
				{
					Debug.LogError("####Bet Amount is Null in Call. Needs to be fixed##" + _gamePlayTurn.toJSON());
				}

				if (raiseSlider.activeSelf)
				{
					raiseSlider.SetActive(false);
				}
				sendGamePlayMessage(actionType, betAmount);
			}
			else if (buttonClicked == "allIn")
			{
				sendGamePlayMessage(actionType, _gamePlayTurn.allInValue);
			}
			else if (buttonClicked == "allInRaise")
			{
				long allInRaiseAmount = _gamePlayTurn.betAmounts[1];
				sendGamePlayMessage(actionType, allInRaiseAmount);
			}
		}

		public void resetCheckBoxes()
		{
			if (_bottomBarGameObjects != null)
			{
				for (int ctr = 0; ctr < _bottomBarGameObjects.Length; ctr++)
				{
					GameObject buttonObj = _bottomBarGameObjects[ctr];

					if (buttonObj != null)
					{
						PokerGamePlayButtonScript pokerGamePlayButtonObj = buttonObj.GetComponent<PokerGamePlayButtonScript>();

						if (pokerGamePlayButtonObj != null)
						{
							pokerGamePlayButtonObj.selectCheckBox(false);
						}
					}
				}
			}
		}

		/// <summary>
		/// Sends the action to the table named by the cached TableInfo's receiverID, or to -1 when
		/// no TableInfo is cached.
		/// </summary>
		public void sendGamePlayMessage(int actionTypeVal, long betAmount)
		{
			long tableId = -1;
			TableInfo ti = GameData.Instance.getSocketMessage<TableInfo>();

			if (ti != null)
			{
				tableId = ti.receiverID;
			}

			GamePlayMessage gpm = new GamePlayMessage();
			gpm.receiverID = tableId;
			gpm.actionType = actionTypeVal;
			gpm.betAmount = betAmount;

			AudioPlayer.instance.stopSound(1);

			MessageHandler.Instance.sendMessage(gpm);
		}
		#endregion

		#region RESPONSE_HANDLING
		/// <summary>
		/// After the server responds, the pressed button's loading animation stops and the bar
		/// returns to the off-turn state.
		/// </summary>
		public void updateServerResponse(string pressedButton)
		{
			showWaitAnimation(false, pressedButton);
			setUserTurn(false);
		}
		#endregion

		#region HELPER
		void showLog(string msg)
		{
			ParentController.showLog("PokerBottomBar : " + msg);
		}

		private void showWaitAnimation(bool isVisible, string pressedButton)
		{
			PokerGamePlayButtonScript pokerGamePlayButtonObj = getGamePlayButtonScript(pressedButton);

			showLog("showWaitAnimation : gpbs = " + pokerGamePlayButtonObj);
			if (pokerGamePlayButtonObj != null)
			{
				pokerGamePlayButtonObj.showLoadingAnimation(isVisible);
			}
		}

		/// <summary>
		/// Maps a button id to its button script. "allInRaise" shares the ALLIN slot, and ids with
		/// no case, such as "checkChk", "checkCall", "checkOrFold" or "betActive", return null.
		/// </summary>
		private PokerGamePlayButtonScript getGamePlayButtonScript(string buttonName)
		{
			PokerGamePlayButtonScript buttonObjScript = null;

			switch (buttonName)
			{
				case "fold":
					buttonObjScript = getGamePlayButtonScriptObject(_bottomBarGameObjects[(int)GamePlayButtons.FOLD]);
					break;
				case "call":
					buttonObjScript = getGamePlayButtonScriptObject(_bottomBarGameObjects[(int)GamePlayButtons.CALL]);
					break;
				case "raise":
					buttonObjScript = getGamePlayButtonScriptObject(_bottomBarGameObjects[(int)GamePlayButtons.RAISE]);
					break;
				case "check":
					buttonObjScript = getGamePlayButtonScriptObject(_bottomBarGameObjects[(int)GamePlayButtons.CHECK]);
					break;
				case "bet":
					buttonObjScript = getGamePlayButtonScriptObject(_bottomBarGameObjects[(int)GamePlayButtons.BET]);
					break;
				case "allIn":
					buttonObjScript = getGamePlayButtonScriptObject(_bottomBarGameObjects[(int)GamePlayButtons.ALLIN]);
					break;
				case "allInRaise":
					buttonObjScript = getGamePlayButtonScriptObject(_bottomBarGameObjects[(int)GamePlayButtons.ALLIN]);
					break;
				case "checkFold":
					buttonObjScript = getGamePlayButtonScriptObject(_bottomBarGameObjects[(int)GamePlayButtons.CHECK_FOLD]);
					break;
				case "callAny":
					buttonObjScript = getGamePlayButtonScriptObject(_bottomBarGameObjects[(int)GamePlayButtons.CALL_ANY]);
					break;
				default:
					break;
			}

			return buttonObjScript;
		}

		private PokerGamePlayButtonScript getGamePlayButtonScriptObject(GameObject buttonObj)
		{
			PokerGamePlayButtonScript buttonObjScript = null;

			if (buttonObj != null)
			{
				buttonObjScript = buttonObj.GetComponent<PokerGamePlayButtonScript>();
			}

			return buttonObjScript;
		}
		#endregion

		#region TRACK
		/// <summary>
		/// Fills the shared TrackingData instance with table and game ids, the call amount and,
		/// when known, the chip stack, then tracks "PokerRaiseTap".
		/// </summary>
		private void trackRaiseButtonClick(long callAmount)
		{
			AccountDetailResponse ucChipResponse = GameData.Instance.getSocketMessage<AccountDetailResponse>();
			TrackingData trkData = TrackingData.Instance;
			trkData.setSt1(GameData.Instance.currTableID + "_" + GameData.Instance.gameId);
			trkData.setSt3(callAmount.ToString());
			if (ucChipResponse != null)
			{
				trkData.setValue("" + ucChipResponse.chipsStck);
			}
			trkData.setName("PokerRaiseTap");
			TrackingUtility.getInstance().trackAction(trkData);

		}

		/// <summary>
		/// The game id comes from the cached GameSetup and is 0 when none is cached. The raise
		/// tracker uses GameData.Instance.gameId instead.
		/// </summary>
		private void trackUnCheck(string buttonID)
		{
			AccountDetailResponse ucChipResponse = GameData.Instance.getSocketMessage<AccountDetailResponse>();

			TrackingData trkData = TrackingData.Instance;
			GameSetup gameSetup = GameData.Instance.getSocketMessage<GameSetup>();
			long gameModeId = 0;
			if (gameSetup != null)
			{
				gameModeId = gameSetup.gameId;
			}

			trkData.setSt1(GameData.Instance.currTableID + "_" + gameModeId);
			trkData.setSt3(buttonID);

			if (ucChipResponse != null)
			{
				trkData.setValue("" + ucChipResponse.chipsStck);
			}
			trkData.setName("UnselectsButton");
			TrackingUtility.getInstance().trackAction(trkData);
		}

		/// <summary>
		/// Records the id of the newly ticked pre-selection, built the same way as the untick
		/// record.
		/// </summary>
		private void trackPreCheck(string buttonID)
		{
			AccountDetailResponse ucChipResponse = GameData.Instance.getSocketMessage<AccountDetailResponse>();

			TrackingData trkData = TrackingData.Instance;
			GameSetup gameSetup = GameData.Instance.getSocketMessage<GameSetup>();
			long gameModeId = 0;
			if (gameSetup != null)
			{
				gameModeId = gameSetup.gameId;
			}

			trkData.setSt1(GameData.Instance.currTableID + "_" + gameModeId);
			trkData.setSt3(buttonID);
			if (ucChipResponse != null)
			{
				trkData.setValue("" + ucChipResponse.chipsStck);
			}
			trkData.setName("PreSelectsButton");
			TrackingUtility.getInstance().trackAction(trkData);
		}
        #endregion TRACK
	}


}
