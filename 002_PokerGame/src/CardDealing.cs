/*
 * Animates dealing three face-down cards to each player who is waiting to be dealt. doCardDealing
 * first removes earlier card backs, then spawns one card-back image per card under that chair's
 * layer. Each card is tweened from a fixed dealer spot to its hand slot while it scales and spins.
 * A card stays hidden until its scale tween starts, which shows it and plays the deal sound. Card
 * backs for the local seat are also kept in a second list, so dealAnimationPart1Over can grow them
 * to full size and, after the last one, tell every player to set the blind state.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using DG.Tweening;

public class CardDealing : MonoBehaviour {

    public Sprite		cardBack;
    /// <summary>
    /// One layer per chair number. cardBackObject parents each card under layers[chairNo], so there
    /// must be an entry for every chair that gets cards.
    /// </summary>
    public GameObject[] layers = new GameObject[5];
    private List<PlayerView> playerSequence;

    private List<GameObject> cardBackList = new List<GameObject>();
    private List<GameObject> myCards	  = new List<GameObject>();

    private Vector3 dealerPos = new Vector3(7f, 190f, 0);

    /// <summary>
    /// Cards go out round by round: card 0 to every player, then card 1, then card 2. Each card
    /// starts a quarter of the 0.65 s duration after the one before. With four players dealt, the
    /// twelve cards start at 0, 0.1625 … 1.7875 s after masterDelay. Null entries and players not
    /// in the DEALME state get no card and add no delay.
    /// </summary>
    public void doCardDealing(float masterDelay, List<PlayerView> playerSequence) {

        this.playerSequence = playerSequence;
        killandClear();
        float delay = 0f;
        float time = 0.65f;

        for(int j = 0; j < 3; j++) {

            // For each player
            for (int i = 0; i < playerSequence.Count; i++) {

                PlayerView playerView = playerSequence[i];

                if(playerView != null)
                {
                    if(playerView.getState() != PlayerView.PlayerStates.DEALME)
                        continue;

                    GameObject cardObj = cardBackObject(playerView.chairNumber);

                    // Kept hidden so the card does not sit at the dealer spot during its delay;
                    // startThrow shows it.
                    cardObj.SetActive(false);
                    cardObj.transform.localPosition = dealerPos;

                    // The target is the world position of hand slot j, read once here, so the
                    // slots must already be laid out before dealing.
                    Vector3 targetPosition = playerView.handCards.cardFront[j].transform.TransformPoint(new Vector3(0, 0, 0));
                    cardObj.transform.DOMove(targetPosition, time).SetDelay(delay + masterDelay);

                    // 0.72 is the same factor HandCards uses to shrink other seats' cards. The
                    // local seat grows to full size. Every card starts from the 0.3 scale set in
                    // cardBackObject.
                    Vector3 scale = new Vector3(0.72f, 0.72f);

                    if(playerView.chairNumber == GamePlayConstants.MY_SEAT_POS)
                    {
                        scale = new Vector3(1, 1);
                    }
                    Tween tween = cardObj.transform.DOScale(scale, time).SetDelay(delay + masterDelay);
                    // OnStart fires only after the delay has passed, so the card appears and the
                    // sound plays just as it starts moving.
                    tween.OnStart(() =>
                        {
                            startThrow(cardObj);
                        });

                    Vector3 rotation = new Vector3(0, 0, -360); 
                    cardObj.transform.DOLocalRotate(rotation, time, RotateMode.FastBeyond360).SetDelay(delay + masterDelay);

                    delay += time / 4;
                }
            }
        }
            
        
    }

    private void startThrow(GameObject cardObj)
    {
        cardObj.SetActive(true);
        AudioPlayer.instance.playSound(AudioPlayer.instance.CARD_DISTRIBUTION);
    }

    /// <summary>
    /// Grows the local seat's cards to full size in reverse dealing order, 0.075 s apart. The last
    /// tween belongs to the first card dealt, and its completion calls seeButtonAnimation. With no
    /// local cards no tween runs and seeButtonAnimation is never reached.
    /// </summary>
    void dealAnimationPart1Over(){
		float delay = 0f;
		float time = 0.3f;
		for(int i = 0; i < myCards.Count; i++){

			Tween scaleTween = myCards[myCards.Count - 1 - i].transform.DOScale(new Vector3(1, 1, 1), time).SetDelay(delay).SetEase(Ease.Linear);
			delay += time / 4;
			if(i == myCards.Count - 1){
				scaleTween.OnComplete(seeButtonAnimation);
			}
		}
	}

    /// <summary>
    /// Returns the first entry at the local seat. Returns null when no deal has set playerSequence
    /// yet, or when no entry matches.
    /// </summary>
    private PlayerView getMyPlayerView() {

        if(playerSequence == null) {

            return null;
        }

        for(int i = 0; i < playerSequence.Count; i++) {

            if(playerSequence[i].chairNumber == GamePlayConstants.MY_SEAT_POS) {

                return playerSequence[i];
            }
        }

        return null;
    }

	/// <summary>
	/// Called when the local seat's growing tweens finish. It updates every player in the last
	/// dealt sequence, not only the local one.
	/// </summary>
	void seeButtonAnimation(){

        for (int i = 0; i < playerSequence.Count; i++) {

            playerSequence[i].setBlindAfterDealing();
        }

	}

	/// <summary>
	/// Destroys every spawned card back and empties both lists. myCards only holds objects that are
	/// also in cardBackList, so clearing it destroys nothing more.
	/// </summary>
	public void killandClear(){

        for (int i = 0; i < cardBackList.Count; i++) {

            Destroy(cardBackList[i]);
        }

        cardBackList.Clear();
        myCards.Clear();

    }

    private GameObject cardBackObject(int chairNo) {

		GameObject g		= new GameObject("throwcard");
		g.AddComponent<Image>();
		Image image			= g.GetComponent<Image>();
		image.sprite		= cardBack;
        image.SetNativeSize();
        g.transform.SetParent(layers[chairNo].transform);
        g.transform.localScale = new Vector3(0.3f, 0.3f, 1f);

        cardBackList.Add(g);

        if(chairNo == GamePlayConstants.MY_SEAT_POS) {
            myCards.Add(g);
        }

		return g;
	}
}
