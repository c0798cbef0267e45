using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A toast message on the table for two seconds. It may be asked for from any thread: the toast
/// shows on the next frame.
/// </summary>
public class ToastMessageScript : MonoBehaviour
{
    public Text toastText;

    private string pendingMessage;

    public void showToastOnUiThread(string msg)
    {
        pendingMessage = msg;
    }

    void Update()
    {
        if (pendingMessage != null)
        {
            ParentController.showLog("ToastMessageScript : " + pendingMessage);
            toastText.text = pendingMessage;
            pendingMessage = null;
            toastText.gameObject.SetActive(true);
            CancelInvoke("hideToast");
            Invoke("hideToast", 2f);
        }
    }

    private void hideToast()
    {
        toastText.gameObject.SetActive(false);
    }
}
