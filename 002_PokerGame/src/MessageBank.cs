using System.Collections.Generic;

/// <summary>
/// Keeps the text of the latest frame received under each class ID. MessageHandler stores every
/// frame it parses here; the socket threads and the Update thread may both call it.
/// </summary>
public class MessageBank
{
	private static readonly MessageBank instance = new MessageBank();

	private readonly Dictionary<int, string> messages = new Dictionary<int, string>();

	private MessageBank()
	{
	}

	public static MessageBank Instance
	{
		get
		{
			return instance;
		}
	}

	public void setSocketMessage(int classID, string message)
	{
		lock (messages)
		{
			messages[classID] = message;
		}
	}

	/// <summary>The latest message text received under classID, or null if none was.</summary>
	public string getSocketMessage(int classID)
	{
		lock (messages)
		{
			string message;
			return messages.TryGetValue(classID, out message) ? message : null;
		}
	}

	public void removeSocketMessage(int classID)
	{
		lock (messages)
		{
			messages.Remove(classID);
		}
	}

	public void clearAllSocketMessages()
	{
		lock (messages)
		{
			messages.Clear();
		}
	}
}
