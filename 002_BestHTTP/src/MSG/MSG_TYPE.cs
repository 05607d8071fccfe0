/*
 * Declares MSG_TYPE, a flat table of named integer codes that the protobuf-net attributes below
 * expose to Protocol Buffers serialization. Each member has an explicit value, and its ProtoEnum
 * attribute repeats the same name and number, so the integer on the wire and the C# constant
 * agree. The codes sit in numeric bands, and request and response members usually take adjacent
 * numbers. A few members, such as MATCH_MSG_START and BATTLE_MSG_END, mark the edge of a band
 * instead of naming one message. There is no behavior or state here; the file only fixes the
 * mapping between names and numbers.
 */
using ProtoBuf;

namespace MSG
{
  /// <summary>
  /// Protocol Buffers encodes an enum as the varint of its integer value, not its name. Changing a
  /// number here therefore changes the bytes exchanged with any peer built against the old number,
  /// while renaming only the C# identifier leaves the encoding unchanged. The underlying type is
  /// int, so any int can be cast to MSG_TYPE, but a number not listed below is not a defined member
  /// and Enum.IsDefined returns false for it.
  /// </summary>
  [ProtoContract(Name = "MSG_TYPE")]
  public enum MSG_TYPE
  {
    /// <summary>
    /// Zero is default(MSG_TYPE), so an unassigned field or a freshly allocated array element of
    /// this type reads as MSG_HEARTBEAT. Giving zero to a different member would change what every
    /// unset value means.
    /// </summary>
    [ProtoEnum(Name = "MSG_HEARTBEAT", Value = 0)] MSG_HEARTBEAT = 0,
    /// <summary>
    /// Codes 1 through 8 form the lowest band. Nothing uses 9, and the next band starts at 10.
    /// </summary>
    [ProtoEnum(Name = "MSG_SERVER", Value = 1)] MSG_SERVER = 1,
    [ProtoEnum(Name = "MSG_BATTLE", Value = 2)] MSG_BATTLE = 2,
    [ProtoEnum(Name = "MSG_WORLD_TO_PLAYER", Value = 3)] MSG_WORLD_TO_PLAYER = 3,
    [ProtoEnum(Name = "MSG_WORLD", Value = 4)] MSG_WORLD = 4,
    [ProtoEnum(Name = "MSG_TO_GAME", Value = 5)] MSG_TO_GAME = 5,
    [ProtoEnum(Name = "MSG_TO_BATTLE", Value = 6)] MSG_TO_BATTLE = 6,
    [ProtoEnum(Name = "MSG_TO_WORLD", Value = 7)] MSG_TO_WORLD = 7,
    [ProtoEnum(Name = "MSG_TO_PLAYER", Value = 8)] MSG_TO_PLAYER = 8,
    /// <summary>
    /// Codes 10 to 15 form one band, and 16 to 19 are unassigned. Any entry added here must keep
    /// its attribute Value equal to its C# value, as every existing entry does.
    /// </summary>
    [ProtoEnum(Name = "MSG_INIT_SERVER_INFO", Value = 10)] MSG_INIT_SERVER_INFO = 10,
    [ProtoEnum(Name = "MSG_RES_SERVER_INFO", Value = 11)] MSG_RES_SERVER_INFO = 11,
    [ProtoEnum(Name = "MSG_NOTIFY_ENTER_GAME", Value = 12)] MSG_NOTIFY_ENTER_GAME = 12,
    [ProtoEnum(Name = "MSG_NOTIFY_OFFLINE", Value = 13)] MSG_NOTIFY_OFFLINE = 13,
    [ProtoEnum(Name = "MSG_INIT_FOLLOW_ID_LIST", Value = 14)] MSG_INIT_FOLLOW_ID_LIST = 14,
    [ProtoEnum(Name = "MSG_RES_FOLLOW_RESULT", Value = 15)] MSG_RES_FOLLOW_RESULT = 15,
    /// <summary>
    /// MSG_GM_REQ at 20 and MSG_GM_REQ_END at 30 enclose the values 21 through 29. Every member in
    /// that span is a GM code, and 28 is still free. For example, a new entry numbered 28 would
    /// fall inside the span, while one numbered 31 would fall outside it.
    /// </summary>
    [ProtoEnum(Name = "MSG_GM_REQ", Value = 20)] MSG_GM_REQ = 20,
    [ProtoEnum(Name = "MSG_GM_SEND_EMAIL", Value = 21)] MSG_GM_SEND_EMAIL = 21,
    [ProtoEnum(Name = "MSG_GM_GIVE_CARD", Value = 22)] MSG_GM_GIVE_CARD = 22,
    [ProtoEnum(Name = "MSG_GM_SEND_NOTIFY", Value = 23)] MSG_GM_SEND_NOTIFY = 23,
    [ProtoEnum(Name = "MSG_GM_MAINTAIN_SVR", Value = 24)] MSG_GM_MAINTAIN_SVR = 24,
    [ProtoEnum(Name = "MSG_GM_TICK_OUT", Value = 25)] MSG_GM_TICK_OUT = 25,
    [ProtoEnum(Name = "MSG_GM_LIMIT_CHAT", Value = 26)] MSG_GM_LIMIT_CHAT = 26,
    [ProtoEnum(Name = "MSG_GM_CHAT_RES", Value = 27)] MSG_GM_CHAT_RES = 27,
    /// <summary>
    /// The value jumps from 27 to 29, so 28 stays unassigned inside the GM span.
    /// </summary>
    [ProtoEnum(Name = "MSG_GM_RELOAD_CONFIG", Value = 29)] MSG_GM_RELOAD_CONFIG = 29,
    [ProtoEnum(Name = "MSG_GM_REQ_END", Value = 30)] MSG_GM_REQ_END = 30,
    /// <summary>
    /// Values 31 and 32 come just after MSG_GM_REQ_END and so lie outside the 20 to 30 GM span.
    /// </summary>
    [ProtoEnum(Name = "MSG_CONSUME_MONEY", Value = 31)] MSG_CONSUME_MONEY = 31,
    [ProtoEnum(Name = "MSG_UPDATE_TRADECARD_PRICE", Value = 32)] MSG_UPDATE_TRADECARD_PRICE = 32,
    /// <summary>
    /// The values 40, 45, 46, 50, 60 to 65 and 70 are spaced out with unused numbers between them.
    /// Any of those gaps can take a new code without renumbering an existing member.
    /// </summary>
    [ProtoEnum(Name = "MSG_RECHARGE_REQ", Value = 40)] MSG_RECHARGE_REQ = 40,
    [ProtoEnum(Name = "MSG_DYNAMIC_NOTIFY", Value = 45)] MSG_DYNAMIC_NOTIFY = 45,
    [ProtoEnum(Name = "MSG_UPLOAD_ICON_NOTIFY", Value = 46)] MSG_UPLOAD_ICON_NOTIFY = 46,
    [ProtoEnum(Name = "MSG_WORLD_SEND_EMAIL", Value = 50)] MSG_WORLD_SEND_EMAIL = 50,
    [ProtoEnum(Name = "MSG_REQ_FRIENDS_STATE", Value = 60)] MSG_REQ_FRIENDS_STATE = 60,
    [ProtoEnum(Name = "MSG_UPDATE_PLAYER_STATE", Value = 61)] MSG_UPDATE_PLAYER_STATE = 61,
    [ProtoEnum(Name = "MSG_UPDATE_PLAYER_INFO", Value = 62)] MSG_UPDATE_PLAYER_INFO = 62,
    [ProtoEnum(Name = "MSG_RES_BATTLE_START", Value = 63)] MSG_RES_BATTLE_START = 63,
    [ProtoEnum(Name = "MSG_RES_BATTLE_END", Value = 64)] MSG_RES_BATTLE_END = 64,
    [ProtoEnum(Name = "MSG_RES_BATTLE_ROOM_CLOSE", Value = 65)] MSG_RES_BATTLE_ROOM_CLOSE = 65,
    [ProtoEnum(Name = "MSG_EXPEDITION_DEFENCE_DATA", Value = 70)] MSG_EXPEDITION_DEFENCE_DATA = 70,
    /// <summary>
    /// Codes 96 to 99 close the band below 100. Because they are the last values before 100, the
    /// 100 band keeps its own start value.
    /// </summary>
    [ProtoEnum(Name = "MSG_NOTIFY_CLIENT_UPDATE", Value = 96)] MSG_NOTIFY_CLIENT_UPDATE = 96,
    [ProtoEnum(Name = "MSG_SYNC_MONEY_RECORD_DATA", Value = 97)] MSG_SYNC_MONEY_RECORD_DATA = 97,
    [ProtoEnum(Name = "MSG_NOTIFY_ERROR_MSG", Value = 98)] MSG_NOTIFY_ERROR_MSG = 98,
    [ProtoEnum(Name = "MSG_NOTIFY_SERVER_CLOSE", Value = 99)] MSG_NOTIFY_SERVER_CLOSE = 99,
    /// <summary>
    /// From 100 onward most requests and responses take adjacent numbers. Here the REQ is even and
    /// the RES is odd: 100/101, 102/103, 104/105 and 106/107. That parity is not a rule. After 108
    /// stands alone, 115/116 and 117/118 put the REQ on the odd number, so only adjacency pairs a
    /// request with its response.
    /// </summary>
    [ProtoEnum(Name = "MSG_CLIENT_REGISTER_REQ", Value = 100)] MSG_CLIENT_REGISTER_REQ = 100,
    [ProtoEnum(Name = "MSG_CLIENT_REGISTER_RES", Value = 101)] MSG_CLIENT_REGISTER_RES = 101,
    [ProtoEnum(Name = "MSG_CLIENT_AUTH_REQ", Value = 102)] MSG_CLIENT_AUTH_REQ = 102,
    [ProtoEnum(Name = "MSG_CLIENT_AUTH_RES", Value = 103)] MSG_CLIENT_AUTH_RES = 103,
    [ProtoEnum(Name = "MSG_CLIENT_LOGIN_REQ", Value = 104)] MSG_CLIENT_LOGIN_REQ = 104,
    [ProtoEnum(Name = "MSG_CLIENT_LOGIN_RES", Value = 105)] MSG_CLIENT_LOGIN_RES = 105,
    [ProtoEnum(Name = "MSG_GAME_CLIENT_LOGIN_REQ", Value = 106)] MSG_GAME_CLIENT_LOGIN_REQ = 106,
    [ProtoEnum(Name = "MSG_GAME_CLIENT_LOGIN_RES", Value = 107)] MSG_GAME_CLIENT_LOGIN_RES = 107,
    /// <summary>
    /// Value 108 has no paired response member. This single entry shifts the even/odd pattern for
    /// the pairs that follow.
    /// </summary>
    [ProtoEnum(Name = "MSG_GAME_CLIENT_LOGOUT", Value = 108)] MSG_GAME_CLIENT_LOGOUT = 108,
    [ProtoEnum(Name = "MSG_NOTIFY_CREATE_CHAR", Value = 109)] MSG_NOTIFY_CREATE_CHAR = 109,
    [ProtoEnum(Name = "MSG_CREATE_CHAR_REQ", Value = 110)] MSG_CREATE_CHAR_REQ = 110,
    [ProtoEnum(Name = "MSG_CREATE_CHAR_RES", Value = 111)] MSG_CREATE_CHAR_RES = 111,
    [ProtoEnum(Name = "MSG_SYNC_CHAR", Value = 112)] MSG_SYNC_CHAR = 112,
    [ProtoEnum(Name = "MSG_ENTER_WORLD", Value = 113)] MSG_ENTER_WORLD = 113,
    [ProtoEnum(Name = "MSG_SYNC_LOOK", Value = 114)] MSG_SYNC_LOOK = 114,
    [ProtoEnum(Name = "MSG_CHANGE_CHAR_LOOK_REQ", Value = 115)] MSG_CHANGE_CHAR_LOOK_REQ = 115,
    [ProtoEnum(Name = "MSG_CHANGE_CHAR_LOOK_RES", Value = 116)] MSG_CHANGE_CHAR_LOOK_RES = 116,
    [ProtoEnum(Name = "MSG_CHANGE_CHAR_NAME_REQ", Value = 117)] MSG_CHANGE_CHAR_NAME_REQ = 117,
    [ProtoEnum(Name = "MSG_CHANGE_CHAR_NAME_RES", Value = 118)] MSG_CHANGE_CHAR_NAME_RES = 118,
    /// <summary>
    /// The value 119 is skipped, so 120 begins a new run after the look and name pairs ending at
    /// 118.
    /// </summary>
    [ProtoEnum(Name = "MSG_UPDATE_CHAR_DATA", Value = 120)] MSG_UPDATE_CHAR_DATA = 120,
    [ProtoEnum(Name = "MSG_BUY_CHAR_LOOK_REQ", Value = 121)] MSG_BUY_CHAR_LOOK_REQ = 121,
    [ProtoEnum(Name = "MSG_BUY_CHAR_LOOK_RES", Value = 122)] MSG_BUY_CHAR_LOOK_RES = 122,
    [ProtoEnum(Name = "MSG_SELECT_INIT_CARD_GROUP", Value = 123)] MSG_SELECT_INIT_CARD_GROUP = 123,
    /// <summary>
    /// The value 124 is unassigned. The spectator pair takes 125/126, with the REQ on the odd
    /// number.
    /// </summary>
    [ProtoEnum(Name = "MSG_SET_SPECTATORS_REQ", Value = 125)] MSG_SET_SPECTATORS_REQ = 125,
    [ProtoEnum(Name = "MSG_SET_SPECTATORS_RES", Value = 126)] MSG_SET_SPECTATORS_RES = 126,
    /// <summary>
    /// The request is 127 and its reply is 128, which carries no RES suffix. Pairing here goes by
    /// adjacent numbers, not by suffix.
    /// </summary>
    [ProtoEnum(Name = "MSG_SYNC_SERVER_TIME_REQ", Value = 127)] MSG_SYNC_SERVER_TIME_REQ = 127,
    /// <summary>
    /// Protocol Buffers varints hold 0 to 127 in one byte and 128 to 16383 in two. So this member,
    /// at 128, and every larger member take two bytes, while 127 and below take one. The largest
    /// value here, 1400, still fits in two bytes.
    /// </summary>
    [ProtoEnum(Name = "MSG_SYNC_SERVER_TIME", Value = 128)] MSG_SYNC_SERVER_TIME = 128,
    /// <summary>
    /// The guide codes run 130 to 135 with 134 unused. MSG_UPDATE_GUIDE_RES is 135 and not 132,
    /// because 132 and 133 already belong to other guide members. So the response sits four numbers
    /// after its request at 131.
    /// </summary>
    [ProtoEnum(Name = "MSG_SYNC_GUIDE_DATA", Value = 130)] MSG_SYNC_GUIDE_DATA = 130,
    [ProtoEnum(Name = "MSG_UPDATE_GUIDE_REQ", Value = 131)] MSG_UPDATE_GUIDE_REQ = 131,
    [ProtoEnum(Name = "MSG_SET_GUIDE_BATTLE", Value = 132)] MSG_SET_GUIDE_BATTLE = 132,
    [ProtoEnum(Name = "MSG_ADD_GUIDE_NEW_FUN", Value = 133)] MSG_ADD_GUIDE_NEW_FUN = 133,
    [ProtoEnum(Name = "MSG_UPDATE_GUIDE_RES", Value = 135)] MSG_UPDATE_GUIDE_RES = 135,
    /// <summary>
    /// Codes 140 to 142 hold one sync entry followed by a REQ/RES pair.
    /// </summary>
    [ProtoEnum(Name = "MSG_RECHARGE_DATA_SYNC", Value = 140)] MSG_RECHARGE_DATA_SYNC = 140,
    [ProtoEnum(Name = "MSG_BUY_COUPON_REQ", Value = 141)] MSG_BUY_COUPON_REQ = 141,
    [ProtoEnum(Name = "MSG_BUY_COUPON_RES", Value = 142)] MSG_BUY_COUPON_RES = 142,
    /// <summary>
    /// The 200 band runs from 200 to 229. The only unassigned value inside it is 225, between 224
    /// and 226.
    /// </summary>
    [ProtoEnum(Name = "MSG_SYNC_CARD", Value = 200)] MSG_SYNC_CARD = 200,
    [ProtoEnum(Name = "MSG_SYNC_CARDGROUP", Value = 201)] MSG_SYNC_CARDGROUP = 201,
    [ProtoEnum(Name = "MSG_CARDGROUP_NAME_REQ", Value = 202)] MSG_CARDGROUP_NAME_REQ = 202,
    [ProtoEnum(Name = "MSG_CARDGROUP_NAME_RES", Value = 203)] MSG_CARDGROUP_NAME_RES = 203,
    [ProtoEnum(Name = "MSG_UPDATE_CARDGROUP_REQ", Value = 204)] MSG_UPDATE_CARDGROUP_REQ = 204,
    [ProtoEnum(Name = "MSG_UPDATE_CARDGROUP_RES", Value = 205)] MSG_UPDATE_CARDGROUP_RES = 205,
    [ProtoEnum(Name = "MSG_UPLEVEL_CARD_REQ", Value = 206)] MSG_UPLEVEL_CARD_REQ = 206,
    [ProtoEnum(Name = "MSG_UPLEVEL_CARD_RES", Value = 207)] MSG_UPLEVEL_CARD_RES = 207,
    [ProtoEnum(Name = "MSG_CARDGROUP_MANAGE_REQ", Value = 208)] MSG_CARDGROUP_MANAGE_REQ = 208,
    [ProtoEnum(Name = "MSG_CARDGROUP_MANAGE_RES", Value = 209)] MSG_CARDGROUP_MANAGE_RES = 209,
    [ProtoEnum(Name = "MSG_BREAK_CARD_REQ", Value = 210)] MSG_BREAK_CARD_REQ = 210,
    [ProtoEnum(Name = "MSG_BREAK_CARD_RES", Value = 211)] MSG_BREAK_CARD_RES = 211,
    [ProtoEnum(Name = "MSG_SELL_CARD_REQ", Value = 212)] MSG_SELL_CARD_REQ = 212,
    [ProtoEnum(Name = "MSG_SELL_CARD_RES", Value = 213)] MSG_SELL_CARD_RES = 213,
    [ProtoEnum(Name = "MSG_SYNC_CARD_SKIN", Value = 214)] MSG_SYNC_CARD_SKIN = 214,
    [ProtoEnum(Name = "MSG_CHANGE_CARD_SKIN_REQ", Value = 215)] MSG_CHANGE_CARD_SKIN_REQ = 215,
    [ProtoEnum(Name = "MSG_CHANGE_CARD_SKIN_RES", Value = 216)] MSG_CHANGE_CARD_SKIN_RES = 216,
    [ProtoEnum(Name = "MSG_BUY_CARD_SKIN_REQ", Value = 217)] MSG_BUY_CARD_SKIN_REQ = 217,
    [ProtoEnum(Name = "MSG_BUY_CARD_SKIN_RES", Value = 218)] MSG_BUY_CARD_SKIN_RES = 218,
    [ProtoEnum(Name = "MSG_SYNC_CARD_THEME", Value = 219)] MSG_SYNC_CARD_THEME = 219,
    [ProtoEnum(Name = "MSG_SYNC_CARD_VERSION", Value = 220)] MSG_SYNC_CARD_VERSION = 220,
    [ProtoEnum(Name = "MSG_GET_THEME_REWARD_REQ", Value = 221)] MSG_GET_THEME_REWARD_REQ = 221,
    [ProtoEnum(Name = "MSG_GET_THEME_REWARD_RES", Value = 222)] MSG_GET_THEME_REWARD_RES = 222,
    [ProtoEnum(Name = "MSG_GET_VERSION_REWARD_REQ", Value = 223)] MSG_GET_VERSION_REWARD_REQ = 223,
    [ProtoEnum(Name = "MSG_GET_VERSION_REWARD_RES", Value = 224)] MSG_GET_VERSION_REWARD_RES = 224,
    /// <summary>
    /// The value jumps from 224 to 226, leaving 225 free inside the 200 band.
    /// </summary>
    [ProtoEnum(Name = "MSG_SYNC_CARD_COLLECTION_RES", Value = 226)] MSG_SYNC_CARD_COLLECTION_RES = 226,
    [ProtoEnum(Name = "MSG_UPDATE_CARD_THEME", Value = 227)] MSG_UPDATE_CARD_THEME = 227,
    [ProtoEnum(Name = "MSG_UPDATE_CARD_VERSION", Value = 228)] MSG_UPDATE_CARD_VERSION = 228,
    /// <summary>
    /// Value 229 is the highest in the 200 band, and 230 to 299 are unassigned.
    /// </summary>
    [ProtoEnum(Name = "MSG_BREAK_SELL_CARD_RES", Value = 229)] MSG_BREAK_SELL_CARD_RES = 229,
    /// <summary>
    /// MATCH_MSG_START at 300 and MATCH_MSG_END at 310 enclose 301 through 308, and 309 is free.
    /// Members 311 to 316 are declared after MATCH_MSG_END and are numerically above 310. For
    /// example, 308 lies between the two markers, while 311 does not.
    /// </summary>
    [ProtoEnum(Name = "MATCH_MSG_START", Value = 300)] MATCH_MSG_START = 300,
    [ProtoEnum(Name = "MSG_START_MATCH_REQ", Value = 301)] MSG_START_MATCH_REQ = 301,
    [ProtoEnum(Name = "MSG_CANCEL_MATCH_REQ", Value = 302)] MSG_CANCEL_MATCH_REQ = 302,
    [ProtoEnum(Name = "MSG_OPEN_BATTLE_ROOM", Value = 303)] MSG_OPEN_BATTLE_ROOM = 303,
    [ProtoEnum(Name = "MSG_ENTER_BATTLE_ROOM", Value = 304)] MSG_ENTER_BATTLE_ROOM = 304,
    [ProtoEnum(Name = "MSG_EXIT_BATTLE_ROOM", Value = 305)] MSG_EXIT_BATTLE_ROOM = 305,
    [ProtoEnum(Name = "MSG_BATTLE_ROOM_READY", Value = 306)] MSG_BATTLE_ROOM_READY = 306,
    [ProtoEnum(Name = "MSG_ROOM_CANCEL_READY", Value = 307)] MSG_ROOM_CANCEL_READY = 307,
    [ProtoEnum(Name = "MSG_NOTIFY_START_BATTLE", Value = 308)] MSG_NOTIFY_START_BATTLE = 308,
    /// <summary>
    /// The marker sits at 310 even though the last member before it is 308. A new code at 309 would
    /// still fall inside the 300 to 310 span.
    /// </summary>
    [ProtoEnum(Name = "MATCH_MSG_END", Value = 310)] MATCH_MSG_END = 310,
    [ProtoEnum(Name = "MSG_NOTIFY_START_MATCH", Value = 311)] MSG_NOTIFY_START_MATCH = 311,
    [ProtoEnum(Name = "MSG_NOTIFY_CANCEL_MATCH", Value = 312)] MSG_NOTIFY_CANCEL_MATCH = 312,
    [ProtoEnum(Name = "MSG_NOTIFY_MATCH_ERROR", Value = 313)] MSG_NOTIFY_MATCH_ERROR = 313,
    [ProtoEnum(Name = "MSG_NOTIFY_RECONNET_BATTLE", Value = 314)] MSG_NOTIFY_RECONNET_BATTLE = 314,
    [ProtoEnum(Name = "MSG_SPECTATORS_REQ", Value = 315)] MSG_SPECTATORS_REQ = 315,
    [ProtoEnum(Name = "MSG_SPECTATORS_RES", Value = 316)] MSG_SPECTATORS_RES = 316,
    /// <summary>
    /// Codes 320 to 331 follow, with 317 to 319 unassigned. Requests and responses here sit on
    /// adjacent numbers, such as 323/324 and 325/326. Value 322 stands alone with no response
    /// member.
    /// </summary>
    [ProtoEnum(Name = "MSG_INIT_BATTLE_LIST", Value = 320)] MSG_INIT_BATTLE_LIST = 320,
    [ProtoEnum(Name = "MSG_UPDATE_BATTLE_DATA", Value = 321)] MSG_UPDATE_BATTLE_DATA = 321,
    [ProtoEnum(Name = "MSG_UNLOCK_BATTLE_REQ", Value = 322)] MSG_UNLOCK_BATTLE_REQ = 322,
    [ProtoEnum(Name = "MSG_CHALLENGE_BATTLE_REQ", Value = 323)] MSG_CHALLENGE_BATTLE_REQ = 323,
    [ProtoEnum(Name = "MSG_CHALLENGE_BATTLE_RES", Value = 324)] MSG_CHALLENGE_BATTLE_RES = 324,
    [ProtoEnum(Name = "MSG_BATTLE_PAUSE_REQ", Value = 325)] MSG_BATTLE_PAUSE_REQ = 325,
    [ProtoEnum(Name = "MSG_BATTLE_PAUSE_RES", Value = 326)] MSG_BATTLE_PAUSE_RES = 326,
    [ProtoEnum(Name = "MSG_BATTLE_CONTINUE_REQ", Value = 327)] MSG_BATTLE_CONTINUE_REQ = 327,
    [ProtoEnum(Name = "MSG_BATTLE_CONTINUE_RES", Value = 328)] MSG_BATTLE_CONTINUE_RES = 328,
    [ProtoEnum(Name = "MSG_STAGE_END_RES", Value = 329)] MSG_STAGE_END_RES = 329,
    [ProtoEnum(Name = "MSG_GET_BATTLE_REWARD_REQ", Value = 330)] MSG_GET_BATTLE_REWARD_REQ = 330,
    [ProtoEnum(Name = "MSG_GET_BATTLE_REWARD_RES", Value = 331)] MSG_GET_BATTLE_REWARD_RES = 331,
    /// <summary>
    /// Codes 335 to 343 form their own run. The reward codes use 339/340, and the other requests in
    /// this run have no adjacent RES member.
    /// </summary>
    [ProtoEnum(Name = "MSG_SYNC_ARENA_DATA", Value = 335)] MSG_SYNC_ARENA_DATA = 335,
    [ProtoEnum(Name = "MSG_ENTER_ARENA_REQ", Value = 336)] MSG_ENTER_ARENA_REQ = 336,
    [ProtoEnum(Name = "MSG_ARENA_CHOOSE_CARD_REQ", Value = 337)] MSG_ARENA_CHOOSE_CARD_REQ = 337,
    [ProtoEnum(Name = "MSG_ARENA_CHANGE_CARD_REQ", Value = 338)] MSG_ARENA_CHANGE_CARD_REQ = 338,
    [ProtoEnum(Name = "MSG_ARENA_GET_REWARD_REQ", Value = 339)] MSG_ARENA_GET_REWARD_REQ = 339,
    [ProtoEnum(Name = "MSG_ARENA_GET_REWARD_RES", Value = 340)] MSG_ARENA_GET_REWARD_RES = 340,
    [ProtoEnum(Name = "MSG_ARENA_BUY_TICKET_REQ", Value = 341)] MSG_ARENA_BUY_TICKET_REQ = 341,
    [ProtoEnum(Name = "MSG_RES_ARENA_ERROR_CODE", Value = 342)] MSG_RES_ARENA_ERROR_CODE = 342,
    [ProtoEnum(Name = "MSG_ARENA_GIVE_UP_REQ", Value = 343)] MSG_ARENA_GIVE_UP_REQ = 343,
    /// <summary>
    /// BATTLE_MSG_START at 349 and BATTLE_MSG_END at 399 enclose the values 350 through 381. The
    /// numbers 382 to 398 are unused, so new codes can go in this span without moving either
    /// marker. For example, 365 satisfies 349 &lt; 365 &lt; 399.
    /// </summary>
    [ProtoEnum(Name = "BATTLE_MSG_START", Value = 349)] BATTLE_MSG_START = 349,
    [ProtoEnum(Name = "MSG_CONNET_BATTLE_REQ", Value = 350)] MSG_CONNET_BATTLE_REQ = 350,
    [ProtoEnum(Name = "MSG_NOTIFY_BATTLE_BEGIN", Value = 351)] MSG_NOTIFY_BATTLE_BEGIN = 351,
    [ProtoEnum(Name = "MSG_NOTIFY_CLIENT_OK_REQ", Value = 352)] MSG_NOTIFY_CLIENT_OK_REQ = 352,
    [ProtoEnum(Name = "MSG_NOTIFY_BATTLE_END", Value = 353)] MSG_NOTIFY_BATTLE_END = 353,
    [ProtoEnum(Name = "MSG_NOTIFY_ROUND_BEGIN", Value = 354)] MSG_NOTIFY_ROUND_BEGIN = 354,
    [ProtoEnum(Name = "MSG_NOTIFY_ROUND_END", Value = 355)] MSG_NOTIFY_ROUND_END = 355,
    /// <summary>
    /// From 357 the action requests and responses alternate: REQ is odd and RES even, as in 357/358
    /// through 363/364. Value 356 before them has no paired RES.
    /// </summary>
    [ProtoEnum(Name = "MSG_ACTION_END_REQ", Value = 356)] MSG_ACTION_END_REQ = 356,
    [ProtoEnum(Name = "MSG_ACTION_USE_REQ", Value = 357)] MSG_ACTION_USE_REQ = 357,
    [ProtoEnum(Name = "MSG_ACTION_USE_RES", Value = 358)] MSG_ACTION_USE_RES = 358,
    [ProtoEnum(Name = "MSG_ACTION_CALL_REQ", Value = 359)] MSG_ACTION_CALL_REQ = 359,
    [ProtoEnum(Name = "MSG_ACTION_CALL_RES", Value = 360)] MSG_ACTION_CALL_RES = 360,
    [ProtoEnum(Name = "MSG_ACTION_MOVE_REQ", Value = 361)] MSG_ACTION_MOVE_REQ = 361,
    [ProtoEnum(Name = "MSG_ACTION_MOVE_RES", Value = 362)] MSG_ACTION_MOVE_RES = 362,
    [ProtoEnum(Name = "MSG_ACTION_ATTACK_REQ", Value = 363)] MSG_ACTION_ATTACK_REQ = 363,
    [ProtoEnum(Name = "MSG_ACTION_ATTACK_RES", Value = 364)] MSG_ACTION_ATTACK_RES = 364,
    /// <summary>
    /// Value 365 breaks the action REQ/RES run, and the end-battle pair resumes at 366/367.
    /// </summary>
    [ProtoEnum(Name = "MSG_NOTIFY_ACTION_ERR", Value = 365)] MSG_NOTIFY_ACTION_ERR = 365,
    [ProtoEnum(Name = "MSG_END_BATTLE_REQ", Value = 366)] MSG_END_BATTLE_REQ = 366,
    [ProtoEnum(Name = "MSG_END_BATTLE_RES", Value = 367)] MSG_END_BATTLE_RES = 367,
    [ProtoEnum(Name = "MSG_NOTIFY_CHANGE_CARD", Value = 368)] MSG_NOTIFY_CHANGE_CARD = 368,
    [ProtoEnum(Name = "MSG_CHANGE_HANDCARD_REQ", Value = 369)] MSG_CHANGE_HANDCARD_REQ = 369,
    [ProtoEnum(Name = "MSG_CHANGE_HANDCARD_RES", Value = 370)] MSG_CHANGE_HANDCARD_RES = 370,
    [ProtoEnum(Name = "MSG_SYNC_MOUSE_EVENT", Value = 371)] MSG_SYNC_MOUSE_EVENT = 371,
    [ProtoEnum(Name = "MSG_SYNC_ROLE_ACTION", Value = 372)] MSG_SYNC_ROLE_ACTION = 372,
    [ProtoEnum(Name = "MSG_SYNC_BATTLE_DATA", Value = 373)] MSG_SYNC_BATTLE_DATA = 373,
    [ProtoEnum(Name = "MSG_SYNC_CUR_ROUND_DATA", Value = 374)] MSG_SYNC_CUR_ROUND_DATA = 374,
    [ProtoEnum(Name = "MSG_SYNC_UI_EVENT", Value = 375)] MSG_SYNC_UI_EVENT = 375,
    [ProtoEnum(Name = "MSG_FIGHT_PROCESS_DATA_REQ", Value = 376)] MSG_FIGHT_PROCESS_DATA_REQ = 376,
    [ProtoEnum(Name = "MSG_FIGHT_PROCESS_DATA_RES", Value = 377)] MSG_FIGHT_PROCESS_DATA_RES = 377,
    [ProtoEnum(Name = "MSG_SET_AUTO_FIGHT_REQ", Value = 378)] MSG_SET_AUTO_FIGHT_REQ = 378,
    [ProtoEnum(Name = "MSG_SET_AUTO_FIGHT_RES", Value = 379)] MSG_SET_AUTO_FIGHT_RES = 379,
    [ProtoEnum(Name = "MSG_NOTIFY_WAIT_COMPETITOR", Value = 380)] MSG_NOTIFY_WAIT_COMPETITOR = 380,
    [ProtoEnum(Name = "MSG_SYNC_LOADING_PROCESS", Value = 381)] MSG_SYNC_LOADING_PROCESS = 381,
    /// <summary>
    /// The marker at 399 leaves 382 to 398 free below it. The item band starts immediately after it
    /// at 400.
    /// </summary>
    [ProtoEnum(Name = "BATTLE_MSG_END", Value = 399)] BATTLE_MSG_END = 399,
    /// <summary>
    /// Codes 400 to 404 hold one sync entry and two REQ/RES pairs: 401/402 and 403/404.
    /// </summary>
    [ProtoEnum(Name = "MSG_SYNC_ITEM", Value = 400)] MSG_SYNC_ITEM = 400,
    [ProtoEnum(Name = "MSG_USE_ITEM_REQ", Value = 401)] MSG_USE_ITEM_REQ = 401,
    [ProtoEnum(Name = "MSG_USE_ITEM_RES", Value = 402)] MSG_USE_ITEM_RES = 402,
    [ProtoEnum(Name = "MSG_SELL_ITEM_REQ", Value = 403)] MSG_SELL_ITEM_REQ = 403,
    [ProtoEnum(Name = "MSG_SELL_ITEM_RES", Value = 404)] MSG_SELL_ITEM_RES = 404,
    /// <summary>
    /// Value 449 sits just below the shop band that starts at 450.
    /// </summary>
    [ProtoEnum(Name = "MSG_UPDATE_PERSON_SHOP_COST", Value = 449)] MSG_UPDATE_PERSON_SHOP_COST = 449,
    [ProtoEnum(Name = "MSG_SYNC_CARD_SHOP", Value = 450)] MSG_SYNC_CARD_SHOP = 450,
    /// <summary>
    /// This member is declared between 450 and 451 but has the value 465, which falls between 464
    /// and 466. Each member has an explicit value, so declaration order does not affect any number.
    /// Enum.GetValues returns members sorted by value, so this one appears after 464 there.
    /// </summary>
    [ProtoEnum(Name = "MSG_SYNC_CARD_SHOP_ITEM", Value = 465)] MSG_SYNC_CARD_SHOP_ITEM = 465,
    [ProtoEnum(Name = "MSG_OPEN_CARD_SHOP_REQ", Value = 451)] MSG_OPEN_CARD_SHOP_REQ = 451,
    [ProtoEnum(Name = "MSG_OPEN_CARD_SHOP_RES", Value = 452)] MSG_OPEN_CARD_SHOP_RES = 452,
    [ProtoEnum(Name = "MSG_SALE_CARD_REQ", Value = 453)] MSG_SALE_CARD_REQ = 453,
    [ProtoEnum(Name = "MSG_SALE_CARD_RES", Value = 454)] MSG_SALE_CARD_RES = 454,
    [ProtoEnum(Name = "MSG_REMOVE_CARD_REQ", Value = 455)] MSG_REMOVE_CARD_REQ = 455,
    [ProtoEnum(Name = "MSG_REMOVE_CARD_RES", Value = 456)] MSG_REMOVE_CARD_RES = 456,
    [ProtoEnum(Name = "MSG_BUY_CARD_REQ", Value = 457)] MSG_BUY_CARD_REQ = 457,
    [ProtoEnum(Name = "MSG_BUY_CARD_RES", Value = 458)] MSG_BUY_CARD_RES = 458,
    [ProtoEnum(Name = "MSG_CARD_SHOP_LIST_REQ", Value = 459)] MSG_CARD_SHOP_LIST_REQ = 459,
    [ProtoEnum(Name = "MSG_CARD_SHOP_LIST_RES", Value = 460)] MSG_CARD_SHOP_LIST_RES = 460,
    [ProtoEnum(Name = "MSG_CREATE_CARD_SHOP_REQ", Value = 461)] MSG_CREATE_CARD_SHOP_REQ = 461,
    [ProtoEnum(Name = "MSG_CREATE_CARD_SHOP_RES", Value = 462)] MSG_CREATE_CARD_SHOP_RES = 462,
    [ProtoEnum(Name = "MSG_CARD_SHOP_RENEW_REQ", Value = 463)] MSG_CARD_SHOP_RENEW_REQ = 463,
    [ProtoEnum(Name = "MSG_CARD_SHOP_RENEW_RES", Value = 464)] MSG_CARD_SHOP_RENEW_RES = 464,
    /// <summary>
    /// Value 466 resumes the sequence after 464, because 465 is already taken by the member
    /// declared earlier.
    /// </summary>
    [ProtoEnum(Name = "MSG_MARKET_BUY_REQ", Value = 466)] MSG_MARKET_BUY_REQ = 466,
    [ProtoEnum(Name = "MSG_MARKET_BUY_RES", Value = 467)] MSG_MARKET_BUY_RES = 467,
    [ProtoEnum(Name = "MSG_CHANGE_CARD_SHOP_DATA_REQ", Value = 468)] MSG_CHANGE_CARD_SHOP_DATA_REQ = 468,
    [ProtoEnum(Name = "MSG_CHANGE_CARD_SHOP_DATA_RES", Value = 469)] MSG_CHANGE_CARD_SHOP_DATA_RES = 469,
    [ProtoEnum(Name = "MSG_SPECIAL_CARD_REQ", Value = 470)] MSG_SPECIAL_CARD_REQ = 470,
    [ProtoEnum(Name = "MSG_SPECIAL_CARD_RES", Value = 471)] MSG_SPECIAL_CARD_RES = 471,
    [ProtoEnum(Name = "MSG_CHANGE_CARD_PRICE_REQ", Value = 472)] MSG_CHANGE_CARD_PRICE_REQ = 472,
    [ProtoEnum(Name = "MSG_CHANGE_CARD_PRICE_RES", Value = 473)] MSG_CHANGE_CARD_PRICE_RES = 473,
    [ProtoEnum(Name = "MSG_CLOSE_CARD_SHOP_REQ", Value = 474)] MSG_CLOSE_CARD_SHOP_REQ = 474,
    [ProtoEnum(Name = "MSG_CLOSE_CARD_SHOP_RES", Value = 475)] MSG_CLOSE_CARD_SHOP_RES = 475,
    /// <summary>
    /// Codes 476 to 481 follow. The REQ at 477 has no RES member, while 478/479 pair up.
    /// </summary>
    [ProtoEnum(Name = "MSG_SYNC_SYSTEM_SHOP_DATA", Value = 476)] MSG_SYNC_SYSTEM_SHOP_DATA = 476,
    [ProtoEnum(Name = "MSG_FLUSH_SYSTEM_SHOP_REQ", Value = 477)] MSG_FLUSH_SYSTEM_SHOP_REQ = 477,
    [ProtoEnum(Name = "MSG_SYSTEM_SHOP_BUY_REQ", Value = 478)] MSG_SYSTEM_SHOP_BUY_REQ = 478,
    [ProtoEnum(Name = "MSG_SYSTEM_SHOP_BUY_RES", Value = 479)] MSG_SYSTEM_SHOP_BUY_RES = 479,
    [ProtoEnum(Name = "MSG_SYNC_SHOPING_RECORD", Value = 480)] MSG_SYNC_SHOPING_RECORD = 480,
    [ProtoEnum(Name = "MSG_UPDATE_SHOPINT_RECORD", Value = 481)] MSG_UPDATE_SHOPINT_RECORD = 481,
    /// <summary>
    /// The 500 band uses 500 to 504 and 510 to 513, with 505 to 509 unassigned.
    /// </summary>
    [ProtoEnum(Name = "MSG_SYNC_RANK", Value = 500)] MSG_SYNC_RANK = 500,
    [ProtoEnum(Name = "MSG_SYNC_SEASON", Value = 501)] MSG_SYNC_SEASON = 501,
    [ProtoEnum(Name = "MSG_SYNC_RANK_RECORD", Value = 502)] MSG_SYNC_RANK_RECORD = 502,
    [ProtoEnum(Name = "MSG_FIRST_RANK_REQ", Value = 503)] MSG_FIRST_RANK_REQ = 503,
    [ProtoEnum(Name = "MSG_FIRST_RANK_RES", Value = 504)] MSG_FIRST_RANK_RES = 504,
    [ProtoEnum(Name = "MSG_GET_RANK_REWARD_REQ", Value = 510)] MSG_GET_RANK_REWARD_REQ = 510,
    [ProtoEnum(Name = "MSG_GET_RANK_REWARD_RES", Value = 511)] MSG_GET_RANK_REWARD_RES = 511,
    [ProtoEnum(Name = "MSG_GET_CAREERRANK_REWARD_REQ", Value = 512)] MSG_GET_CAREERRANK_REWARD_REQ = 512,
    [ProtoEnum(Name = "MSG_GET_CAREERRANK_REWARD_RES", Value = 513)] MSG_GET_CAREERRANK_REWARD_RES = 513,
    /// <summary>
    /// Codes 520 to 529 run without gaps. Some requests, such as 521, 527 and 528, have no paired
    /// response number.
    /// </summary>
    [ProtoEnum(Name = "MSG_SYNC_EXPEDITION_DATA", Value = 520)] MSG_SYNC_EXPEDITION_DATA = 520,
    [ProtoEnum(Name = "MSG_START_EXPEDITION_REQ", Value = 521)] MSG_START_EXPEDITION_REQ = 521,
    [ProtoEnum(Name = "MSG_CHALLENGE_EXPEDITION", Value = 522)] MSG_CHALLENGE_EXPEDITION = 522,
    [ProtoEnum(Name = "MSG_GET_EXPEDITION_AWARD_REQ", Value = 523)] MSG_GET_EXPEDITION_AWARD_REQ = 523,
    [ProtoEnum(Name = "MSG_GET_EXPEDITION_AWARD_RES", Value = 524)] MSG_GET_EXPEDITION_AWARD_RES = 524,
    [ProtoEnum(Name = "MSG_EXPEDITION_SELECT_CARD_REQ", Value = 525)] MSG_EXPEDITION_SELECT_CARD_REQ = 525,
    [ProtoEnum(Name = "MSG_EXPEDITION_SELECT_CARD_RES", Value = 526)] MSG_EXPEDITION_SELECT_CARD_RES = 526,
    [ProtoEnum(Name = "MSG_EXPEDITION_GIVE_UP_REQ", Value = 527)] MSG_EXPEDITION_GIVE_UP_REQ = 527,
    [ProtoEnum(Name = "MSG_EXPEDITION_CHANGE_OPPONENT", Value = 528)] MSG_EXPEDITION_CHANGE_OPPONENT = 528,
    [ProtoEnum(Name = "MSG_EXPEDITION_ERROR", Value = 529)] MSG_EXPEDITION_ERROR = 529,
    /// <summary>
    /// Codes 600 to 607 are contiguous. The pairs are 602/604 and 603/605, not adjacent numbers,
    /// because both requests come first. For example, the response to 602 is 604, since 603 is
    /// already the second request.
    /// </summary>
    [ProtoEnum(Name = "MSG_SYNC_FRIEND_LIST", Value = 600)] MSG_SYNC_FRIEND_LIST = 600,
    [ProtoEnum(Name = "MSG_RES_UPDATE_FRIEND", Value = 601)] MSG_RES_UPDATE_FRIEND = 601,
    [ProtoEnum(Name = "MSG_FELLOW_FRIEND_REQ", Value = 602)] MSG_FELLOW_FRIEND_REQ = 602,
    [ProtoEnum(Name = "MSG_UNFOLLOW_FRIEND_REQ", Value = 603)] MSG_UNFOLLOW_FRIEND_REQ = 603,
    [ProtoEnum(Name = "MSG_FELLOW_FRIEND_RES", Value = 604)] MSG_FELLOW_FRIEND_RES = 604,
    [ProtoEnum(Name = "MSG_UNFOLLOW_FRIEND_RES", Value = 605)] MSG_UNFOLLOW_FRIEND_RES = 605,
    [ProtoEnum(Name = "MSG_SYNC_FANS_NUM", Value = 606)] MSG_SYNC_FANS_NUM = 606,
    [ProtoEnum(Name = "MSG_FRIEND_ERROR_CODE", Value = 607)] MSG_FRIEND_ERROR_CODE = 607,
    /// <summary>
    /// Codes 610 to 617 are contiguous. Value 614 has no RES member, so 615/616 pair up after it.
    /// </summary>
    [ProtoEnum(Name = "MSG_APPLY_STUDY_REQ", Value = 610)] MSG_APPLY_STUDY_REQ = 610,
    [ProtoEnum(Name = "MSG_APPLY_STUDY_RES", Value = 611)] MSG_APPLY_STUDY_RES = 611,
    [ProtoEnum(Name = "MSG_CANCEL_STUDY_REQ", Value = 612)] MSG_CANCEL_STUDY_REQ = 612,
    [ProtoEnum(Name = "MSG_CANCEL_STUDY_RES", Value = 613)] MSG_CANCEL_STUDY_RES = 613,
    [ProtoEnum(Name = "MSG_AGREE_STUDY_REQ", Value = 614)] MSG_AGREE_STUDY_REQ = 614,
    [ProtoEnum(Name = "MSG_REJECT_STUDY_REQ", Value = 615)] MSG_REJECT_STUDY_REQ = 615,
    [ProtoEnum(Name = "MSG_REJECT_STUDY_RES", Value = 616)] MSG_REJECT_STUDY_RES = 616,
    [ProtoEnum(Name = "MSG_STUDY_ERROR_CODE", Value = 617)] MSG_STUDY_ERROR_CODE = 617,
    /// <summary>
    /// Codes 630 and 631 stand alone, with 618 to 629 unassigned before them.
    /// </summary>
    [ProtoEnum(Name = "MSG_RED_POINT_NOTIFY", Value = 630)] MSG_RED_POINT_NOTIFY = 630,
    [ProtoEnum(Name = "MSG_RED_POINT_DYNAMIC", Value = 631)] MSG_RED_POINT_DYNAMIC = 631,
    /// <summary>
    /// Values 650/651 and then 660 to 663 are used, with 652 to 659 unassigned.
    /// </summary>
    [ProtoEnum(Name = "MSG_LOOK_PLAYER_REQ", Value = 650)] MSG_LOOK_PLAYER_REQ = 650,
    [ProtoEnum(Name = "MSG_LOOK_PLAYER_RES", Value = 651)] MSG_LOOK_PLAYER_RES = 651,
    [ProtoEnum(Name = "MSG_FIND_PLAYERS_REQ", Value = 660)] MSG_FIND_PLAYERS_REQ = 660,
    [ProtoEnum(Name = "MSG_FIND_PLAYERS_RES", Value = 661)] MSG_FIND_PLAYERS_RES = 661,
    [ProtoEnum(Name = "MSG_RECOMMEND_FRIEND_REQ", Value = 662)] MSG_RECOMMEND_FRIEND_REQ = 662,
    [ProtoEnum(Name = "MSG_RECOMMEND_FRIEND_RES", Value = 663)] MSG_RECOMMEND_FRIEND_RES = 663,
    /// <summary>
    /// Codes 680 to 684 are contiguous. The request at 683 is followed by a response-style member
    /// at 684 without the usual RES suffix pattern.
    /// </summary>
    [ProtoEnum(Name = "MSG_RES_CHAT_SERVER_INFO", Value = 680)] MSG_RES_CHAT_SERVER_INFO = 680,
    [ProtoEnum(Name = "MSG_ENTER_CHAT_SERVER_REQ", Value = 681)] MSG_ENTER_CHAT_SERVER_REQ = 681,
    [ProtoEnum(Name = "MSG_SYNC_CHAT_RECORD", Value = 682)] MSG_SYNC_CHAT_RECORD = 682,
    [ProtoEnum(Name = "MSG_CHAT_REQ", Value = 683)] MSG_CHAT_REQ = 683,
    [ProtoEnum(Name = "MSG_RES_CHAT_DATA", Value = 684)] MSG_RES_CHAT_DATA = 684,
    /// <summary>
    /// The 700 band runs from 700 to 714. READ_REQ at 704 and READ_RES at 708 are not adjacent,
    /// because 705 to 707 sit between them. So a response cannot always be found by adding one to
    /// its request.
    /// </summary>
    [ProtoEnum(Name = "MSG_EMAIL_LIST_REQ", Value = 700)] MSG_EMAIL_LIST_REQ = 700,
    [ProtoEnum(Name = "MSG_EMAIL_LIST_RES", Value = 701)] MSG_EMAIL_LIST_RES = 701,
    [ProtoEnum(Name = "MSG_EMAIL_DEL_REQ", Value = 702)] MSG_EMAIL_DEL_REQ = 702,
    [ProtoEnum(Name = "MSG_EMAIL_DEL_RES", Value = 703)] MSG_EMAIL_DEL_RES = 703,
    [ProtoEnum(Name = "MSG_EMAIL_READ_REQ", Value = 704)] MSG_EMAIL_READ_REQ = 704,
    [ProtoEnum(Name = "MSG_EMAIL_GET_ANNEX_REQ", Value = 705)] MSG_EMAIL_GET_ANNEX_REQ = 705,
    [ProtoEnum(Name = "MSG_EMAIL_GET_ANNEX_RES", Value = 706)] MSG_EMAIL_GET_ANNEX_RES = 706,
    [ProtoEnum(Name = "MSG_EMAIL_SEND_REQ", Value = 707)] MSG_EMAIL_SEND_REQ = 707,
    [ProtoEnum(Name = "MSG_EMAIL_READ_RES", Value = 708)] MSG_EMAIL_READ_RES = 708,
    [ProtoEnum(Name = "MSG_EMAIL_RECEIVE_ALL_REQ", Value = 709)] MSG_EMAIL_RECEIVE_ALL_REQ = 709,
    [ProtoEnum(Name = "MSG_EMAIL_RECEIVE_ALL_RES", Value = 710)] MSG_EMAIL_RECEIVE_ALL_RES = 710,
    [ProtoEnum(Name = "MSG_EMAIL_DEL_ALL_REQ", Value = 711)] MSG_EMAIL_DEL_ALL_REQ = 711,
    [ProtoEnum(Name = "MSG_EMAIL_DEL_ALL_RES", Value = 712)] MSG_EMAIL_DEL_ALL_RES = 712,
    [ProtoEnum(Name = "MSG_SYNC_EMAIL_DATA", Value = 713)] MSG_SYNC_EMAIL_DATA = 713,
    [ProtoEnum(Name = "MSG_SYNC_EMAIL_STATE", Value = 714)] MSG_SYNC_EMAIL_STATE = 714,
    /// <summary>
    /// Codes 800 to 803 are two REQ/RES pairs, with 804 to 849 unassigned.
    /// </summary>
    [ProtoEnum(Name = "MSG_TASK_LIST_REQ", Value = 800)] MSG_TASK_LIST_REQ = 800,
    [ProtoEnum(Name = "MSG_TASK_LIST_RES", Value = 801)] MSG_TASK_LIST_RES = 801,
    [ProtoEnum(Name = "MSG_TASK_REWAED_REQ", Value = 802)] MSG_TASK_REWAED_REQ = 802,
    [ProtoEnum(Name = "MSG_TASK_REWAED_RES", Value = 803)] MSG_TASK_REWAED_RES = 803,
    /// <summary>
    /// Codes 850 to 855 are contiguous. Value 850 has no request, and 852/853 and 854/855 pair up.
    /// </summary>
    [ProtoEnum(Name = "MSG_ACT_TASK_CONFIG_DATA", Value = 850)] MSG_ACT_TASK_CONFIG_DATA = 850,
    [ProtoEnum(Name = "MSG_ACT_TASK_LIST_RES", Value = 851)] MSG_ACT_TASK_LIST_RES = 851,
    [ProtoEnum(Name = "MSG_ACT_TASK_REWAED_REQ", Value = 852)] MSG_ACT_TASK_REWAED_REQ = 852,
    [ProtoEnum(Name = "MSG_ACT_TASK_REWAED_RES", Value = 853)] MSG_ACT_TASK_REWAED_RES = 853,
    [ProtoEnum(Name = "MSG_ACT_EXCHANGE_REQ", Value = 854)] MSG_ACT_EXCHANGE_REQ = 854,
    [ProtoEnum(Name = "MSG_ACT_EXCHANGE_RES", Value = 855)] MSG_ACT_EXCHANGE_RES = 855,
    /// <summary>
    /// Codes 900 to 903 are two REQ/RES pairs.
    /// </summary>
    [ProtoEnum(Name = "MSG_CUP_LIST_REQ", Value = 900)] MSG_CUP_LIST_REQ = 900,
    [ProtoEnum(Name = "MSG_CUP_LIST_RES", Value = 901)] MSG_CUP_LIST_RES = 901,
    [ProtoEnum(Name = "MSG_CUP_REWARD_REQ", Value = 902)] MSG_CUP_REWARD_REQ = 902,
    [ProtoEnum(Name = "MSG_CUP_REWARD_RES", Value = 903)] MSG_CUP_REWARD_RES = 903,
    /// <summary>
    /// The 1000 band starts with the pairs 1000/1001 and 1002/1003. After that most members are
    /// responses with no matching request number. The values 1013 and 1015 are unassigned.
    /// </summary>
    [ProtoEnum(Name = "MSG_CREATE_TEAM_REQ", Value = 1000)] MSG_CREATE_TEAM_REQ = 1000,
    [ProtoEnum(Name = "MSG_CREATE_TEAM_RES", Value = 1001)] MSG_CREATE_TEAM_RES = 1001,
    [ProtoEnum(Name = "MSG_TEAM_DATA_CHANGE_REQ", Value = 1002)] MSG_TEAM_DATA_CHANGE_REQ = 1002,
    [ProtoEnum(Name = "MSG_TEAM_DATA_CHANGE_RES", Value = 1003)] MSG_TEAM_DATA_CHANGE_RES = 1003,
    [ProtoEnum(Name = "MSG_TEAM_LIST_RES", Value = 1004)] MSG_TEAM_LIST_RES = 1004,
    [ProtoEnum(Name = "MSG_TEAM_MEMBER_RES", Value = 1005)] MSG_TEAM_MEMBER_RES = 1005,
    [ProtoEnum(Name = "MSG_CHANGE_TEAM_MEMBER_RES", Value = 1006)] MSG_CHANGE_TEAM_MEMBER_RES = 1006,
    [ProtoEnum(Name = "MSG_TEAM_SEARCH_RES", Value = 1007)] MSG_TEAM_SEARCH_RES = 1007,
    [ProtoEnum(Name = "MSG_TEAM_MEMBER_LIST_RES", Value = 1008)] MSG_TEAM_MEMBER_LIST_RES = 1008,
    [ProtoEnum(Name = "MSG_JOIN_TEAM_RES", Value = 1009)] MSG_JOIN_TEAM_RES = 1009,
    [ProtoEnum(Name = "MSG_REMOVE_MEMBER_RES", Value = 1010)] MSG_REMOVE_MEMBER_RES = 1010,
    [ProtoEnum(Name = "MSG_ESC_TEAM_RES", Value = 1011)] MSG_ESC_TEAM_RES = 1011,
    [ProtoEnum(Name = "MSG_DISSOLUTION_TEAM_RES", Value = 1012)] MSG_DISSOLUTION_TEAM_RES = 1012,
    [ProtoEnum(Name = "MSG_TEAM_DATA_RES", Value = 1014)] MSG_TEAM_DATA_RES = 1014,
    [ProtoEnum(Name = "MSG_TEAM_APPLY_LIST_RES", Value = 1016)] MSG_TEAM_APPLY_LIST_RES = 1016,
    [ProtoEnum(Name = "MSG_TEAM_NAME_CHANGE_REQ", Value = 1017)] MSG_TEAM_NAME_CHANGE_REQ = 1017,
    [ProtoEnum(Name = "MSG_TEAM_NAME_CHANGE_RES", Value = 1018)] MSG_TEAM_NAME_CHANGE_RES = 1018,
    [ProtoEnum(Name = "MSG_TEAM_RECORD_REQ", Value = 1019)] MSG_TEAM_RECORD_REQ = 1019,
    [ProtoEnum(Name = "MSG_TEAM_RECORD_RES", Value = 1020)] MSG_TEAM_RECORD_RES = 1020,
    /// <summary>
    /// Values 1040/1041 and 1050 stand apart from the contiguous 1000 to 1020 run, leaving 1021 to
    /// 1039 free.
    /// </summary>
    [ProtoEnum(Name = "MSG_TEAM_COMMON_REQ", Value = 1040)] MSG_TEAM_COMMON_REQ = 1040,
    [ProtoEnum(Name = "MSG_TEAM_COMMON_RES", Value = 1041)] MSG_TEAM_COMMON_RES = 1041,
    [ProtoEnum(Name = "MSG_TEAM_ERROR_CODE", Value = 1050)] MSG_TEAM_ERROR_CODE = 1050,
    /// <summary>
    /// Codes 1100 to 1135 hold several small runs: 1100 to 1106, 1110 to 1113, 1120 to 1122, 1130
    /// to 1132 and 1135. Gaps lie between the runs.
    /// </summary>
    [ProtoEnum(Name = "MSG_DAILY_SIGN_STATE", Value = 1100)] MSG_DAILY_SIGN_STATE = 1100,
    [ProtoEnum(Name = "MSG_DAILY_SIGN_REQ", Value = 1101)] MSG_DAILY_SIGN_REQ = 1101,
    [ProtoEnum(Name = "MSG_DAILY_SIGN_RES", Value = 1102)] MSG_DAILY_SIGN_RES = 1102,
    [ProtoEnum(Name = "MSG_DAILT_SIGN_UPDATE", Value = 1103)] MSG_DAILT_SIGN_UPDATE = 1103,
    [ProtoEnum(Name = "MSG_ONLINE_REQ", Value = 1104)] MSG_ONLINE_REQ = 1104,
    [ProtoEnum(Name = "MSG_ONLINE_RES", Value = 1105)] MSG_ONLINE_RES = 1105,
    [ProtoEnum(Name = "MSG_ONLINE_UPDATE", Value = 1106)] MSG_ONLINE_UPDATE = 1106,
    [ProtoEnum(Name = "MSG_LUCK_LOTTERY_REQ", Value = 1110)] MSG_LUCK_LOTTERY_REQ = 1110,
    [ProtoEnum(Name = "MSG_LUCK_LOTTERY_RES", Value = 1111)] MSG_LUCK_LOTTERY_RES = 1111,
    [ProtoEnum(Name = "MSG_LUCK_LOTTERY_REWARD", Value = 1112)] MSG_LUCK_LOTTERY_REWARD = 1112,
    [ProtoEnum(Name = "MSG_LUCK_SYNC_LOTTERY", Value = 1113)] MSG_LUCK_SYNC_LOTTERY = 1113,
    [ProtoEnum(Name = "MSG_TIME_BOX_REQ", Value = 1120)] MSG_TIME_BOX_REQ = 1120,
    [ProtoEnum(Name = "MSG_TIME_BOX_RES", Value = 1121)] MSG_TIME_BOX_RES = 1121,
    [ProtoEnum(Name = "MSG_TIME_BOX_REWARD", Value = 1122)] MSG_TIME_BOX_REWARD = 1122,
    [ProtoEnum(Name = "MSG_PROMOTION_REQ", Value = 1130)] MSG_PROMOTION_REQ = 1130,
    [ProtoEnum(Name = "MSG_PROMOTION_RES", Value = 1131)] MSG_PROMOTION_RES = 1131,
    [ProtoEnum(Name = "MSG_PROMOTION_REWARD", Value = 1132)] MSG_PROMOTION_REWARD = 1132,
    [ProtoEnum(Name = "MSG_BINDING_CODE", Value = 1135)] MSG_BINDING_CODE = 1135,
    /// <summary>
    /// Codes 1150 and 1151 stand alone in their band.
    /// </summary>
    [ProtoEnum(Name = "MSG_SYNC_ACTIVITY_RES", Value = 1150)] MSG_SYNC_ACTIVITY_RES = 1150,
    [ProtoEnum(Name = "MSG_UPDATE_ACTIVITY", Value = 1151)] MSG_UPDATE_ACTIVITY = 1151,
    /// <summary>
    /// Codes 1200 and 1201 are a single REQ/RES pair.
    /// </summary>
    [ProtoEnum(Name = "MSG_CONVERSION_GIFT_REQ", Value = 1200)] MSG_CONVERSION_GIFT_REQ = 1200,
    [ProtoEnum(Name = "MSG_CONVERSION_GIFT_RES", Value = 1201)] MSG_CONVERSION_GIFT_RES = 1201,
    /// <summary>
    /// Codes 1300 to 1304 are contiguous. Value 1304 has no paired response member.
    /// </summary>
    [ProtoEnum(Name = "MSG_TRIAL_LIST_REQ", Value = 1300)] MSG_TRIAL_LIST_REQ = 1300,
    [ProtoEnum(Name = "MSG_TRIAL_LIST_RES", Value = 1301)] MSG_TRIAL_LIST_RES = 1301,
    [ProtoEnum(Name = "MSG_TRIAL_REWAED_REQ", Value = 1302)] MSG_TRIAL_REWAED_REQ = 1302,
    [ProtoEnum(Name = "MSG_TRIAL_REWAED_RES", Value = 1303)] MSG_TRIAL_REWAED_RES = 1303,
    [ProtoEnum(Name = "MSG_TRIAL_BATTLE_REQ", Value = 1304)] MSG_TRIAL_BATTLE_REQ = 1304,
    /// <summary>
    /// This is the last declared member and the largest value. It has no trailing comma, so a
    /// member added after it needs a comma on this line first.
    /// </summary>
    [ProtoEnum(Name = "MSG_LIGHTS_LIST_RES", Value = 1400)] MSG_LIGHTS_LIST_RES = 1400
  }
}
