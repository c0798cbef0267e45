using UnityEngine;

/// <summary>
/// The main lobby's icon for an ad hoc message.
/// </summary>
public class AdhocIconScript : MonoBehaviour
{
}
