using System.Collections.Generic;
using CommonLibrary;

/// <summary>
/// Handles the frames of the poker lobby and table scenes.
/// </summary>
public static class PokerMessageHandler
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
