/*
 * Asset groups GameLoader loads; each keys a list of resource paths.
 */
namespace GameLoaderConstants
{
    public enum GameAssetCategory
    {
        k_eCommonAssets,
        k_eTeenpattiAssets,
        k_eRummyAssets,
        k_ePokerAssets
    }
}
