using UnityEngine;

/// <summary>
/// The main lobby's icon for an ad hoc message; tapping it opens the message again.
/// </summary>
public class AdhocIconScript : MonoBehaviour
{
    public void onIconClick()
    {
        LobbyParentController.Instance.showAdhocMaxPopup();
    }
}
