using UnityEngine;

/// <summary>
/// Content shown on the asset loading screen.
/// </summary>
public class AssetLoadingContent : MonoBehaviour
{
}
