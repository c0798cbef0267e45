using System.Collections.Generic;
using CommonLibrary;

/// <summary>
/// Handles the frames of the teen patti lobby and table scenes.
/// </summary>
public static class TeenpattiMessageHandler
{
    public static void handleGamePause(Frame frame, List<Frame> pauseMessageList)
    {
    }

    public static void processGameMessages(Frame frame)
    {
    }

    public static void processLobbyMessages(Frame frame)
    {
    }
}
