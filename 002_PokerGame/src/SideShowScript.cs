using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The teen patti side show animations: the request flies from the asking player to the asked one
/// at 400 units a second, and the answer shows on the answering player for a moment.
/// </summary>
public class SideShowScript : MonoBehaviour
{
    public Text requestText;

    public Text resultText;

    public void showAcceptRejAnimation(bool accepted, PlayerView pv)
    {
        resultText.text = accepted ? "Accepted" : "Rejected";
        resultText.transform.position = pv.transform.position;
        resultText.gameObject.SetActive(true);
        CancelInvoke("hideResult");
        Invoke("hideResult", 1.5f);
    }

    private void hideResult()
    {
        resultText.gameObject.SetActive(false);
    }

    /// <summary>A force side show cannot be refused, and says so.</summary>
    public void sideShowRequestAnimation(PlayerView p1, PlayerView p2, bool isForce, PlayerView[] all)
    {
        requestText.text = isForce ? "Force Sideshow" : "Sideshow";
        requestText.transform.position = p1.transform.position;
        requestText.gameObject.SetActive(true);
        float time = Vector3.Distance(p1.transform.position, p2.transform.position) / 400f;
        requestText.transform.DOMove(p2.transform.position, time).OnComplete(() =>
        {
            requestText.gameObject.SetActive(false);
        });
    }
}
