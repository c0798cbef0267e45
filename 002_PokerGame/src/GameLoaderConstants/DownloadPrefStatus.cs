/*
 * Download state of a category; GameLoader always reports k_eNotAttempted.
 */
namespace GameLoaderConstants
{
    public enum DownloadPrefStatus
    {
        k_eNotAttempted,
        k_eDownloadAttempted
    }
}
