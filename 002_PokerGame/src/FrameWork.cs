/// <summary>
/// Ids of the connection framework. The ids are chosen here, one per message.
/// </summary>
public static class FrameWork
{
	public static class AppID
	{
		/// <summary>
		/// HeartBeatRequest: 0x100007, the class ID SocketConnection.sendMessage does not log.
		/// ConnectionChecker sends it over and over and the server sends it back under the same id;
		/// during login each reply makes LoginFlowUtil request the main lobby. It is apart from
		/// MessageServices.CMD_KEEP_ALIVE(_RES), which MessageHandler.messageReceiver drops before
		/// LoginFlowUtil would see them.
		/// </summary>
		public const int HEART_BEAT = 0x100007;

		/// <summary>DownTimePage: the server is down for maintenance.</summary>
		public const int DISCONNECTION_PAGE = 2097160;
	}
}
