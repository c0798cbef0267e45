/// <summary>
/// Frame class IDs of the login flow (LoginFlowUtil). The ids are chosen here, one per message
/// (request and reply differ), in the same 0x200000 range as MessageServices; a message that
/// MessageServices also names uses its id, so both classes always agree. ERROR_MESSAGE is 2097379
/// (SigninController's scene-data key) and MEGA_BONUS_DETAILS is MegaBonusDetails' 2097397.
/// </summary>
public static class MessageTypes
{
	public const int USER_ID_REQUEST = 2097153;                                                 // GetUserIDRequest
	public const int USER_ID_RESPONSE = 2097154;                                                // UserIDResponse
	public const int HAND_SHAKE = 2097155;                                                      // HandShake
	public const int VERSION_UPDATE_RESPONSE = 2097159;                                         // VersionUpdateResponse
	public const int CURRENT_TABLE_INFO = 2097161;                                              // CurrentTableInfo
	public const int CHANGE_LOBBY = 2097162;                                                    // ChangeLobbyMessage
	public const int TOPUP_TIMER = 2097163;                                                     // LimitFBDetails

	public const int UC_MAIN_LOBBY_RESPONSE = MessageServices.CMD_MAIN_LOBBY_RES;               // UCMainLobbyResponse
	public const int PREDEFINED_MSG_RESPONSE = MessageServices.CMD_PRE_DEFINED_MSG_REQ;         // PredefinedMsgResponse
	public const int RUMMY_HANDS_CON_LIST = MessageServices.CMD_HS_COND_LIST;                   // RummyHSCondList
	public const int CLAIM_NO_LIMIT_BONUS = MessageServices.CMD_CLAIM_BONUS_NO_LIMIT_RES;       // ClaimNoLimitBonusResponse
	public const int RETURNING_BONUS_RESPONSE = MessageServices.CMD_RETURNING_BONUS_RES;        // ReturningBonusResponse
	public const int MEGA_BONUS_DETAILS = MessageServices.CMD_MEGA_BONUS_DETAILS_RES;           // MegaBonusDetails (2097397)
	public const int MEGA_BONUS_NOTIF_DETAILS = MessageServices.CMD_MEGA_BONUS_NOTIF_DETAILS_RES; // MegaBonusNotifDetails
	public const int ERROR_MESSAGE = MessageServices.CMD_ERROR;                                 // ErrorDet (2097379)
}
