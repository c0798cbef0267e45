using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The switch table label of the back menu: greyed while switching is off.
/// </summary>
public class SwitchTableText : MonoBehaviour
{
    public void SetEnabled(bool enabled)
    {
        GetComponentInChildren<Text>(true).color = enabled ? Color.white : Color.grey;
    }
}
