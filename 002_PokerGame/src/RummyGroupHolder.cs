/*
 * Builds and lays out the coloured strips drawn behind each group of cards in the rummy hand.
 * Awake makes eight child holder objects from a loaded prefab. init must run before groupCreation,
 * because the layout reads the hand through the model it stores. groupCreation asks
 * RummyGroupHolderPrefab to spawn one holder per card group, spanning that group's cards. It does
 * this either instantly or by sliding the children down, rebuilding, and sliding them back up one
 * after another.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using CommonLibrary.CommonData;

public class RummyGroupHolder : MonoBehaviour {
	
	private RummyHandCardsModel model;
	private void Awake()
	{
		GameObject rummyGroupHolder = GameLoader.Instance.GetLoadedGameObject("Prefabs/Rummy/RummyGroupHolder", false);
		for(int i=0; i<8; i++)
		{
			GameObject go = Instantiate(rummyGroupHolder);
			go.transform.SetParent(transform, false);
			go.name = "RummyGroupHolder" + i;
		}
	}

	private void Start()
	{
		transform.localPosition = new Vector3(0f, GameData.BOTTOM_END);
	}
	public void init()
	{
		model = RummyHandCardsModel.Instance;
	}

	//===========================Create Group Holder==============================
	public void groupCreation(bool animate)
	{
		if (animate)
		{
			// Retracting takes 0.1 s when hasChildren reports children on this object, otherwise 1
			// s.
			float moveTime = GamePlayUtils.Instance.hasChildren(gameObject)?0.1f:1f;
			float openDuration = 0.2f;
			Sequence retractSequence = DOTween.Sequence();
			foreach (RectTransform t in gameObject.transform)
			{
				// Each child moves to 1.01 times its own rect height below zero, with snapping on,
				// so the strip ends just out of its resting place.
				retractSequence.Join(t.DOLocalMoveY(-t.rect.height*1.01f, moveTime, true).SetEase(Ease.OutQuad));
			}
			retractSequence.OnComplete(() =>
				{
					// The holders are rebuilt only after every child has retracted, so the new
					// layout never shows in its old place.
					createCardGroupViews();
					// Append chains the slide-ups, so with n children the opening takes n × 0.2 s.
					Sequence openSequence = DOTween.Sequence();
					foreach (Transform t in gameObject.transform)
					{
						if(t!=null)
							openSequence.Append(t.DOLocalMoveY(0, openDuration, true).SetEase(Ease.OutQuad));
					}
					openSequence.AppendCallback(()=>
						{ 
							// Card touch is switched back on only once the last slide-up has
							// finished.
							RummyHandCards.Instance.cardsTouchEnabled = true; 
							blinkHolders();
						});
				});
		}
		else
		{
			createCardGroupViews();
			foreach (Transform t in gameObject.transform)
			{
				Vector3 localPos = t.localPosition;
				localPos.y = 0f;
				t.localPosition = localPos;
			}
			blinkHolders();
		}
	}
	private void createCardGroupViews()
	{
		// totalCardCounter counts the cards in groups already placed; x positions step by cardGap
		// from offset.
		int totalCardCounter = 0;
		float cardGap = model.getCardGap();
		int handGroupCount = model.getHandCards().Count;
		int handGroupCounter = 0;
        
		float offset = RummyGameData.CARD_START_X + RummyGameData.Instance.cardWidth * 0.04f;
        RummyGroupHolderPrefab.deactiveAll();
		foreach(List<RummySingleCard> cardSet in model.getHandCards())
		{
			bool isValidSet = model.isValidSet(handGroupCounter);
			float leftMargin = 3;
        
			bool leftScreenEdge = handGroupCounter == 0;
			bool rightScreenEdge = handGroupCounter == handGroupCount - 1;

			// Example: with 5 cards placed and a middle group of 3, startX = offset − 3 + 5·gap −
			// w/2 and endX = offset − 3 − w/2 + 8·gap, a width of 3·gap. The first group instead
			// starts at LEFT_END and the last ends at RIGHT_END.
			float startX = leftScreenEdge ? GameData.LEFT_END : offset - leftMargin + (totalCardCounter * cardGap) - RummyGameData.Instance.cardWidth / 2;
			float endX= rightScreenEdge ? GameData.RIGHT_END : (offset - leftMargin) - RummyGameData.Instance.cardWidth / 2 + ((totalCardCounter + cardSet.Count) * cardGap);
			// The counters advance only when a holder was spawned, so validity indices and
			// positions count only the holders that were created.
			if(createGroupHolder(isValidSet, startX, endX, leftScreenEdge, rightScreenEdge))
			{
				handGroupCounter++;
				totalCardCounter += cardSet.Count;
			}
		}
	}
	
	private void blinkHolders()
	{
	}
	
	private bool createGroupHolder(bool isValidSet, float startX, float endX, bool leftScreenEdge, bool rightScreenEdge)
	{
		Vector3 startPos = new Vector3(startX, 0f);
		float width = (endX - startX);
		// A null from spawn counts as failure.
		return !(RummyGroupHolderPrefab.spawn(isValidSet, startPos, width, leftScreenEdge, rightScreenEdge) == null);
	}

	public void clearEverything()
	{
        RummyGroupHolderPrefab.deactiveAll();
    }
}
