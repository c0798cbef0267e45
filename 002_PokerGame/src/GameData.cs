/*
 * Holds the client's shared state in one eagerly created instance: public fields for screen
 * bounds, the selected game and table, and assorted flags; a store of the latest server message of
 * each type; and settings read lazily from a JSON file. Message handlers write into the store with
 * setSocketMessage, and screens read messages back by type, as LobbyParentController.Update does
 * for the template list.
 */
using System;
using System.Collections.Generic;
using System.IO;
using CommonMessage;
using Newtonsoft.Json;

/// <summary>
/// The client's shared state: screen bounds, the current game and table, flags, and the last
/// message received of each type.
/// </summary>
public class GameData
{
    private static readonly GameData instance = new GameData();

    /// <summary>The game's settings (server, port, tracking address), read once from settings.json.</summary>
    private Dictionary<string, string> config;

    /// <summary>The last message received of each type.</summary>
    private readonly Dictionary<Type, AbstractMessage> socketMessages = new Dictionary<Type, AbstractMessage>();

    public static int TOTAL_SCREEN_WIDTH;
    public static int TOTAL_SCREEN_HEIGHT;
    public static int LEFT_END;
    public static int RIGHT_END;
    public static int TOP_END;
    public static int BOTTOM_END;

    public int gameId;
    public int selectedGameId;
    public int currTemplateID;
    public long currTableID;
    /// <summary>A new session on every start of the app.</summary>
    public string sessionId = Guid.NewGuid().ToString("N");
    public bool isSwitchGame;
    public int switchGameItem;
    public bool isMegaBonus;
    public bool isMegaBonusEnabled;
    public bool isAdhocShow;
    public bool isNewUser;
    public bool isComingFromGS;
    public bool isGamePaused;
    public bool isDropDownEnabled;
    public bool isNewStoreSkin;
    public long megaBonusOriginalTimeLeft;
    public object bonusInfo;
    public bool isTestingDevice;

    public static GameData Instance
    {
        get
        {
            return instance;
        }
    }

    public T getSocketMessage<T>() where T : AbstractMessage
    {
        lock (socketMessages)
        {
            AbstractMessage message;
            // Returns null when no message of exactly type T has been stored. All four store
            // methods take the same lock on the dictionary.
            return socketMessages.TryGetValue(typeof(T), out message) ? (T)message : null;
        }
    }

    public void setSocketMessage(AbstractMessage message)
    {
        lock (socketMessages)
        {
            // Keyed by the runtime type, so a later message of the same type replaces the earlier
            // one. A message stored as a subclass is found only by asking for that subclass.
            socketMessages[message.GetType()] = message;
        }
    }

    public void removeSocketMessage<T>() where T : AbstractMessage
    {
        lock (socketMessages)
        {
            socketMessages.Remove(typeof(T));
        }
    }

    public void clearAllSocketMessages()
    {
        lock (socketMessages)
        {
            socketMessages.Clear();
        }
    }

    public string getCurrentConfig(string key)
    {
        if (config == null)
        {
            // The file is read on the first call only; after that, a missing key gives null rather
            // than an exception.
            config = JsonConvert.DeserializeObject<Dictionary<string, string>>(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "settings.json")));
        }
        string value;
        return config.TryGetValue(key, out value) ? value : null;
    }

    public UCMainLobbyRequest getUcMainLobbyRequest(int type)
    {
        UCMainLobbyRequest request = new UCMainLobbyRequest();
        request.gid = type;
        return request;
    }

    public void setUrlQueries(string queries)
    {
    }
}
