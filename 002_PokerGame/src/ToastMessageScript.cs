using UnityEngine;

/// <summary>
/// A toast message on the table.
/// </summary>
public class ToastMessageScript : MonoBehaviour
{
    public void showToastOnUiThread(string msg)
    {
    }
}
