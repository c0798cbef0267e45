/*
 * Base type for JSON messages sent to and received from the server. Each message carries a classID
 * plus receiver and player ids. It is serialized through the JavaWrapper converter, both by the
 * class attribute and in toJSON. AbstractPopup adds a popup type and priority.
 */
using Newtonsoft.Json;
using CommonLibrary;

[JsonConverter(typeof(JavaWrapper))]
public class AbstractMessage
{
    public AbstractMessage(int classID, long receiverID, long playerID)
    {
        this.classID = classID;
        this.receiverID = receiverID;
        this.playerID = playerID;
    }

    [JsonProperty(Required = Required.Default, PropertyName = "classID")]
    public int classID { get; set; }

    [JsonProperty(Required = Required.Default, PropertyName = "receiverID")]
    public long receiverID { get; set; }

    [JsonProperty(Required = Required.Default, PropertyName = "playerID")]
    public long playerID { get; set; }

    /// <summary>
    /// Set by MessageHandler.getMessage(Frame) from the frame's receivedTimeDiff after the JSON is
    /// deserialized.
    /// </summary>
    private long _receivedTimeDiff = 0;
    public long receivedTimeDiff
    {
        get
        {
            return _receivedTimeDiff;
        }
        set
        {
            _receivedTimeDiff = value;
        }
    }

    /// <summary>
    /// Serializes the runtime object, including any subclass properties. MessageHandler.sendMessage
    /// turns this string into the frame's bytes.
    /// </summary>
    public string toJSON()
    {
        return JsonConvert.SerializeObject(this, new JavaWrapper());
    }
}

public class AbstractPopup : AbstractMessage
{
    public AbstractPopup(int classID, long receiverID, long playerID) : base(classID, receiverID, playerID)
    { }
    /// <summary>
    /// Passes zero ids. sendMessage treats a receiverID or playerID of zero or less as unset and
    /// fills it from the current table and player.
    /// </summary>
    public AbstractPopup() : base(0, 0, 0)
    { }
    [JsonProperty(Required = Required.Default, PropertyName = "type")]
    public int type { get; set; }

    [JsonProperty(Required = Required.Default, PropertyName = "priority")]
    public float priority { get; set; }
}
