/*
 * Progress kind; GameLoader reports only k_eLoading, fractions up to 1.
 */
namespace GameLoaderConstants
{
    public enum ProgressActionType
    {
        k_eLoading,
        k_eDownloading
    }
}
