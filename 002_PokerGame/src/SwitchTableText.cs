using UnityEngine;

/// <summary>
/// The switch table label of the back menu.
/// </summary>
public class SwitchTableText : MonoBehaviour
{
    public void SetEnabled(bool enabled)
    {
    }
}
