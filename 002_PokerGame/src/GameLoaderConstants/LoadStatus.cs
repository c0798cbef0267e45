/*
 * Outcome GameLoader passes onComplete after a category's paths have loaded.
 */
namespace GameLoaderConstants
{
    public enum LoadStatus
    {
        k_eLoaded
    }
}
