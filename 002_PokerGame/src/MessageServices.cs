/// <summary>
/// Frame class IDs of the messages MessageHandler dispatches, and of the messages the client sends.
/// The ids are chosen here, one per message (request and reply of one exchange differ), in the
/// server's 0x200000 (2097152) range. Where MessageTypes names the same message, both constants
/// hold the same id. CMD_ERROR is 2097379 (SigninController's key), the mega-bonus ids of
/// CommonMessage.cs are 2097397, 2097398 and 2097401, and CMD_UR_UPGRADE_NUJ is the 6291513 that
/// LobbyPlayerProfile logs next to that message.
/// </summary>
public static class MessageServices
{
	// Connection
	public const int CMD_KEEP_ALIVE = 2097152;
	public const int CMD_KEEP_ALIVE_RES = 2097156;
	public const int CMD_NETWORK_BREAK = 2097157;
	public const int CMD_MULTI_LOGIN_REQ = 2097158;
	public const int CMD_ERROR = 2097379;                                   // ErrorDet

	// Main lobby
	public const int CMD_MAIN_LOBBY_REQ = 2097164;                          // UCMainLobbyRequest
	public const int CMD_MAIN_LOBBY_RES = 2097165;                          // UCMainLobbyResponse
	public const int CMD_PRE_DEFINED_MSG_REQ = 2097166;                     // PredefinedMsgResponse
	public const int CMD_HS_COND_LIST = 2097167;                            // RummyHSCondList
	public const int CMD_CLAIM_BONUS_NO_LIMIT = 2097168;                    // ClaimNoLimitBonus
	public const int CMD_CLAIM_BONUS_NO_LIMIT_RES = 2097169;                // ClaimNoLimitBonusResponse
	public const int CMD_RETURNING_BONUS_RES = 2097170;                     // ReturningBonusResponse
	public const int CMD_FORCE_TOKEN_DETAILS = 2097171;                     // ForceTokenDetails
	public const int CMD_DAILY_BONUS = 2097172;
	public const int CMD_NOTIFY_RES = 2097173;
	public const int CMD_CPP_WHEELLIST_RES = 2097174;
	public const int CMD_SPIN_WINNING_PATH_RES = 2097175;
	public const int CMD_AB_FEATURES = 2097176;                             // ABFeatures
	public const int CMD_ZAPR_DETAILS = 2097177;                            // ZaprDetails
	public const int CMD_JACKPOT_DETAIL_LIST = 2097178;                     // JackpotWinnerDetails
	public const int CMD_PAYMENT_SHOPLIST_RES = 2097179;                    // PaymentShopResponse
	public const int CMD_PAYMENT_INIT_RES = 2097180;                        // PaymentInitResponse
	public const int CMD_PAYMENT_COMPLETE_RES = 2097181;                    // PaymentCompleteResponse
	public const int CMD_EARN_CHIPS_RES = 2097182;                          // EarnChipsResponse
	public const int CMD_VERIFY_CODE_RES = 2097183;                         // VerifyCodeResponse
	public const int CMD_INVITE_TO_EARN_BONUS_RES = 2097184;                // InviteBounsResponse
	public const int CMD_PROMO_STR_MSG = 2097185;                           // PromotionalStoreMessage
	public const int CMD_ACCOUNT_DETAILS_RES = 2097186;                     // AccountDetailResponse
	public const int CMD_ACCOUNT_DETAILS_REQ = 2097221;                     // AccountDetailRequest
	public const int CMD_LOBBY_LIST_RES = 2097187;                          // LobbyItemList
	public const int CMD_GET_ALL_TEMPLATE_RES = 2097188;                    // GetAllTemplateResponse
	public const int CMD_TEMPLATE_DETAIL_RES = 2097189;                     // TemplateDetailResponse
	public const int CMD_CONTEXT_DEAL_CONFIG_RES = 2097190;                 // DealContextConfig
	public const int CMD_CONTEXT_DEAL_LIST_RES = 2097191;                   // DealList
	public const int CMD_TARGET_CONTEXT_DEAL_CONFIG_RES = 2097192;          // TargetDealConfigResponse
	public const int CMD_ADHOC_MSG_RES = 2097193;                           // AdhocMessageResponse
	public const int CMD_BOOT_NO_LIMIT_RES = 2097194;                       // NLBootResponse
	public const int CMD_TOURNAMENT_DETAILS_RES = 2097195;                  // TournamentResponse
	public const int CMD_CP_VIDEO_AD_RES = 2097196;                         // VideoToShowResponse
	public const int CMD_CP_VIDEO_COMPLETE_AD_RES = 2097197;                // AdvVideoCompleteResponse
	public const int CMD_CLAIM = 2097198;                                   // Claim
	public const int CMD_CLAIM_DETAIL_RES = 2097199;                        // ClaimDetailResponse
	public const int CMD_ACCOUNT_CONVERSION_REQ = 2097200;                  // CommonAccountUxRequest
	public const int CMD_ACCOUNT_CONVERSION_RES = 2097201;                  // CommonAccountUxResponse
	public const int CMD_POPUP_LIST_RES = 2097202;                          // PopupList
	public const int CMD_LOBBY_BONUS_RES = 2097203;                         // InviteFriendBonusPopup
	public const int CMD_UR_UPGRADE_NUJ_SEEN = 2097204;                     // URUpgradeNUJSeen

	// Mega bonus
	public const int CMD_MEGA_BONUS_DETAILS_RES = 2097397;                  // MegaBonusDetails
	public const int CMD_MEGA_BONUS_CS = 2097398;                           // MegaBonusClaimRequest
	public const int CMD_MEGA_BONUS_NOTIF_DETAILS_RES = 2097399;            // MegaBonusNotifDetails
	public const int CMD_MEGA_BONUS_CS_RES = 2097401;                       // MegaBonusClaimResponse

	// Tables, all games
	public const int CMD_CHAT = 2097205;                                    // Chat
	public const int CMD_CHAT_RES = 2097206;                                // ChatResponse

	// Teen patti
	public const int CMD_TP_GAME_SETUP = 2097207;                           // TeenpattiMessage.GameSetup
	public const int CMD_TP_TABLE_INFO = 2097208;                           // TeenpattiMessage.TableInfo
	public const int CMD_TP_GAME_PLAY = 2097209;                            // TeenpattiMessage.GamePlayMessage
	public const int CMD_TP_GAME_PLAY_TURN = 2097210;                       // TeenpattiMessage.GamePlayTurn
	public const int CMD_TP_SWITCH_POPUP_RES = 2097211;                     // TeenpattiMessage.SwitchPopUpResponse

	// Rummy
	public const int CMD_RUMMY_GAME_SETUP = 2097212;                        // RummyMessage.GameSetup
	public const int CMD_RUMMY_SWITCH_POPUP_RES = 2097213;                  // RummyMessage.SwitchPopUpResponse
	public const int CMD_RUMMY_TRN_PLAYER_LIST = 2097214;                   // RummyMessage.TrnPlayerList
	public const int CMD_UR_UPGRADE_NUJ = 6291513;                          // RummyMessage.URUpgradeNUJ

	// Poker
	public const int CMD_POKER_GAME_SETUP = 2097215;                        // PokerMessage.GameSetup
	public const int CMD_POKER_TABLE_INFO = 2097216;                        // PokerMessage.TableInfo
	public const int CMD_POKER_GAME_PLAY = 2097217;                         // PokerMessage.GamePlayMessage
	public const int CMD_POKER_GAME_PLAY_NOTIF = 2097218;                   // PokerMessage.GamePlayNotif
	public const int CMD_POKER_GAME_PLAY_TURN = 2097219;                    // PokerMessage.GamePlayTurn
	public const int CMD_POKER_SWITCH_POPUP_RES = 2097220;                  // PokerMessage.SwitchPopUpResponse
	public const int CMD_POKER_BOARD_CARDS = 2097222;                       // PokerMessage.BoardCards
	public const int CMD_POKER_SHOW_DOWN = 2097223;                         // PokerMessage.ShowDown
	public const int CMD_PAYMENT_INIT_REQ = 2097224;                        // PaymentInitRequest
	public const int CMD_PAYMENT_COMPLETE_REQ = 2097225;                    // PaymentCompleteRequest
	public const int CMD_GET_ALL_TEMPLATE_REQ = 2097226;                    // GetAllTemplateRequest
	public const int CMD_JOIN_TABLE_REQ = 2097227;                          // JoinTableRequest
	public const int CMD_SWITCH_HANDLER_REQ = 2097228;                      // SwitchHandlerRequest
	public const int CMD_TO_LOBBY_REQ = 2097229;                            // ToLobbyRequest
}
