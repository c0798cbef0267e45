/*
 * Drives the table scene: at start a coroutine steps through statesArray every two seconds, and
 * each step is applied to every player view. Result states also fill each view with card data from
 * setCardDummyData. Several coroutines call the jackpot, chat, dealer icon, timer and side-show
 * displays with fixed sample values and waits. showShowRequestAnimation carries a text group from
 * one player to another, then pulses and fades it. Its path uses the player1inShow and
 * player2inShow fields, which sideShowRequestAnimation sets.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using DG.Tweening;
using UnityEngine.UI;

public class GamePlayScene : MonoBehaviour
{
	public PlayerView[] playerViews;

	public CardDealing cardDealing;

	public SideShowScript sideshowScript;

	public TimeTicker velvofentext;

	/// <summary>
	/// The sequence StateChange plays: BLIND at about two seconds, then WINNERWITHOPEN at about
	/// four.
	/// </summary>
	PlayerView.PlayerStates[] statesArray = { PlayerView.PlayerStates.BLIND,
												PlayerView.PlayerStates.WINNERWITHOPEN
												};

	public Image showTextGrp;

	PlayerView player1inShow;

	PlayerView player2inShow;

	public JackpotScript jackpotScript;

	readonly string CLASSNAME = "GamePlayScene";

	void Start()
	{
		StartCoroutine(StateChange());
	}
	IEnumerator testForceSideShow()
	{
		yield return new WaitForSeconds(3.0f);
		sideShowRequestAnimation(playerViews[3], playerViews[0], true);
	}
	IEnumerator testJackpotHint()
	{
		yield return new WaitForSeconds(2.000f);
		jackpotScript.showHint();
		yield return new WaitForSeconds(3.000f);
		jackpotScript.showHint();
		yield return new WaitForSeconds(3.000f);
		jackpotScript.showHint();
		yield return new WaitForSeconds(3.000f);
		jackpotScript.showHint();

	}
	/// <summary>
	/// The second amount does not fit in an int, so showJackpotWinnerPopup's parameter must take a
	/// wider type.
	/// </summary>
	IEnumerator testJackpotWinnerPopup()
	{
		yield return new WaitForSeconds(2.000f);
		jackpotScript.showJackpotWinnerPopup(12300000);
		yield return new WaitForSeconds(8.000f);
		jackpotScript.showJackpotWinnerPopup(9999999999);

	}
	IEnumerator testJackpotTotal()
	{
		yield return new WaitForSeconds(2.000f);
		jackpotScript.showTotalJackpot(1000000,true);
		yield return new WaitForSeconds(2.000f);
		jackpotScript.showTotalJackpot(40000000,true);

	}
	IEnumerator testJackpotWinner()
	{
		yield return new WaitForSeconds(5.000f);
		string name = "AAAAAA";
		string url = "https://graph.facebook.com/1234567/picture?height=100&width=100";
		string  winamount = "100000000";
		jackpotScript.showJackpotWinner(true,name,url,winamount);
	}

	IEnumerator testchatbubble()
	{
		yield return new WaitForSeconds(2f);
		for (int j = 0; j < playerViews.Length; j++)
		{
			playerViews[j].showChatText("aaaaaaaaaaabbbbbbbbbbbccccccccccccc");
		}
	}
	IEnumerator testdealerIcon()
	{
		yield return new WaitForSeconds(2f);
		for (int j = 0; j < playerViews.Length; j++)
		{
			playerViews[j].showDealerIcon(true, true);
		}
	}
	IEnumerator testtimeTicker()
	{
		yield return new WaitForSeconds(2f);
		velvofentext.setTime(180000);
		velvofentext.start();
	}
	/// <summary>
	/// Plays the accept/reject animation on one player at a time, two seconds apart.
	/// </summary>
	IEnumerator testSideShow()
	{
		for (int i = 0; i < playerViews.Length; i++)
		{
			yield return new WaitForSeconds(2f);
			sideshowScript.showAcceptRejAnimation(true, playerViews[i]);
		}
	}
    // Update is called once per frame
    void Update()
	{
	}

	IEnumerator Dealing()
	{
		yield return new WaitForSeconds(2f);
		startCardDealing();
	}



	/// <summary>
	/// Each wait comes before its state, so nothing is applied during the first two seconds, and
	/// the coroutine ends after the last entry.
	/// </summary>
	IEnumerator StateChange()
	{
		for (int i = 0; i < statesArray.Length; i++)
		{
			yield return new WaitForSeconds(2);
			applyStateAt(i);
		}
	}

	public void startCardDealing()
	{
		cardDealing.doCardDealing(0, new List<PlayerView>(playerViews));
	}

	/// <summary>
	/// index must be valid for statesArray. The switch runs the extra work for the chosen state,
	/// and the loop at the end then sets the same state on every player view. showLog has an empty
	/// body, so the log lines produce no output. In WINNERWITHOPEN, setJackPotSplit(8989) runs once
	/// per player view because it sits inside the loop.
	/// </summary>
	public void applyStateAt(int index)
	{
		switch (statesArray[index])
		{
			case PlayerView.PlayerStates.JOINED:
				showLog("STATE FIREEEE--->>JOINED");
				break;
			case PlayerView.PlayerStates.LEFT:
				showLog("STATE FIREEEE--->>LEFT");
				break;
			case PlayerView.PlayerStates.PACKED:
				showLog("STATE FIREEEE--->>PACKED");
				break;
			case PlayerView.PlayerStates.DEALME:
				showLog("STATE FIREEEE--->>DEALME");
				break;
			case PlayerView.PlayerStates.SEEN:
				showLog("STATE FIREEEE--->>SEEN");
				break;
			case PlayerView.PlayerStates.BLIND:
				showLog("STATE FIREEEE--->>BLIND");
				break;
			case PlayerView.PlayerStates.WINNERWITHOPEN:
				showLog("STATE FIREEEE--->>WINNERWITHOPEN");
				for (int i = 0; i < playerViews.Length; i++)
				{
					playerViews[i].setCardDummyData();
					jackpotScript.setJackPotSplit(8989);
				}
				break;
			case PlayerView.PlayerStates.WINNERWITHCLOSE:
				showLog("STATE FIREEEE--->>WINNERWITHCLOSE");
				break;
			case PlayerView.PlayerStates.OPENCARDS:
				showLog("STATE FIREEEE--->>OPENCARDS");
				for (int i = 0; i < playerViews.Length; i++)
				{
					playerViews[i].setCardDummyData();
				}
				break;
			case PlayerView.PlayerStates.SIDESHOWWIN:
				showLog("STATE FIREEEE--->>SIDESHOWWIN");
				for (int i = 0; i < playerViews.Length; i++)
				{
					playerViews[i].setCardDummyData();
				}
				break;
			case PlayerView.PlayerStates.SIDESHOWLOSE:
				showLog("STATE FIREEEE--->>SIDESHOWLOSE");
				for (int i = 0; i < playerViews.Length; i++)
				{
					playerViews[i].setCardDummyData();
				}
				break;
			case PlayerView.PlayerStates.LOSERWITHOPEN:
				showLog("STATE FIREEEE--->>LOSERWITHOPEN");
				for (int i = 0; i < playerViews.Length; i++)
				{
					playerViews[i].setCardDummyData();
				}
				break;
			case PlayerView.PlayerStates.JACKPOTWIN:
				for (int i = 0; i < playerViews.Length; i++)
				{
					playerViews[i].setCardDummyData();
				}
				showLog("STATE FIREEEE--->>JACKPOTWIN");
				break;


		}
		for (int i = 0; i < playerViews.Length; i++)
		{
			playerViews[i].setState(statesArray[index]);
		}
	}

	public void onSomeButtonClick()
	{
		showLog("onSomeButtonClick");
	}

	/// <summary>
	/// Records the pair in the fields that showShowRequestAnimation later reads for its start and
	/// end points.
	/// </summary>
	private void sideShowRequestAnimation(PlayerView p1, PlayerView p2, bool isforcesideshow)
	{
		player1inShow = p1;
		player2inShow = p2;
		sideshowScript.sideShowRequestAnimation(p1, p2, isforcesideshow, playerViews);
	}

	private void killshowShowAnimation()
	{
		showTextGrp.gameObject.SetActive(false);
	}
	/// <summary>
	/// Duration is distance divided by 400 units per second, so players 800 units apart give a
	/// two-second move. The duration uses p1 and p2, but the move uses player1inShow and
	/// player2inShow, so both pairs must name the same players. The group starts at 0.7 scale and
	/// full opacity. On arrival it grows to 1.0 over 0.7 s. After a further 0.9 s it shrinks back
	/// to 0.7 and fades out over 0.7 s, and then it is hidden.
	/// </summary>
	private void showShowRequestAnimation(PlayerView p1, PlayerView p2)
	{
		float speedPxSec = 400;
		Vector3 start = new Vector3(p1.transform.position.x, p1.transform.position.y, 0.0f);
		Vector3 end = new Vector3(p2.transform.position.x, p2.transform.position.y, 0.0f);
		float durationSec = Vector3.Distance(start, end) / speedPxSec;
		showTextGrp.rectTransform.localScale = new Vector3(0.70f, 0.70f, 0.0f);
		showTextGrp.gameObject.SetActive(true);
		CanvasGroup sideshowTextCanvasGrp = showTextGrp.GetComponent<CanvasGroup>();
		sideshowTextCanvasGrp.alpha = 1.0f;
		Vector3 startPosition = new Vector3(player1inShow.transform.position.x, player1inShow.transform.position.y, 0.0f);
		showTextGrp.rectTransform.position = startPosition;
		Vector3 endpoint = new Vector3(player2inShow.transform.position.x, player2inShow.transform.position.y, 0.0f);
		showTextGrp.transform.
			DOMove(endpoint, durationSec).
			OnComplete(() =>
			{
				showTextGrp.transform.DOScale(new Vector3(1.0f, 1.0f, 1.0f), .7f);

				showTextGrp.transform
					.DOScale(new Vector3(.7f, .7f, 1.0f), .7f)
					.SetDelay(.9f);


				DOTween.To(() => sideshowTextCanvasGrp.alpha, x => sideshowTextCanvasGrp.alpha = x, 0.0f, .7f)
					.SetDelay(.9f)
					.OnComplete(() =>
					{
						showTextGrp.gameObject.SetActive(false);
					});
			});
	}


	private void showLog(string msg)
	{
	}
}
