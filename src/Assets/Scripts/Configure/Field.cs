/*
 * Holds the constant keys, codes and texts the client shares, grouped in two static classes, Field
 * and Fields, whose nested structs only serve as name scopes and have no methods. These cover
 * request codes, cache keys, server settings, message and response keys, group ids, user-facing
 * messages and UI names. Fields repeats most of Field with the same values. It adds AE,
 * RESPONSEHTTP, a third currency, two help cache keys, a Lieng group id and more UI names, and it
 * drops DisableEvent. Its Xito group id differs. Members declared const are copied into callers at
 * compile time, while static members are ordinary fields that can be reassigned at run time, and
 * every later reader sees the change.
 */
using UnityEngine;
#region Xóc Đĩa
/// <summary>
/// Static holder with no state of its own. Callers reach a value by its full path, such as
/// Field.GroupId.Lobby, and each nested struct has only static or const members, so an instance of
/// one carries nothing.
/// </summary>
public static class Field
{
	/// <summary>
	/// These two keys hold the same strings as RESPONSE.COMMAND and RESPONSE.ACTION, so either pair
	/// reads the same entry.
	/// </summary>
	public const string COMMAND = "command";
	public const string ACTION = "action";
	/// <summary>
	/// Byte codes for requests and actions. Values are not unique within the struct: 2 is shared by
	/// ACTION_TESTMODE, ATION_BOCBAI and GET_ROOM_LIST, 4 by ACTION_BAO_SAM and ORDER_CARD_MAUBINH,
	/// and 1 by ACTION_BETTING_BACAY and GET_LISTGAME. A received byte therefore cannot be turned
	/// back into one name, and a switch listing two of these as case labels does not compile.
	/// </summary>
	public struct REQUEST
	{
		public const byte ACTION_DISCARD = 0;
		public const byte ACTION_TESTMODE = 2;
		public const byte ACTION_BAO_SAM = 4;
		public const byte ATION_BOCBAI = 2;
		public const byte ACTION_BETTING_BACAY = 1;
		public const byte GET_LISTGAME = 1;
		public const byte GET_LIST_MINI_GAME = 18;
		public const byte GET_ROOM_LIST = 2;
		public const byte QUICK_GAME = 11;
		public const byte ADD_ROOM = 8;
		public const byte INVITE_USERS = 13;
		public const byte GET_CONFIG_CREATE_TABLE = 17;
		public const byte GET_LIST_TABLE = 19;
		public const byte GAMEPLAY = 20;
		public const byte REQUEST_CREATE_GAME = 21;
		public const byte JOIN_ROOM = 31;
		public const byte JOIN_ROOM_BETTING = 37;
		public const byte UPDATE_GAME = 25;
		public const byte DEAL_CARD = 28;
		public const byte GET_USER_LOBBY_ONLINE = 12;
		public const byte ORDER_CARD_MAUBINH = 4;

		/// <summary>
		/// Only string member of REQUEST, so it serves as a text key, not a byte code.
		/// </summary>
		public const string REQUEST_PLUGIN = "pluginRequest";

		/// <summary>
		/// Static rather than const, so it can be reassigned at run time. For the same reason it
		/// cannot be used as a case label or in another constant expression, unlike the byte codes
		/// above.
		/// </summary>
		public static byte KICK_USER = 14;
	}

	/// <summary>
	/// Keys under which values are stored. The string, not the field name, is the key, so a field
	/// can be renamed freely, but editing a string stops earlier stored data from being found.
	/// Several strings differ from their names, such as SAVE_LOGIN_TYPE giving "LOGIN_TYPE" and
	/// NEW_PASSWORD giving "NEWPASS". Every member is a static field, so all of them can be changed
	/// at run time.
	/// </summary>
	public struct Cache
	{
		public static string CACHE = "CACHE";
		public static string VERSION = "VERSION";
		public static string CACHE_HELP = "CACHE_HELP";
		public static string CACHE_POLICY = "CACHE_POLICY";
		public static string CACHE_MESSAGE_SYSTEM = "CACHE_MESSAGE_SYSTEM";
		public static string PLAY_THE_SAME_DEVICE = "PLAY_THE_SAME_DEVICE";
		public static string ANNOUNCEMENT_IN_DAY = "ANNOUNCEMENT_IN_DAY";
		public static string IAP_CHECK_LIST = "IAP_CHECK_LIST";
		public static string FULL_SCREEN = "FULL_SCREEN";
		public static string SOUND_EFFECT = "SOUND_EFFECT";
		public static string SOUND_MINIGAME = "SOUND_MINIGAME";
		public static string SOUND_BACKGROUND = "SOUND_BACKGROUND";
		public static string LOCK_SCREEN = "LOCK_SCREEN";
		public static string SAVE_SERVER = "SAVE_SERVER";
		public static string SAVE_USERNAME = "SAVE_USERNAME";
		public static string SAVE_PASSWORD = "SAVE_PASSWORD";
		public static string SAVE_LOGIN_TYPE = "LOGIN_TYPE";
		public static string LIST_AVATAR = "LIST_AVATAR";
		public static string CURRENT_AVATAR = "CURRENTAVATAR";
		public static string NEW_PASSWORD = "NEWPASS";
		public static string SEND_FRIEND_MESSAGE = "SEND_FRIEND_MESSAGE";
		public static string CHANGE_INFORMATION = "CHANGE_INFORMATION";
		public static string DEBUG_LOG = "DEBUG_LOG";
		public static string ONGOING_MESSAGE = "ONGOING_MESSAGE";
	}

	/// <summary>
	/// The port is kept as a string, so a caller that needs a number must parse "8888" itself.
	/// </summary>
	public struct Config
	{
		public const string SERVER_PORT = "8888";
		public const string GAME = "IPLAY";
		public const string CP = "ellero";

		public static string SERVER_ADDRESS = "127.0.0.1";
	}

	/// <summary>
	/// Parameter names for messages. PARAMS and CMD are const and can appear in constant
	/// expressions. The rest are static fields and cannot appear in them.
	/// </summary>
	public struct SFSItem
	{
		public const string PARAMS = "params";
		public const string CMD = "cmd";

		public static string ROOM = "room";
		public static string USER = "user";
		public static string SUCCESS = "success";
		public static string MESSAGE = "message";
		public static string REASON = "reason";
		public static string ERROR_MESSAGE = "errorMessage";
		public static string ISITME = "isItMe";
		public static string BUDDY = "buddy";
		public static string DATA = "data";
		public static string RECIPTIENT = "recipient";
		public static string SENDER = "sender";
	}

	/// <summary>
	/// KEY_TYPE_REAL_TIME names a key, and the three VALUE_ entries are strings that key can be
	/// compared with.
	/// </summary>
	public struct CONFIGCLIENT
	{
		public const string KEY_TYPE_REAL_TIME = "typeRealTime";
		public const string VALUE_ADS = "ads";
		public const string VALUE_HELP = "help";
		public const string VALUE_CONFIG_CLIENT = "configuration_client";
	}

	/// <summary>
	/// Command names for the mini games. VongQuay sends "Wheel", so its string does not match its
	/// field name.
	/// </summary>
	public struct Cmd
	{
		public const string TaiXiu = "TaiXiu";
		public const string MiniPoker = "MiniPoker";
		public const string VongQuay = "Wheel";
		public const string XoSo = "XoSo";
	}

	/// <summary>
	/// Tags for the two currencies in this class. Fields.CurentMoney adds a third one.
	/// </summary>
	public struct CurentMoney
	{
		public const string XU = "XU";
		public const string IP = "IP";
	}

	public struct CurrenPlay
	{
		public const string SOLO = "Solo";
		public const string NOMAL = "";
	}

	/// <summary>
	/// String tags, one per feature. of_game ends in an underscore, unlike the rest, so it reads as
	/// a prefix meant to have more text joined after it. Field has this struct, but Fields does
	/// not.
	/// </summary>
	public struct DisableEvent
	{
		public const string of_invite = "INVITE_CODE";
		public const string of_email = "MESSAGE_INBOX";
		public const string of_feedback = "FEEDBACK";
		public const string of_friend = "FRIEND";
		public const string of_event = "IPLAY_EVENT";
		public const string of_select_server = "SELECT_SERVER ";
		public const string of_top = "TOP_USERS";
		public const string of_setting = "SETTINGS";
		public const string of_topup = "TOPUP";
		public const string of_deposit = "DEPOSIT";
		public const string of_running_mess = "RUNNING_MESS";
		public const string of_transfer = "TRANSFER";
		public const string of_game = "GAME_";
		public const string of_ip_to_xu = "IP_TO_XU";
		public const string of_minigame_icon = "MINIGAME_ICON";
		public const string of_giftcode_deposit = "GIFT_CODE_DEPOSIT";
		public const string of_all_recharge_not_iap = "NOT_SHOW_IAP_ONLY";
	}

	/// <summary>
	/// Group ids kept as strings, so they must be compared as text: "11" is not equal to the number
	/// 11. Numeric ids are not contiguous, since 10, 12 and 17 are absent, and three ids, Login,
	/// Hall and Lobby, are words rather than numbers.
	/// </summary>
	public struct GroupId
	{
		public const string Login = "Login";

		public const string GameplayTLMN = "1";
		public const string GameplayXocDia = "2";
		public const string GameplayBauCua = "3";
		public const string GameplayRoulette = "4";
		public const string GameplayBaCay = "5";
		public const string GameplayChickenFeed = "6";
		public const string TaiXiu = "7";
		public const string MiniPoker = "8";
		public const string VongQuay = "9";
		public const string XoSo = "11";
		public const string GameplaySam = "13";
		public const string GameplayMauBinh = "16";
		public const string Hall = "Hall";
		public const string Lobby = "Lobby";
		public const string GameplaySamSolo = "14";
		public const string GameplayTLMNSolo = "15";
		public const string GameplayPoker = "18";
		/// <summary>
		/// Field gives Xito "20" here, while Fields.GroupId gives "23", so the result depends on
		/// which class a caller reads.
		/// </summary>
		public const string GameplayXito = "20";
		public const string GameplayPhom = "19";
	}

	/// <summary>
	/// Vietnamese texts shown to the user, held as const strings.
	/// </summary>
	public struct MESSAGE
	{
		public const string FIRST_LOGIN_NOTE = "Khuyến cáo";
		public const string FIRST_LOGIN_MESSAGE = "Đây là lần đầu đăng nhập của bạn, chúng tôi khuyến cáo bạn cập nhật thông tin cá nhân đầy đủ để đảm bảo quyền lợi về sau";
		public const string LOGIN_FAIL = "Đăng nhập không thành công.";
		public const string TWO_PASS_NOT_MATCH = "Hai mật khẩu không trùng nhau. Vui lòng kiểm tra lại!";
		public const string FIELDS_REQUIRE = "Các trường dữ liệu không được để trống.";
		public const string EMAIL_NOT_VALID = "Email nhập không đúng";
		public const string USER_EXIST = "Tên tài khoản đã tồn tại";
		public const string CONNECTION_FAIL = "Kết nối tới máy chủ thất bại!";
		public const string JOINROOM_FAIL = "Vào phòng không thành công!";
		public const string DEVICE_NOT_SUPPORT = "Thiết bị của bạn không được hỗ trợ!";
		public const string USER_LESSTHANBETTING = "Bạn không đủ tiền để tiếp tục chơi!";
		public const string MASTER_KICK = "Bạn bị kích bởi chủ bàn!";
		public const string WRONG_PASS = "Mật khẩu không đúng!";
		/// <summary>
		/// Starts and ends with a space, so it fits between two other strings when joined without
		/// extra spacing.
		/// </summary>
		public const string BY_POT_SUCCESS = " đã mua cửa ";
		/// <summary>
		/// Contains an escaped line break, so the confirmation shows as two lines.
		/// </summary>
		public const string QUIT_GAMEPLAY = "Bạn thoát phòng khi đang chơi sẽ bị xử thua.\nBạn có chắc chắn muốn thoát";
		public const string LOADING_TIMEOUT = "Không có phản hồi từ máy chủ. Vui lòng kiểm tra lại đường truyền";
		public const string REGISTER_NOT_VALID = "Đăng ký không hợp lệ!";
		public const string ERROR_PLEASE_TRY = "Có lỗi sảy ra vui lòng thử lại!";		
	}

	public struct PathConst
	{
		/// <summary>
		/// Resource path written without a file extension.
		/// </summary>
		public const string UI_PREFAB_PATH = "Config/Component/Ui_Path";
	}

	/// <summary>
	/// Keys and event names found in server responses. COMMAND and ACTION repeat the class-level
	/// keys with the same strings.
	/// </summary>
	public struct RESPONSE
	{
		public const string FULL_UPDATE = "fullUpdate";
		public const string COMMAND = "command";
		public const string ACTION = "action";
		public const string USER_ONLINE_UPDATE = "updateUserOnline";

		//Danh sách phòng chơi
		public const string LOBBY_ADD = "childAdded";
		public const string LOBBY_REMOVE = "childRemoved";
		public const string LOBBY_UPDATE = "childUpdated";

		/// <summary>
		/// Key strings for state, gift, game, buddy and message responses, followed by the code,
		/// message, items and error fields read from a response.
		/// </summary>
		public const string GAME_STATE = "gameState";
		public const string DAYLY_GIFT = "getDailyGift";
		public const string CREATE_GAME = "createGame";
		public const string GET_BUDDIES = "getBuddies";
		public const string GET_MESSAGE = "getMessage";
		public const string RESPONSE_CODE = "code";
		public const string RESPONSE_MESSAGE = "message";
		public const string RESPONSE_ITEMS = "items";
		public const string ERROR_MESSAGE = "errorMessage";
		public const string LOGIN_RESPONSE = "loginAuthentication";
	}

	/// <summary>
	/// UI names used to look up screens and popups. As with the cache keys, the string is what gets
	/// matched, and some differ from their names: ui_advance_search is "ui_search_room",
	/// ui_result_roulette is "ui_pupup_result_roulette", and ui_recharge_iap is
	/// "ui_recharge_inapp".
	/// </summary>
	public struct UiNameConst
	{
		#region Popup
		public const string ui_recharge = "ui_recharge";
		public const string ui_recharge_card = "ui_recharge_card";
		public const string ui_recharge_iap = "ui_recharge_inapp";
		public const string ui_recharge_sms = "ui_recharge_sms";
		public const string ui_recharge_giftcode = "ui_recharge_giftcode";
		public const string ui_help = "ui_help";
		public const string ui_message_warning = "ui_message_warning";
		public const string ui_message = "ui_message";
		public const string ui_confirm = "ui_confirm";
		public const string ui_dialog = "ui_dialog";
		public const string ui_mail = "ui_mail";
		public const string ui_server_list = "ui_server_list";
		public const string ui_bonus = "";
		public const string ui_event = "ui_event";
		public const string ui_top = "ui_top";
		public const string ui_exchange = "ui_exchange";
		public const string ui_buddy = "ui_buddy";
		public const string ui_feedback = "";
		public const string ui_setting = "ui_setting";
		public const string ui_advance_search = "ui_search_room";
		public const string ui_player_info = "ui_player_info";
		public const string ui_create_room = "ui_create_room";
		public const string ui_result_tlmn = "ui_result_tlmn";
		public const string ui_invite = "ui_invite";
		public const string ui_invite_friend = "ui_invite_friend";
		public const string ui_player_waitting_view = "ui_player_waitting_view";
		public const string ui_result_xocdia = "ui_result_xocdia";
		public const string ui_result_roulette = "ui_pupup_result_roulette";
		public const string ui_result_baucua = "ui_result_baucua";
		public const string ui_result_bacay = "ui_result_bacay";
		public const string ui_by_port = "ui_by_port";
		public const string ui_chat = "ui_chat";
		public const string ui_dap_hop = "ui_dap_hop";
		public const string ui_popup_maduthuong = "ui_popup_maduthuong";
		public const string ui_profile = "ui_profile";
		public const string ui_forget_pass = "ui_forget_pass";
		public const string ui_loading = "ui_loading";
		public const string ui_must_update = "ui_must_update";
		public const string ui_wifi = "ui_wifi";
		#endregion
		#region Mini Game
		/// <summary>
		/// Screens for the four mini games, whose names match those in Cmd and GroupId.
		/// </summary>
		public const string ui_MiniGame_TaiXiu = "ui_MiniGame_TaiXiu";
		public const string ui_MiniGame_MiniPoker = "ui_MiniGame_MiniPoker";
		public const string ui_MiniGame_VongQuay = "ui_MiniGame_VongQuay";
		public const string ui_MiniGame_XoSo = "ui_MiniGame_XoSo";


		/// <summary>
		/// Help, history and top-list screens, named per mini game.
		/// </summary>
		public const string ui_help_minipoker = "ui_help_minipoker";
		public const string ui_history_minipoker = "ui_history_minipoker";
		public const string ui_top_minipoker = "ui_top_minipoker";

		public const string ui_top_taixiu = "ui_top_taixiu";
		public const string ui_history_taixiu = "ui_history_taixiu";

		public const string ui_history_xoso = "ui_history_xoso";
		#endregion

		public const string ui_exchange_ip_to_xu = "ui_exchange_ip_to_xu";
		public const string ui_chon_kieu_choi = "ui_chon_kieu_choi";
		/// <summary>
		/// Unlike the other UI names, this string uses mixed case, "ui_BuyMoneyJoinTable", so any
		/// match that is case-sensitive must use that spelling.
		/// </summary>
		public const string ui_buy_money_joind_table = "ui_BuyMoneyJoinTable";
	}
}
#endregion

#region Thắng Mobile 2
/// <summary>
/// Second holder with the same layout as Field and the same member names, so a caller switches
/// between them by changing only the class name. The extra members, and the different Xito id, are
/// what set the two apart.
/// </summary>
public static class Fields
{
	public const string COMMAND = "command";
	public const string ACTION = "action";
	/// <summary>
	/// Same byte codes as Field.REQUEST, with the same repeated values: 1, 2 and 4 each belong to
	/// more than one name.
	/// </summary>
	public struct REQUEST
	{
		public const byte ACTION_DISCARD = 0;
		public const byte ACTION_TESTMODE = 2;
		public const byte ACTION_BAO_SAM = 4;
		public const byte ATION_BOCBAI = 2;
		public const byte ACTION_BETTING_BACAY = 1;
		public const byte GET_LISTGAME = 1;
		public const byte GET_LIST_MINI_GAME = 18;
		public const byte GET_ROOM_LIST = 2;
		public const byte QUICK_GAME = 11;
		public const byte ADD_ROOM = 8;
		public const byte INVITE_USERS = 13;
		public const byte GET_CONFIG_CREATE_TABLE = 17;
		public const byte GET_LIST_TABLE = 19;
		public const byte GAMEPLAY = 20;
		public const byte REQUEST_CREATE_GAME = 21;
		public const byte JOIN_ROOM = 31;
		public const byte JOIN_ROOM_BETTING = 37;
		public const byte UPDATE_GAME = 25;
		public const byte DEAL_CARD = 28;
		public const byte GET_USER_LOBBY_ONLINE = 12;
		public const byte ORDER_CARD_MAUBINH = 4;

		public const string REQUEST_PLUGIN = "pluginRequest";

		/// <summary>
		/// Static byte, as in Field, so it can be reassigned at run time and is not a compile-time
		/// constant.
		/// </summary>
		public static byte KICK_USER = 14;
	}

	/// <summary>
	/// Same keys as Field.Cache plus two help entries. All members are static and can be
	/// reassigned.
	/// </summary>
	public struct Cache
	{
		public static string CACHE = "CACHE";
		public static string VERSION = "VERSION";
		public static string CACHE_HELP = "CACHE_HELP";
		public static string CACHE_POLICY = "CACHE_POLICY";
		public static string CACHE_MESSAGE_SYSTEM = "CACHE_MESSAGE_SYSTEM";
		public static string PLAY_THE_SAME_DEVICE = "PLAY_THE_SAME_DEVICE";
		public static string ANNOUNCEMENT_IN_DAY = "ANNOUNCEMENT_IN_DAY";
		public static string IAP_CHECK_LIST = "IAP_CHECK_LIST";
		public static string FULL_SCREEN = "FULL_SCREEN";
		public static string SOUND_EFFECT = "SOUND_EFFECT";
		public static string SOUND_MINIGAME = "SOUND_MINIGAME";
		public static string SOUND_BACKGROUND = "SOUND_BACKGROUND";
		public static string LOCK_SCREEN = "LOCK_SCREEN";
		public static string SAVE_SERVER = "SAVE_SERVER";
		public static string SAVE_USERNAME = "SAVE_USERNAME";
		public static string SAVE_PASSWORD = "SAVE_PASSWORD";
		public static string SAVE_LOGIN_TYPE = "LOGIN_TYPE";
		public static string LIST_AVATAR = "LIST_AVATAR";
		public static string CURRENT_AVATAR = "CURRENTAVATAR";
		public static string NEW_PASSWORD = "NEWPASS";
		public static string SEND_FRIEND_MESSAGE = "SEND_FRIEND_MESSAGE";
		public static string CHANGE_INFORMATION = "CHANGE_INFORMATION";
		public static string DEBUG_LOG = "DEBUG_LOG";
		public static string ONGOING_MESSAGE = "ONGOING_MESSAGE";
		public static string HELP_NAME = "help_name";
		/// <summary>
		/// Ends in an underscore, so it reads as a prefix with more text to be joined after it, not
		/// a complete key.
		/// </summary>
		public static string HELP_ID = "helpid_";
	}

	/// <summary>
	/// Same values as Field.Config. Changing the address in one class does not change the other,
	/// because they are separate static fields.
	/// </summary>
	public struct Config
	{
		public const string SERVER_PORT = "8888";
		public const string GAME = "IPLAY";
		public const string CP = "ellero";

		public static string SERVER_ADDRESS = "127.0.0.1";
	}

	/// <summary>
	/// Same parameter keys as Field.SFSItem, with the same mix of const and static members.
	/// </summary>
	public struct SFSItem
	{
		public const string PARAMS = "params";
		public const string CMD = "cmd";

		public static string ROOM = "room";
		public static string USER = "user";
		public static string SUCCESS = "success";
		public static string MESSAGE = "message";
		public static string REASON = "reason";
		public static string ERROR_MESSAGE = "errorMessage";
		public static string ISITME = "isItMe";
		public static string BUDDY = "buddy";
		public static string DATA = "data";
		public static string RECIPTIENT = "recipient";
		public static string SENDER = "sender";
	}
	/// <summary>
	/// Maps short field names to short string codes. All of them are two letters except of_game,
	/// "G_", which ends in an underscore like the prefix in Field.DisableEvent. All twenty-three
	/// strings are distinct, so each code maps back to exactly one name.
	/// </summary>
	public struct AE
	{
		public const string oivt = "mb";
		public const string oe = "ht";
		public const string ofb = "ph";
		public const string ofr = "bb";
		public const string oev = "sk";
		public const string oss = "cm";
		public const string ot = "ct";
		public const string os = "cd";
		public const string otp = "dt";
		public const string odps = "nt";
		public const string orm = "nc";
		public const string otf = "tt";
		public const string of_game = "G_";
		public const string oitx = "ix";
		public const string omni = "cn";
		public const string ogdps = "qt";
		public const string oarni = "hi";
		public const string obwv = "wd";
		public const string olm = "lm";
		public const string ohe = "he";
		public const string ods = "ns";
		public const string odi = "ni";
		public const string odc = "nr";
	}
	/// <summary>
	/// Same key and values as Field.CONFIGCLIENT.
	/// </summary>
	public struct CONFIGCLIENT
	{
		public const string KEY_TYPE_REAL_TIME = "typeRealTime";
		public const string VALUE_ADS = "ads";
		public const string VALUE_HELP = "help";
		public const string VALUE_CONFIG_CLIENT = "configuration_client";
	}

	/// <summary>
	/// Same command strings as Field.Cmd, including "Wheel" for VongQuay.
	/// </summary>
	public struct Cmd
	{
		public const string TaiXiu = "TaiXiu";
		public const string MiniPoker = "MiniPoker";
		public const string VongQuay = "Wheel";
		public const string XoSo = "XoSo";
	}

	public struct CurentMoney
	{
		public const string XU = "XU";
		public const string IP = "IP";
		/// <summary>
		/// A third currency tag added to XU and IP. Its string "Pi" differs from its field name.
		/// </summary>
		public const string SERVER_MONEY = "Pi";
	}

	/// <summary>
	/// Same two play-mode strings as Field.CurrenPlay.
	/// </summary>
	public struct CurrenPlay
	{
		public const string SOLO = "Solo";
		public const string NOMAL = "";
	}

	/// <summary>
	/// Group ids compared as text, as in Field.GroupId, with one changed value and one added entry.
	/// </summary>
	public struct GroupId
	{
		public const string Login = "Login";

		public const string GameplayTLMN = "1";
		public const string GameplayXocDia = "2";
		public const string GameplayBauCua = "3";
		public const string GameplayRoulette = "4";
		public const string GameplayBaCay = "5";
		public const string GameplayChickenFeed = "6";
		public const string TaiXiu = "7";
		public const string MiniPoker = "8";
		public const string VongQuay = "9";
		public const string XoSo = "11";
		public const string GameplaySam = "13";
		public const string GameplayMauBinh = "16";
		public const string Hall = "Hall";
		public const string Lobby = "Lobby";
		public const string GameplaySamSolo = "14";
		public const string GameplayTLMNSolo = "15";
		public const string GameplayPoker = "18";
		/// <summary>
		/// "23" here but "20" in Field.GroupId. Code that reads one class and data keyed by the
		/// other will not match for Xito.
		/// </summary>
		public const string GameplayXito = "23";
		public const string GameplayPhom = "19";
		/// <summary>
		/// Added id with no counterpart in Field.GroupId.
		/// </summary>
		public const string GameplayLieng = "21";
	}

	/// <summary>
	/// User-facing texts matching Field.MESSAGE member for member.
	/// </summary>
	public struct MESSAGE
	{
		public const string FIRST_LOGIN_NOTE = "Khuyến cáo";
		public const string FIRST_LOGIN_MESSAGE = "Đây là lần đầu đăng nhập của bạn, chúng tôi khuyến cáo bạn cập nhật thông tin cá nhân đầy đủ để đảm bảo quyền lợi về sau";
		public const string LOGIN_FAIL = "Đăng nhập không thành công.";
		public const string TWO_PASS_NOT_MATCH = "Hai mật khẩu không trùng nhau. Vui lòng kiểm tra lại!";
		public const string FIELDS_REQUIRE = "Các trường dữ liệu không được để trống.";
		public const string EMAIL_NOT_VALID = "Email nhập không đúng";
		public const string USER_EXIST = "Tên tài khoản đã tồn tại";
		public const string CONNECTION_FAIL = "Kết nối tới máy chủ thất bại!";
		public const string JOINROOM_FAIL = "Vào phòng không thành công!";
		public const string DEVICE_NOT_SUPPORT = "Thiết bị của bạn không được hỗ trợ!";
		public const string USER_LESSTHANBETTING = "Bạn không đủ tiền để tiếp tục chơi!";
		public const string MASTER_KICK = "Bạn bị kích bởi chủ bàn!";
		public const string WRONG_PASS = "Mật khẩu không đúng!";
		public const string BY_POT_SUCCESS = " đã mua cửa ";
		public const string QUIT_GAMEPLAY = "Bạn thoát phòng khi đang chơi sẽ bị xử thua.\nBạn có chắc chắn muốn thoát";
		public const string LOADING_TIMEOUT = "Không có phản hồi từ máy chủ. Vui lòng kiểm tra lại đường truyền";
		public const string REGISTER_NOT_VALID = "Đăng ký không hợp lệ!";
		public const string ERROR_PLEASE_TRY = "Có lỗi xảy ra vui lòng thử lại!";
	}

	/// <summary>
	/// Same resource path as Field.PathConst.
	/// </summary>
	public struct PathConst
	{
		public const string UI_PREFAB_PATH = "Config/Component/Ui_Path";
	}

	/// <summary>
	/// Same response keys and lobby event names as Field.RESPONSE.
	/// </summary>
	public struct RESPONSE
	{
		public const string FULL_UPDATE = "fullUpdate";
		public const string COMMAND = "command";
		public const string ACTION = "action";
		public const string USER_ONLINE_UPDATE = "updateUserOnline";

		//Danh sách phòng chơi
		public const string LOBBY_ADD = "childAdded";
		public const string LOBBY_REMOVE = "childRemoved";
		public const string LOBBY_UPDATE = "childUpdated";

		public const string GAME_STATE = "gameState";
		public const string DAYLY_GIFT = "getDailyGift";
		public const string CREATE_GAME = "createGame";
		public const string GET_BUDDIES = "getBuddies";
		public const string GET_MESSAGE = "getMessage";
		public const string RESPONSE_CODE = "code";
		public const string RESPONSE_MESSAGE = "message";
		public const string RESPONSE_ITEMS = "items";
		public const string ERROR_MESSAGE = "errorMessage";
		public const string LOGIN_RESPONSE = "loginAuthentication";
	}

	/// <summary>
	/// Keys for HTTP responses, with no counterpart in Field. The first four are spelled out, while
	/// ENABLE_FUNCTION, IS_WAITING_FOR_APPROVAL, TOPUP_EXCHANGE_STATUS and CHECKSUM_CODE use short
	/// codes, so the field name, not the string, tells a reader what each one holds.
	/// </summary>
	public struct RESPONSEHTTP
	{
		public const string CURRENCY_UNIT = "currency_unit";
		public const string CURRENCY_ICON = "currency_icon";
		public const string FORCE_UPDATE = "force_update";
		public const string DOWNLOAD_LINK = "download_link";
		public const string ENABLE_FUNCTION = "tn";
		public const string IS_WAITING_FOR_APPROVAL = "cxd";
		public const string TOPUP_EXCHANGE_STATUS = "ttdt";

		/// <summary>
		/// The last three keys carry a checksum, a product id and a transaction id.
		/// </summary>
		public const string CHECKSUM_CODE = "ch";
		public const string PRODCUT_ID = "product_id";
		public const string TRANSACTION_ID = "transaction_id";
	}

	/// <summary>
	/// Same UI names as Field.UiNameConst, followed by four more.
	/// </summary>
	public struct UiNameConst
	{
		#region Popup
		public const string ui_recharge = "ui_recharge";
		public const string ui_recharge_card = "ui_recharge_card";
		public const string ui_recharge_iap = "ui_recharge_inapp";
		public const string ui_recharge_sms = "ui_recharge_sms";
		public const string ui_recharge_giftcode = "ui_recharge_giftcode";
		public const string ui_help = "ui_help";
		public const string ui_message_warning = "ui_message_warning";
		public const string ui_message = "ui_message";
		public const string ui_confirm = "ui_confirm";
		public const string ui_dialog = "ui_dialog";
		public const string ui_mail = "ui_mail";
		public const string ui_server_list = "ui_server_list";
		public const string ui_bonus = "";
		public const string ui_event = "ui_event";
		public const string ui_top = "ui_top";
		public const string ui_exchange = "ui_exchange";
		public const string ui_buddy = "ui_buddy";
		public const string ui_feedback = "";
		public const string ui_setting = "ui_setting";
		public const string ui_advance_search = "ui_search_room";
		public const string ui_player_info = "ui_player_info";
		public const string ui_create_room = "ui_create_room";
		public const string ui_result_tlmn = "ui_result_tlmn";
		public const string ui_invite = "ui_invite";
		public const string ui_invite_friend = "ui_invite_friend";
		public const string ui_player_waitting_view = "ui_player_waitting_view";
		public const string ui_result_xocdia = "ui_result_xocdia";
		public const string ui_result_roulette = "ui_pupup_result_roulette";
		public const string ui_result_baucua = "ui_result_baucua";
		public const string ui_result_bacay = "ui_result_bacay";
		public const string ui_by_port = "ui_by_port";
		public const string ui_chat = "ui_chat";
		public const string ui_dap_hop = "ui_dap_hop";
		public const string ui_popup_maduthuong = "ui_popup_maduthuong";
		public const string ui_profile = "ui_profile";
		public const string ui_forget_pass = "ui_forget_pass";
		public const string ui_loading = "ui_loading";
		public const string ui_must_update = "ui_must_update";
		public const string ui_wifi = "ui_wifi";
		#endregion
		#region Mini Game
		public const string ui_MiniGame_TaiXiu = "ui_MiniGame_TaiXiu";
		public const string ui_MiniGame_MiniPoker = "ui_MiniGame_MiniPoker";
		public const string ui_MiniGame_VongQuay = "ui_MiniGame_VongQuay";
		public const string ui_MiniGame_XoSo = "ui_MiniGame_XoSo";


		public const string ui_help_minipoker = "ui_help_minipoker";
		public const string ui_history_minipoker = "ui_history_minipoker";
		public const string ui_top_minipoker = "ui_top_minipoker";

		public const string ui_top_taixiu = "ui_top_taixiu";
		public const string ui_history_taixiu = "ui_history_taixiu";

		public const string ui_history_xoso = "ui_history_xoso";
		#endregion

		/// <summary>
		/// These four strings have no counterpart in Field.UiNameConst: the Xito and Phom play-type
		/// screens, and ui_daily.
		/// </summary>
		public const string ui_exchange_ip_to_xu = "ui_exchange_ip_to_xu";
		public const string ui_chon_kieu_choi = "ui_chon_kieu_choi";
		/// <summary>
		/// Play-type screen for Xito, following the same naming as ui_chon_kieu_choi with a game
		/// suffix.
		/// </summary>
		public const string ui_chon_kieu_choi_xito = "ui_chon_kieu_choi_xito";
		public const string ui_buy_money_joind_table = "ui_BuyMoneyJoinTable";
		/// <summary>
		/// Play-type screen for Phom, named in the same way as the Xito one.
		/// </summary>
		public const string ui_chon_kieu_choi_phom = "ui_chon_kieu_choi_phom";
		public const string ui_daily = "ui_daily";
	}
}
#endregion
