/*
 * A playing-card view that holds a CardData, shows its front or back, and takes its face sprite
 * from RummySprites by suit and number. It passes touches to one registered listener, and also to
 * RummyCardsMovement while touchAllowedForAutomation is set. Before Start runs, changeCard only
 * stores data; Start then applies the view. Category sets scale and tilt. flipCard animates in two
 * halves: it turns the card edge-on, swaps the face and sibling index in halfOpenFlipComplete,
 * then turns it back and calls the callback.
 */
using CommonLibrary.CommonData;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class RummySingleCard : MonoBehaviour 
{
	/// <summary>
	/// Invoked from onFlipComplete at the end of flipCard, whether or not the flip was animated.
	/// </summary>
	public delegate void FlipCompleteCallback();
	
	public enum CardCategory
	{
		HANDCARD=0,
		JOKERCARD,
		OPENCARD,
		DECKCARD,
		OTHERSCARD
	}

	/// <summary>
	/// Only one listener is held; addListener replaces any earlier one.
	/// </summary>
	public interface CardTouchListeners
	{
		void onMouseDown(RummySingleCard card);
		void onMouseDrag();
		void onMouseUp(RummySingleCard card);
	}
	
	public Image cardFront, cardBack, cardView,jokerView;
	public GameObject GreyoutImage;
	public bool IsClickable;

	public string sourceFolder = "RummyHandCards";
	
	/// <summary>
	/// Guards updateCardView, so the images are not touched before Start has run.
	/// </summary>
	private bool hasStartCalled=false;
	private Transform parent;
	private Vector2 cardPosition;
	private CardData cardData;
	private CardCategory cardCategory;
	private CardTouchListeners touchListener;
	private FlipCompleteCallback flipCompleteCallback;
	private int myZIndex;
	private const float FLIP_DURATION = 0.4f;
	private CardCategory flipCardCategory;
	/// <summary>
	/// One-shot flag: mouseUp clears it after forwarding the first release.
	/// </summary>
	public bool touchAllowedForAutomation;

	/// <summary>
	/// When hiding, the dark translucent tint is set first, so the next time the overlay is shown
	/// it uses that tint.
	/// </summary>
	public void ActDeactGreyoutImage(bool status)
	{
		if(!status && GreyoutImage != null)
			GreyoutImage.GetComponent<Image>().color=new Color(0.16f,0.16f,0.16f,0.7f);
		
		if(GreyoutImage != null)
			GreyoutImage.SetActive(status);
	}
    private void Start() 
	{
		hasStartCalled = true;
		updateCardView();
		jokerView.transform.localPosition=new Vector2(15,65);
	}
	/// <summary>
	/// forceCloseCard marks the supplied data as closed after the category is set, so the card is
	/// drawn face down even if the data said open.
	/// </summary>
	public void changeCard(CardData data, CardCategory category = CardCategory.HANDCARD,bool forceCloseCard=false)
	{
		cardData = data;
		changeCategoryTo(category);
		if(forceCloseCard)
		{
			cardData.isOpenCard = false;
		}

		if(hasStartCalled){
			updateCardView();
		}
		
	}
	public void mouseDown(){
		if(touchListener != null){
			touchListener.onMouseDown(this);
		}
		if(touchAllowedForAutomation){
			RummyCardsMovement.instance.onMouseDown(this);
		}
	}
	public void mouseDrag(){
		if(touchListener != null){
			touchListener.onMouseDrag();
		}
	}
	public void mouseUp(){
		if(touchListener != null){
			touchListener.onMouseUp(this);
		}
		if(touchAllowedForAutomation){
			RummyCardsMovement.instance.onMouseUp(this);
			touchAllowedForAutomation = false;
		}
	}
	public void changeCategoryTo(CardCategory category)
	{
		cardCategory = category;
	}
	/// <summary>
	/// reposition recentres both faces; halfOpenFlipComplete passes false to keep the lift offset
	/// of the flip.
	/// </summary>
	public void displayAsOpenCard(bool reposition=true)
	{
		cardBack.gameObject.SetActive(false);
		cardFront.gameObject.SetActive(true);
		if(reposition)
		{
			cardBack.transform.localPosition = Vector3.zero;
			cardFront.transform.localPosition = Vector3.zero;
		}
		if(cardData!=null)
		cardData.isOpenCard = true;
	}
	public void displayAsClosedCard(bool reposition=true)
	{
		cardBack.gameObject.SetActive(true);
		cardFront.gameObject.SetActive(false);
		if(reposition)
		{
			cardBack.transform.localPosition = Vector3.zero;
			cardFront.transform.localPosition = Vector3.zero;
		}
		if(cardData!=null)
		cardData.isOpenCard = false;
	}
	#region Card Value/Numbers

	public string cardSuit
	{
		// These accessors read cardData, so changeCard must have supplied data first.
		get{return cardData.cardSuit;}
	}
	public int cardNumber
	{
		get{return cardData.cardNumber;}
	}
	public string cardValue
	{
		get{return cardData.cardValue;}
	}
	public int cardScore
	{
		get{return cardData.cardScore;}
	}
	public bool isJoker
	{
		get{return cardData.isJoker;}
	}

	public float xPos
	{
		get{ return gameObject.transform.localPosition.x;}
	}
	public float yPos
	{
		get{return gameObject.transform.localPosition.y;}
	}
	public float scaleX
	{
		get{return gameObject.transform.localScale.x;}
	}
	public float scaleY
	{
		get{ return gameObject.transform.localScale.y;}
	}
	/// <summary>
	/// Re-evaluates joker status from the game's current joker rule, then redraws.
	/// </summary>
	public void updateJokerView()
	{
		if(cardData != null){
			cardData.isJoker = RummyGameData.Instance.isJokerCard(cardValue);
			updateCardView();
		}
	}
	#endregion

	/// <summary>
	/// Cards whose value is "j" leave jokerView unchanged; all others show it exactly when isJoker
	/// is set.
	/// </summary>
	private void updateCardView()
	{
		if(cardData != null){
			if(cardData.isOpenCard){
				displayAsOpenCard();
			}else{
				displayAsClosedCard();
			}
			Sprite sprite = RummySprites.Instance.getCard(cardData.cardSuit, cardData.cardNumber);
			cardView.sprite = sprite;
            if (!"j".Equals(cardValue))
            {
                jokerView.gameObject.SetActive(cardData.isJoker);
			}
		}
	}
	
	#region Touch Listener

	public void addListener(CardTouchListeners listener)
	{
		touchListener = listener;
	}
	public bool hasListeners
	{
		get{ return !(touchListener == null);}
	}

	public bool hasTouchListener
	{
		get{return !(touchListener == null);}
	}

	#endregion

	#region Parent

	public bool hasParent
	{
		get{return parent != null;}
	}

	#endregion

	public void setCategoricView()
	{
		setCategoricView(cardCategory);
	}

	/// <summary>
	/// The y rotation is always reset. Only JOKERCARD (90) and HANDCARD or OPENCARD (0) set z, so
	/// DECKCARD and OTHERSCARD keep their current z. Example: DECKCARD gives 0.8 scale with a 30° x
	/// tilt.
	/// </summary>
	public void setCategoricView(CardCategory category)
	{
		Vector2 scale = transform.localScale;
		Vector3 rot = transform.localRotation.eulerAngles;
		rot.y = 0f;
		switch(category)
		{
		case CardCategory.DECKCARD:
			scale.x = 0.8f;
			scale.y = 0.8f;
			rot.x = 30f;
			break;
		case CardCategory.OTHERSCARD:
			scale.x = 0.7f;
			scale.y = 0.7f;
			rot.x = 0f;
			break;
        case CardCategory.JOKERCARD:
            scale.x = 1f;
            scale.y = 1f;
            rot.x = 0f;
            rot.z = 90f;
            break;
        case CardCategory.HANDCARD:
		case CardCategory.OPENCARD:
			scale.x = 1f;
			scale.y = 1f;
			rot.x = 0f;
			rot.z = 0f;
			break;
		}
		transform.localScale = scale;
		transform.localRotation = Quaternion.Euler(rot);
	}
	
	/// <summary>
	/// A non-pick matches the DECKCARD look (30°, 0.8). A pick for another profile shrinks to 0.7.
	/// With playAnim false the tweens have zero duration.
	/// </summary>
	public void deckPerspectiveAnim(bool isPick = true, bool playAnim = true,bool isMyProfile=true)
	{
		float rot = 0f;
		float scale = 1f;
		float dur = playAnim ? 0.25f : 0f;
		if(!isPick){
			rot = 30f;
			scale = 0.8f;
		}else if(!isMyProfile){
			scale = 0.7f;
		}
		Sequence mySequence = DOTween.Sequence();
		mySequence.Append(transform.DOLocalRotate(new Vector3(rot, 0, 0), dur));
		mySequence.Join(transform.DOScale(new Vector3(scale, scale, 1f), dur));
	}

	//Set card position to local position.
	public void setPosition(Vector2 position)
	{
		setPosition(position.x, position.y);
	}
	/// <summary>
	/// Only x and y change; the current z of the local position is kept.
	/// </summary>
	public void setPosition(float x, float y){
		cardPosition = gameObject.transform.localPosition;
		cardPosition.x=x;
		cardPosition.y=y;
		gameObject.transform.localPosition=cardPosition;
	}

	public float getX
	{
		get
		{
			// Reading getX or getY also refreshes the cached cardPosition.
			cardPosition = gameObject.transform.localPosition;
			return cardPosition.x;
		}
	}

	public float getY
	{
		get
		{
			cardPosition = gameObject.transform.localPosition;
			return cardPosition.y;
		}
	}

	/// <summary>
	/// Sibling index sets drawing order among UI siblings; a higher index draws on top.
	/// </summary>
	public void setZIndex(int index) 
	{
		myZIndex = index;
		transform.SetSiblingIndex(myZIndex);
	}

	/// <summary>
	/// With showAnim false, after startDelay the card jumps to its final side and category view.
	/// Otherwise the first half turns it edge-on: 90° on y over 0.4 s, lifting both faces by 20% of
	/// card height. For JOKERCARD it is 87° over 0.32 s, linear, with no lift.
	/// </summary>
	public void flipCard(bool toOpenCard, float startDelay, int zIndex,bool isSoundPlay,AudioClip sound,FlipCompleteCallback callback = null, bool showAnim = true, CardCategory category = CardCategory.HANDCARD)
	{
		flipCompleteCallback = callback;
		if(!showAnim)
		{
			GamePlayUtils.Instance.executeAfterTime(startDelay, () => {
				onFlipComplete(toOpenCard);
				setCategoricView(category);
			});
			return;
		}

		int sign;
		if(toOpenCard)
		{
			// The starting side is shown first, so the face swap at the halfway point shows.
			displayAsClosedCard();
			sign = 1;
		}
		else
		{
			displayAsOpenCard();
			sign = -1;
		}
		myZIndex = zIndex;
		flipCardCategory = category;
		Vector3 rotateAnim = new Vector3();
		float jumpHeight = 0f;
		float flipDuration = FLIP_DURATION;
		Ease easeValue;
		switch(flipCardCategory)
		{
		case CardCategory.JOKERCARD:
			rotateAnim.y = 87 * sign;
			rotateAnim.z = 20 * sign;
			easeValue = Ease.Linear;
			flipDuration = 0.32f;
			break;
		default:
			rotateAnim.y = 90 * sign;
			rotateAnim.z = 20 * sign;
			jumpHeight = RummyGameData.Instance.cardHeight * 0.2f;
			easeValue = Ease.InExpo;
			break;
		}
		GamePlayUtils.Instance.executeAfterTime(startDelay, () => { 
            if (isSoundPlay && sound != null) {
                AudioPlayer.instance.playSound(sound, 0);
            }
            Sequence mySequence = DOTween.Sequence();
			// The ease is set on the whole sequence, so it shapes the rotation and lift together.
			mySequence.SetEase(easeValue);
			mySequence.Append(transform.DOLocalRotate(rotateAnim, flipDuration));
			mySequence.Join(cardBack.transform.DOLocalMoveY(jumpHeight, flipDuration));
			mySequence.Join(cardFront.transform.DOLocalMoveY(jumpHeight, flipDuration));
			// Fires when the first half ends.
			mySequence.InsertCallback(flipDuration, ()=>{
				halfOpenFlipComplete(toOpenCard,jumpHeight);
			});
		});
	}

	private void halfOpenFlipComplete(bool toOpenCard, float jumpHeight)
	{
		// The new sibling index is applied while the card is edge-on, so the reordering is not
		// visible.
		setZIndex(myZIndex);
		int sign;
		if(toOpenCard)
		{
			sign = 1;
			displayAsOpenCard(false);
			// The new face starts at the lifted height so the lift continues smoothly.
			cardFront.transform.localPosition = new Vector3(0, jumpHeight, 0);
		}
		else
		{
			sign = -1;
			displayAsClosedCard(false);
			cardBack.transform.localPosition = new Vector3(0, jumpHeight, 0);
		}

		// The rotation jumps to the opposite edge-on angle (−90·sign on y), so the turn carries on
		// rather than reversing. It then eases to zero, or to z = 90·sign for a joker.
		Vector3 rot = transform.localRotation.eulerAngles;
		Vector3 endVec3 = Vector3.zero;
		Ease easeValue;
		float dur = FLIP_DURATION;
		switch(flipCardCategory)
		{
		case CardCategory.OPENCARD:
			rot.y = -90 * sign;
			rot.z = -20 *sign;
			easeValue = Ease.Linear;
			break;
		case CardCategory.JOKERCARD:
			rot.y = -90 * sign;
			endVec3.z = 90 * sign;
			easeValue = Ease.Linear;
			dur = 0.16f;
			break;
		default:
			rot.y = -90 * sign;
			rot.z = -20 *sign;
			easeValue = Ease.OutExpo;
			break;
		}

		transform.localRotation = Quaternion.Euler(rot);
		Sequence mySequence = DOTween.Sequence();
		// The rotation lasts three times dur while the faces drop in dur, and onFlipComplete fires
		// at dur. For the default category the face settles and the callback runs at 0.4 s, while
		// the rotation ends at 1.2 s.
		mySequence.Append(transform.DOLocalRotateQuaternion(Quaternion.Euler(endVec3), dur * 3).SetEase(easeValue));
		mySequence.Join(cardFront.transform.DOLocalMoveY(0, dur, true));
		mySequence.Join(cardBack.transform.DOLocalMoveY(0, dur, true));
		mySequence.InsertCallback(dur, ()=>{
				onFlipComplete(toOpenCard);
		});
	}

	private void onFlipComplete(bool isOpenFlip)
	{
		if(isOpenFlip){
			displayAsOpenCard(true);
		}else{
			displayAsClosedCard(true);
		}
		if(flipCompleteCallback != null){
			flipCompleteCallback();
		}
	}

	public string getCardValue()
	{
		return cardData.cardValue;
	}

}
