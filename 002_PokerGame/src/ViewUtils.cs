/// <summary>
/// Holds two process-wide flags, network connectivity and game pause, as static properties any code
/// can read or set; both start false.
/// </summary>
public sealed class ViewUtils {

    private static bool _netConnected = false;
    private static bool _gamePaused = false;

    public static bool netConnected {
        get {
            return _netConnected;
        }
        set {
            _netConnected = value;
        }
    }

    public static bool gamePaused {
        get {
            return _gamePaused;
        }
        set {
            _gamePaused = value;
        }
    }
}
