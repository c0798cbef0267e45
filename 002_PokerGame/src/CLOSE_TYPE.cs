/// <summary>
/// Analytics codes for the way a popup was closed.
/// </summary>
public enum CLOSE_TYPE
{
    CLOSE_TAP_SCREEN,
    CONTINUE_TAP,
    OUTSIDE_PRESS,
    BACK_KEY,
    TIME_OUT,
    OK_TAP
}
