using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Deals rummy table cards into slots and runs the highlight-then-return animation at round end.
/// </summary>
public class TableCardsThrow : MonoBehaviour {

    public GameObject[] TargetPos;
    public GameObject[] SecondTargets;
    public CommunityCard[] TableCards;
    public int currcount = 0;
    public List<string> Dummylist = new List<string>();

    // Use this for initialization
    void Start()
    {
      
    }

    // Update is called once per frame
    void Update()
    {
#if UNITY_EDITOR
        // In the editor, keys A–D feed test cards through the same dealing and highlight paths.
        if (Input.GetKeyDown(KeyCode.A))
        {
            ThrowCards(Dummylist,false);
        }
        if (Input.GetKeyDown(KeyCode.B))
        {
            Dummylist.Add("13s");
            ThrowCards(Dummylist,false);
        }
        if (Input.GetKeyDown(KeyCode.C))
        {
            Dummylist.Add("12h");
            ThrowCards(Dummylist,false);
        }
        if (Input.GetKeyDown(KeyCode.D))
        {
            HighlightCommunityCardsDummyDirect();
        }
#endif
    }

    public void ThrowAllCards_Dummy(bool shouldAnimate)
    {

        Dummylist.Add("7h");
        Dummylist.Add("8s");
        Dummylist.Add("3c");
        Dummylist.Add("3c");
        Dummylist.Add("3c");
        ThrowCards(Dummylist,shouldAnimate);
    }
    /// <summary>
    /// Moves cards whose value appears in Cards to their highlight slots and dims the rest. An
    /// empty list, or one that matches no table card, goes to the win trigger after 0.3s.
    /// </summary>
    public void HighlightCommunityCards(List<string> Cards,bool IsReconnected)
    {
        if (Cards.Count == 0)
        {
            Invoke("TriggerPotWinDelay",0.3f);
            return;
        }
        bool ishighlighted = false;
        bool[] isMatched = new bool[TableCards.Length];
        for (int i = 0; i < Cards.Count; i++)
        {
            for (int j = 0; j < TableCards.Length; j++)
            {
                if (Cards[i] == TableCards[j].cardValue)
                {
                    isMatched[j] = true;
                    // Only the first matched card gets the completion callback, so
                    // OnCardHighLightFinish and the win trigger fire once.
                    if (ishighlighted == false)
                    {

                       TableCards[j].gameObject.transform.DOMove(SecondTargets[j].transform.position, 0.5f).SetDelay(1.8f).SetEase(Ease.OutSine).OnComplete(OnCardHighLightFinish); //highlight pos
                        TableCards[j].gameObject.transform.DOScale(new Vector3(1f, 1f, 1f), 0.5f).SetDelay(1.8f).SetEase(Ease.OutSine);// highlight scale
                        ishighlighted = true;
                    }
                    else
                    {
                       TableCards[j].gameObject.transform.DOMove(SecondTargets[j].transform.position, 0.5f).SetDelay(1.8f).SetEase(Ease.OutSine);
                        TableCards[j].gameObject.transform.DOScale(new Vector3(1f, 1f, 1f), 0.5f).SetDelay(1.8f).SetEase(Ease.OutSine);

                    }

                }
            }
        }
        for (int k = 0; k < TableCards.Length; k++)
        {
          if(isMatched[k] == false)
            {
                TableCards[k].DimUndimthisCard(true);
            }
        }
        if (ishighlighted == false)
        {
            Invoke("TriggerPotWinDelay",0.3f);
        }

    }

    public void HighlightCommunityCardsDummyDirect()
    {
        bool ishighlighted = false;
        for (int j = 0; j < TableCards.Length; j++)
        {
            if (ishighlighted == false)
            {
                TableCards[j].gameObject.transform.DOMove(SecondTargets[j].transform.position, 0.5f).SetEase(Ease.OutSine).OnComplete(OnCardHighLightFinish);
                TableCards[j].gameObject.transform.DOScale(new Vector3(1f, 1f, 1f), 0.5f).SetEase(Ease.OutSine);
                ishighlighted = true;
            }
            else
            {
                TableCards[j].gameObject.transform.DOMove(SecondTargets[j].transform.position, 0.5f).SetEase(Ease.OutSine);
                TableCards[j].gameObject.transform.DOScale(new Vector3(1f, 1f, 1f), 0.5f).SetEase(Ease.OutSine);
               
            }

        }
    }

    public void HighlightCommunityCardsDummy(List<string> Cards,bool IsReconnected)
    {
        bool ishighlighted = false;
        for (int i = 0; i < Cards.Count; i++)
        {
            for (int j = 0; j < TableCards.Length; j++)
            {
                if (ishighlighted == false)
                {
                    TableCards[j].gameObject.transform.DOScale(new Vector3(1f, 1f, 1f), 1f).SetDelay(1.8f).SetEase(Ease.OutSine).OnComplete(OnCardHighLightFinish);
                    ishighlighted = true;
                }
                else
                {
                    TableCards[j].gameObject.transform.DOScale(new Vector3(1f, 1f, 1f), 1f).SetDelay(1.8f).SetEase(Ease.OutSine);
                   
                }
            }
        }
    }
    /// <summary>
    /// Undims all cards and returns them to rest position and scale, then triggers the player win
    /// 0.3s later.
    /// </summary>
    void OnCardHighLightFinish()
    {
        print("OncardHighLightFiniish()");
        for (int k = 0; k < TableCards.Length; k++)
        {
            TableCards[k].DimUndimthisCard(false);
        }
        for (int j = 0; j < TableCards.Length; j++)
        {
            TableCards[j].gameObject.transform.DOScale(new Vector3(0.7049906f, 0.7049906f, 0.7049906f), 0.4f).SetEase(Ease.OutSine);
            TableCards[j].gameObject.transform.DOMove(TargetPos[j].transform.position, 0.4f).SetEase(Ease.OutSine);
        }
        Invoke("TriggerPotWinDelay", 0.3f);
    }

    void TriggerPotWinDelay()
    {
        PokerGameController.Instance.TriggerPlayerWin();
    }
    
    /// <summary>
    /// Resetting currcount lets the next ThrowCards deal again from slot 0.
    /// </summary>
    public void ResetCommunityCards()
    {
        for (int i = 0; i < TableCards.Length; i++)
        {
            currcount = 0;
            TableCards[i].DimUndimthisCard(false);
            TableCards[i].gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Only entries from currcount onward are dealt, so passing an ever-growing list deals just the
    /// new cards. TableCards must have at least cards.Count slots.
    /// </summary>
    public void ThrowCards(List<string> cards,bool ShouldAnimate)
    {

        for (int i = currcount; i < cards.Count; i++)
        {
            TableCards[i].gameObject.SetActive(true);
            TableCards[i].CardMov(cards[i],ShouldAnimate);
            currcount++;
        }
    }

}
