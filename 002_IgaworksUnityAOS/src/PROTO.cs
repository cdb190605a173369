/// <summary>
/// Holds the integer codes of a client-server message protocol as compile-time constants and has no
/// methods. Each request id is odd and its acknowledgement is the next even number, from
/// CS_GET_SVR_INFO_REQ 1 and ACK 2 up to CS_SALE_EVENT_INFO_REQ 97 and ACK 98, 49 pairs in all.
/// Most acknowledgements have their own set of result codes that restarts at 0, so a result value
/// means something only together with the ack it belongs to. Because the values are const, they can
/// serve as case labels in a switch.
/// </summary>
public static class PROTO
{
    /// <summary>
    /// This is the protocol version value, not a message id, even though CS_SET_ACC_KEY_REQ has the
    /// same number, 35.
    /// </summary>
    public const int RANKSVR_PROTOCOL_VERSION = 35;
    /// <summary>
    /// Sent after the version in CS_GET_SVR_INFO_REQ.
    /// </summary>
    public const int PRNC_ID = 0;
    /// <summary>
    /// Message ids and result codes overlap in value: 3 is both CS_GET_USER_ID_REQ and
    /// CS_GET_SVR_INFO_ACK_NOT_READY. One switch therefore cannot hold both kinds as case labels,
    /// because duplicate case values do not compile.
    /// </summary>
    public const int CS_GET_SVR_INFO_REQ = 1;
    public const int CS_GET_SVR_INFO_ACK = 2;
    /// <summary>
    /// Every result set that defines codes uses 0 for success and 1 for failure.
    /// </summary>
    public const int CS_GET_SVR_INFO_ACK_SUCCESS = 0;
    public const int CS_GET_SVR_INFO_ACK_FAILED = 1;
    /// <summary>
    /// Code 2, VERSION, appears in every result set except CS_CLEAR_FRIEND_LIST_ACK's. Codes from 3
    /// upward differ from one message to another.
    /// </summary>
    public const int CS_GET_SVR_INFO_ACK_VERSION = 2;
    public const int CS_GET_SVR_INFO_ACK_NOT_READY = 3;
    public const int CS_GET_SVR_INFO_ACK_REDIRECTION = 4;
    public const int CS_GET_SVR_INFO_ACK_MAINTENANCE = 5;
    public const int CS_GET_SVR_INFO_ACK_UPDATE = 6;
    /// <summary>
    /// The server-info reply has the widest set, 0 to 8. HIGH_VERSION at 7 is a separate code from
    /// VERSION at 2.
    /// </summary>
    public const int CS_GET_SVR_INFO_ACK_HIGH_VERSION = 7;
    /// <summary>
    /// BUSY has no fixed number. It is 8 here, 5 for CS_GET_USER_ID_ACK and 7 for
    /// CS_NEW_USER_DATA_ACK, and these are the only three sets that define it.
    /// </summary>
    public const int CS_GET_SVR_INFO_ACK_BUSY = 8;
    public const int CS_GET_USER_ID_REQ = 3;
    public const int CS_GET_USER_ID_ACK = 4;
    public const int CS_GET_USER_ID_ACK_SUCCESS = 0;
    public const int CS_GET_USER_ID_ACK_FAILED = 1;
    public const int CS_GET_USER_ID_ACK_VERSION = 2;
    /// <summary>
    /// NOT_FOUND is 3 in every set that has it: the user id, user data, user info and coupon
    /// replies.
    /// </summary>
    public const int CS_GET_USER_ID_ACK_NOT_FOUND = 3;
    public const int CS_GET_USER_ID_ACK_BLOCKED = 4;
    public const int CS_GET_USER_ID_ACK_BUSY = 5;
    public const int CS_NEW_USER_DATA_REQ = 5;
    public const int CS_NEW_USER_DATA_ACK = 6;
    public const int CS_NEW_USER_DATA_ACK_SUCCESS = 0;
    public const int CS_NEW_USER_DATA_ACK_FAILED = 1;
    public const int CS_NEW_USER_DATA_ACK_VERSION = 2;
    /// <summary>
    /// Codes 3 to 6 of this set match CS_CHANGE_USER_NAME_ACK in both name and value. Only this set
    /// goes on to add BUSY at 7.
    /// </summary>
    public const int CS_NEW_USER_DATA_ACK_DUPLICATION = 3;
    public const int CS_NEW_USER_DATA_ACK_BAD_NAME = 4;
    public const int CS_NEW_USER_DATA_ACK_RESERVED = 5;
    public const int CS_NEW_USER_DATA_ACK_SPECIAL_CHAR = 6;
    public const int CS_NEW_USER_DATA_ACK_BUSY = 7;
    /// <summary>
    /// The announcement, event and roulette info pairs, 7 to 12, carry only the common codes 0 to
    /// 2.
    /// </summary>
    public const int CS_GET_ANNOUNCEMENT_REQ = 7;
    public const int CS_GET_ANNOUNCEMENT_ACK = 8;
    public const int CS_GET_ANNOUNCEMENT_ACK_SUCCESS = 0;
    public const int CS_GET_ANNOUNCEMENT_ACK_FAILED = 1;
    public const int CS_GET_ANNOUNCEMENT_ACK_VERSION = 2;
    public const int CS_GET_EVENT_REQ = 9;
    public const int CS_GET_EVENT_ACK = 10;
    public const int CS_GET_EVENT_ACK_SUCCESS = 0;
    public const int CS_GET_EVENT_ACK_FAILED = 1;
    public const int CS_GET_EVENT_ACK_VERSION = 2;
    public const int CS_GET_ROULETTE_REQ = 11;
    public const int CS_GET_ROULETTE_ACK = 12;
    public const int CS_GET_ROULETTE_ACK_SUCCESS = 0;
    public const int CS_GET_ROULETTE_ACK_FAILED = 1;
    public const int CS_GET_ROULETTE_ACK_VERSION = 2;
    /// <summary>
    /// The block request and reply have no result codes defined.
    /// </summary>
    public const int CS_BLOCK_REQ = 13;
    public const int CS_BLOCK_ACK = 14;
    /// <summary>
    /// The pairs from 15 to 24 (push id, phone, friend list, Facebook and Facebook friend list) use
    /// only the common codes 0 to 2.
    /// </summary>
    public const int CS_SET_PUSH_REG_ID_REQ = 15;
    public const int CS_SET_PUSH_REG_ID_ACK = 16;
    public const int CS_SET_PUSH_REG_ID_ACK_SUCCESS = 0;
    public const int CS_SET_PUSH_REG_ID_ACK_FAILED = 1;
    public const int CS_SET_PUSH_REG_ID_ACK_VERSION = 2;
    public const int CS_SET_MY_PHONE_REQ = 17;
    public const int CS_SET_MY_PHONE_ACK = 18;
    public const int CS_SET_MY_PHONE_ACK_SUCCESS = 0;
    public const int CS_SET_MY_PHONE_ACK_FAILED = 1;
    public const int CS_SET_MY_PHONE_ACK_VERSION = 2;
    public const int CS_SET_FRIEND_LIST_REQ = 19;
    public const int CS_SET_FRIEND_LIST_ACK = 20;
    public const int CS_SET_FRIEND_LIST_ACK_SUCCESS = 0;
    public const int CS_SET_FRIEND_LIST_ACK_FAILED = 1;
    public const int CS_SET_FRIEND_LIST_ACK_VERSION = 2;
    public const int CS_SET_FACEBOOK_REQ = 21;
    public const int CS_SET_FACEBOOK_ACK = 22;
    public const int CS_SET_FACEBOOK_ACK_SUCCESS = 0;
    public const int CS_SET_FACEBOOK_ACK_FAILED = 1;
    public const int CS_SET_FACEBOOK_ACK_VERSION = 2;
    public const int CS_SET_FACEBOOK_FRIEND_LIST_REQ = 23;
    public const int CS_SET_FACEBOOK_FRIEND_LIST_ACK = 24;
    public const int CS_SET_FACEBOOK_FRIEND_LIST_ACK_SUCCESS = 0;
    public const int CS_SET_FACEBOOK_FRIEND_LIST_ACK_FAILED = 1;
    public const int CS_SET_FACEBOOK_FRIEND_LIST_ACK_VERSION = 2;
    public const int CS_CLEAR_FRIEND_LIST_REQ = 25;
    public const int CS_CLEAR_FRIEND_LIST_ACK = 26;
    public const int CS_CLEAR_FRIEND_LIST_ACK_SUCCESS = 0;
    public const int CS_CLEAR_FRIEND_LIST_ACK_FAILED = 1;
    public const int CS_GET_USER_DATA_REQ = 27;
    public const int CS_GET_USER_DATA_ACK = 28;
    public const int CS_GET_USER_DATA_ACK_SUCCESS = 0;
    public const int CS_GET_USER_DATA_ACK_FAILED = 1;
    public const int CS_GET_USER_DATA_ACK_VERSION = 2;
    public const int CS_GET_USER_DATA_ACK_NOT_FOUND = 3;
    public const int CS_GET_MAIL_REQ = 29;
    public const int CS_GET_MAIL_ACK = 30;
    public const int CS_GET_MAIL_ACK_SUCCESS = 0;
    public const int CS_GET_MAIL_ACK_FAILED = 1;
    public const int CS_GET_MAIL_ACK_VERSION = 2;
    public const int CS_ACCEPT_MAIL_REQ = 31;
    public const int CS_ACCEPT_MAIL_ACK = 32;
    public const int CS_ACCEPT_MAIL_ACK_SUCCESS = 0;
    public const int CS_ACCEPT_MAIL_ACK_FAILED = 1;
    public const int CS_ACCEPT_MAIL_ACK_VERSION = 2;
    public const int CS_CHANGE_USER_NAME_REQ = 33;
    public const int CS_CHANGE_USER_NAME_ACK = 34;
    public const int CS_CHANGE_USER_NAME_ACK_SUCCESS = 0;
    public const int CS_CHANGE_USER_NAME_ACK_FAILED = 1;
    public const int CS_CHANGE_USER_NAME_ACK_VERSION = 2;
    /// <summary>
    /// These have the same names and values 3 to 6 as the new-user reply, but no BUSY code follows
    /// them.
    /// </summary>
    public const int CS_CHANGE_USER_NAME_ACK_DUPLICATION = 3;
    public const int CS_CHANGE_USER_NAME_ACK_BAD_NAME = 4;
    public const int CS_CHANGE_USER_NAME_ACK_RESERVED = 5;
    public const int CS_CHANGE_USER_NAME_ACK_SPECIAL_CHAR = 6;
    public const int CS_SET_ACC_KEY_REQ = 35;
    public const int CS_SET_ACC_KEY_ACK = 36;
    public const int CS_SET_ACC_KEY_ACK_SUCCESS = 0;
    public const int CS_SET_ACC_KEY_ACK_FAILED = 1;
    public const int CS_SET_ACC_KEY_ACK_VERSION = 2;
    /// <summary>
    /// RESTART_REQUIRED at 3 is the only extra code in the account key reply.
    /// </summary>
    public const int CS_SET_ACC_KEY_ACK_RESTART_REQUIRED = 3;
    public const int CS_CHANGE_NATIONAL_FLAG_REQ = 37;
    public const int CS_CHANGE_NATIONAL_FLAG_ACK = 38;
    public const int CS_CHANGE_NATIONAL_FLAG_ACK_SUCCESS = 0;
    public const int CS_CHANGE_NATIONAL_FLAG_ACK_FAILED = 1;
    public const int CS_CHANGE_NATIONAL_FLAG_ACK_VERSION = 2;
    public const int CS_CHANGE_AVATAR_REQ = 39;
    public const int CS_CHANGE_AVATAR_ACK = 40;
    public const int CS_CHANGE_AVATAR_ACK_SUCCESS = 0;
    public const int CS_CHANGE_AVATAR_ACK_FAILED = 1;
    public const int CS_CHANGE_AVATAR_ACK_VERSION = 2;
    public const int CS_START_GAME_REQ = 41;
    public const int CS_START_GAME_ACK = 42;
    public const int CS_START_GAME_ACK_SUCCESS = 0;
    public const int CS_START_GAME_ACK_FAILED = 1;
    public const int CS_START_GAME_ACK_VERSION = 2;
    /// <summary>
    /// Shortage codes keep no fixed order. Here and in the item purchase reply, 3 is POOR_COIN and
    /// 4 is POOR_CASH. The avatar purchase reply swaps them, and the coin purchase reply puts
    /// POOR_CASH at 3.
    /// </summary>
    public const int CS_START_GAME_ACK_POOR_COIN = 3;
    public const int CS_START_GAME_ACK_POOR_CASH = 4;
    public const int CS_SAVE_SCORE_REQ = 43;
    public const int CS_SAVE_SCORE_ACK = 44;
    public const int CS_SAVE_SCORE_ACK_SUCCESS = 0;
    public const int CS_SAVE_SCORE_ACK_FAILED = 1;
    public const int CS_SAVE_SCORE_ACK_VERSION = 2;
    public const int CS_SAVE_GAINED_COIN_REQ = 45;
    public const int CS_SAVE_GAINED_COIN_ACK = 46;
    public const int CS_SAVE_GAINED_COIN_ACK_SUCCESS = 0;
    public const int CS_SAVE_GAINED_COIN_ACK_FAILED = 1;
    public const int CS_SAVE_GAINED_COIN_ACK_VERSION = 2;
    /// <summary>
    /// The four rank pairs, 47 to 54, share the common codes 0 to 2 and add none.
    /// </summary>
    public const int CS_GET_MORE_TOTAL_RANK_REQ = 47;
    public const int CS_GET_MORE_TOTAL_RANK_ACK = 48;
    public const int CS_GET_MORE_TOTAL_RANK_ACK_SUCCESS = 0;
    public const int CS_GET_MORE_TOTAL_RANK_ACK_FAILED = 1;
    public const int CS_GET_MORE_TOTAL_RANK_ACK_VERSION = 2;
    public const int CS_GET_MORE_WEEK_RANK_REQ = 49;
    public const int CS_GET_MORE_WEEK_RANK_ACK = 50;
    public const int CS_GET_MORE_WEEK_RANK_ACK_SUCCESS = 0;
    public const int CS_GET_MORE_WEEK_RANK_ACK_FAILED = 1;
    public const int CS_GET_MORE_WEEK_RANK_ACK_VERSION = 2;
    public const int CS_GET_FRIEND_RANK_REQ = 51;
    public const int CS_GET_FRIEND_RANK_ACK = 52;
    public const int CS_GET_FRIEND_RANK_ACK_SUCCESS = 0;
    public const int CS_GET_FRIEND_RANK_ACK_FAILED = 1;
    public const int CS_GET_FRIEND_RANK_ACK_VERSION = 2;
    public const int CS_GET_MORE_FRIEND_RANK_REQ = 53;
    public const int CS_GET_MORE_FRIEND_RANK_ACK = 54;
    public const int CS_GET_MORE_FRIEND_RANK_ACK_SUCCESS = 0;
    public const int CS_GET_MORE_FRIEND_RANK_ACK_FAILED = 1;
    public const int CS_GET_MORE_FRIEND_RANK_ACK_VERSION = 2;
    public const int CS_PURCHASE_ITEM_REQ = 55;
    public const int CS_PURCHASE_ITEM_ACK = 56;
    public const int CS_PURCHASE_ITEM_ACK_SUCCESS = 0;
    public const int CS_PURCHASE_ITEM_ACK_FAILED = 1;
    public const int CS_PURCHASE_ITEM_ACK_VERSION = 2;
    public const int CS_PURCHASE_ITEM_ACK_POOR_COIN = 3;
    public const int CS_PURCHASE_ITEM_ACK_POOR_CASH = 4;
    public const int CS_PURCHASE_COIN_REQ = 57;
    public const int CS_PURCHASE_COIN_ACK = 58;
    public const int CS_PURCHASE_COIN_ACK_SUCCESS = 0;
    public const int CS_PURCHASE_COIN_ACK_FAILED = 1;
    public const int CS_PURCHASE_COIN_ACK_VERSION = 2;
    public const int CS_PURCHASE_COIN_ACK_POOR_CASH = 3;
    /// <summary>
    /// Cash purchase has three numbered pairs: OPEN at 59 and 60, READY at 61 and 62, and
    /// CS_PURCHASE_CASH at 63 and 64. Only READY's reply adds a code, SALE_FLAG at 3.
    /// </summary>
    public const int CS_PURCHASE_CASH_OPEN_REQ = 59;
    public const int CS_PURCHASE_CASH_OPEN_ACK = 60;
    public const int CS_PURCHASE_CASH_OPEN_ACK_SUCCESS = 0;
    public const int CS_PURCHASE_CASH_OPEN_ACK_FAILED = 1;
    public const int CS_PURCHASE_CASH_OPEN_ACK_VERSION = 2;
    public const int CS_PURCHASE_CASH_READY_REQ = 61;
    public const int CS_PURCHASE_CASH_READY_ACK = 62;
    public const int CS_PURCHASE_CASH_READY_ACK_SUCCESS = 0;
    public const int CS_PURCHASE_CASH_READY_ACK_FAILED = 1;
    public const int CS_PURCHASE_CASH_READY_ACK_VERSION = 2;
    public const int CS_PURCHASE_CASH_READY_ACK_SALE_FLAG = 3;
    public const int CS_PURCHASE_CASH_REQ = 63;
    public const int CS_PURCHASE_CASH_ACK = 64;
    public const int CS_PURCHASE_CASH_ACK_SUCCESS = 0;
    public const int CS_PURCHASE_CASH_ACK_FAILED = 1;
    public const int CS_PURCHASE_CASH_ACK_VERSION = 2;
    public const int CS_PURCHASE_AVATAR_REQ = 65;
    public const int CS_PURCHASE_AVATAR_ACK = 66;
    public const int CS_PURCHASE_AVATAR_ACK_SUCCESS = 0;
    public const int CS_PURCHASE_AVATAR_ACK_FAILED = 1;
    public const int CS_PURCHASE_AVATAR_ACK_VERSION = 2;
    /// <summary>
    /// These are swapped relative to CS_START_GAME_ACK, so a result of 3 means POOR_CASH here but
    /// POOR_COIN there.
    /// </summary>
    public const int CS_PURCHASE_AVATAR_ACK_POOR_CASH = 3;
    public const int CS_PURCHASE_AVATAR_ACK_POOR_COIN = 4;
    public const int CS_SET_LOG_REQ = 67;
    public const int CS_SET_LOG_ACK = 68;
    public const int CS_SET_LOG_ACK_SUCCESS = 0;
    public const int CS_SET_LOG_ACK_FAILED = 1;
    public const int CS_SET_LOG_ACK_VERSION = 2;
    public const int CS_SET_LEVELUP_BONUS_REQ = 69;
    public const int CS_SET_LEVELUP_BONUS_ACK = 70;
    public const int CS_SET_LEVELUP_BONUS_ACK_SUCCESS = 0;
    public const int CS_SET_LEVELUP_BONUS_ACK_FAILED = 1;
    public const int CS_SET_LEVELUP_BONUS_ACK_VERSION = 2;
    public const int CS_EARN_CASH_REQ = 71;
    public const int CS_EARN_CASH_ACK = 72;
    public const int CS_EARN_CASH_ACK_SUCCESS = 0;
    public const int CS_EARN_CASH_ACK_FAILED = 1;
    public const int CS_EARN_CASH_ACK_VERSION = 2;
    public const int CS_PURCHASE_CASH_BY_COUPON_REQ = 73;
    public const int CS_PURCHASE_CASH_BY_COUPON_ACK = 74;
    public const int CS_PURCHASE_CASH_BY_COUPON_ACK_SUCCESS = 0;
    public const int CS_PURCHASE_CASH_BY_COUPON_ACK_FAILED = 1;
    public const int CS_PURCHASE_CASH_BY_COUPON_ACK_VERSION = 2;
    /// <summary>
    /// Coupon replies add NOT_FOUND at 3 and ALREADY_USED at 4 to the common three.
    /// </summary>
    public const int CS_PURCHASE_CASH_BY_COUPON_ACK_NOT_FOUND = 3;
    public const int CS_PURCHASE_CASH_BY_COUPON_ACK_ALREADY_USED = 4;
    public const int CS_ROULETTE_OPEN_REQ = 75;
    public const int CS_ROULETTE_OPEN_ACK = 76;
    public const int CS_ROULETTE_OPEN_ACK_SUCCESS = 0;
    public const int CS_ROULETTE_OPEN_ACK_FAILED = 1;
    public const int CS_ROULETTE_OPEN_ACK_VERSION = 2;
    /// <summary>
    /// EVENT_OPEN is 4 in the roulette-open reply but 6 in the roulette-start reply, where 4 means
    /// POOR_CASH. EVENT_CLOSED is 3 in both.
    /// </summary>
    public const int CS_ROULETTE_OPEN_ACK_EVENT_CLOSED = 3;
    public const int CS_ROULETTE_OPEN_ACK_EVENT_OPEN = 4;
    public const int CS_ROULETTE_START_REQ = 77;
    public const int CS_ROULETTE_START_ACK = 78;
    public const int CS_ROULETTE_START_ACK_SUCCESS = 0;
    public const int CS_ROULETTE_START_ACK_FAILED = 1;
    public const int CS_ROULETTE_START_ACK_VERSION = 2;
    public const int CS_ROULETTE_START_ACK_EVENT_CLOSED = 3;
    public const int CS_ROULETTE_START_ACK_POOR_CASH = 4;
    /// <summary>
    /// POOR_COUNT at 5 exists only in the roulette-start set.
    /// </summary>
    public const int CS_ROULETTE_START_ACK_POOR_COUNT = 5;
    public const int CS_ROULETTE_START_ACK_EVENT_OPEN = 6;
    /// <summary>
    /// Every pair from 79 to 98 except CS_GET_USER_INFO_ACK uses only the common codes 0 to 2.
    /// </summary>
    public const int CS_ROULETTE_GET_WINNER_LIST_REQ = 79;
    public const int CS_ROULETTE_GET_WINNER_LIST_ACK = 80;
    public const int CS_ROULETTE_GET_WINNER_LIST_ACK_SUCCESS = 0;
    public const int CS_ROULETTE_GET_WINNER_LIST_ACK_FAILED = 1;
    public const int CS_ROULETTE_GET_WINNER_LIST_ACK_VERSION = 2;
    public const int CS_SET_CHECK_STR_REQ = 81;
    public const int CS_SET_CHECK_STR_ACK = 82;
    public const int CS_SET_CHECK_STR_ACK_SUCCESS = 0;
    public const int CS_SET_CHECK_STR_ACK_FAILED = 1;
    public const int CS_SET_CHECK_STR_ACK_VERSION = 2;
    public const int CS_SET_LANG_REQ = 83;
    public const int CS_SET_LANG_ACK = 84;
    public const int CS_SET_LANG_ACK_SUCCESS = 0;
    public const int CS_SET_LANG_ACK_FAILED = 1;
    public const int CS_SET_LANG_ACK_VERSION = 2;
    public const int CS_GET_USER_INFO_REQ = 85;
    public const int CS_GET_USER_INFO_ACK = 86;
    public const int CS_GET_USER_INFO_ACK_SUCCESS = 0;
    public const int CS_GET_USER_INFO_ACK_FAILED = 1;
    public const int CS_GET_USER_INFO_ACK_VERSION = 2;
    public const int CS_GET_USER_INFO_ACK_NOT_FOUND = 3;
    /// <summary>
    /// The three daily-count pairs, 87 to 92, follow one after another with identical three-code
    /// sets.
    /// </summary>
    public const int CS_GET_DAILY_COUNT_LIST_REQ = 87;
    public const int CS_GET_DAILY_COUNT_LIST_ACK = 88;
    public const int CS_GET_DAILY_COUNT_LIST_ACK_SUCCESS = 0;
    public const int CS_GET_DAILY_COUNT_LIST_ACK_FAILED = 1;
    public const int CS_GET_DAILY_COUNT_LIST_ACK_VERSION = 2;
    public const int CS_ADD_DAILY_COUNT_LIST_REQ = 89;
    public const int CS_ADD_DAILY_COUNT_LIST_ACK = 90;
    public const int CS_ADD_DAILY_COUNT_LIST_ACK_SUCCESS = 0;
    public const int CS_ADD_DAILY_COUNT_LIST_ACK_FAILED = 1;
    public const int CS_ADD_DAILY_COUNT_LIST_ACK_VERSION = 2;
    public const int CS_UPDATE_DAILY_COUNT_REQ = 91;
    public const int CS_UPDATE_DAILY_COUNT_ACK = 92;
    public const int CS_UPDATE_DAILY_COUNT_ACK_SUCCESS = 0;
    public const int CS_UPDATE_DAILY_COUNT_ACK_FAILED = 1;
    public const int CS_UPDATE_DAILY_COUNT_ACK_VERSION = 2;
    public const int CS_RESTORE_SCORE_REQ = 93;
    public const int CS_RESTORE_SCORE_ACK = 94;
    public const int CS_RESTORE_SCORE_ACK_SUCCESS = 0;
    public const int CS_RESTORE_SCORE_ACK_FAILED = 1;
    public const int CS_RESTORE_SCORE_ACK_VERSION = 2;
    public const int CS_WITHDRAWAL_REQ = 95;
    public const int CS_WITHDRAWAL_ACK = 96;
    public const int CS_WITHDRAWAL_ACK_SUCCESS = 0;
    public const int CS_WITHDRAWAL_ACK_FAILED = 1;
    public const int CS_WITHDRAWAL_ACK_VERSION = 2;
    /// <summary>
    /// This is the last pair, 97 and 98. Keeping the rule of odd requests and even acks, a new pair
    /// takes 99 and 100.
    /// </summary>
    public const int CS_SALE_EVENT_INFO_REQ = 97;
    public const int CS_SALE_EVENT_INFO_ACK = 98;
    public const int CS_SALE_EVENT_INFO_ACK_SUCCESS = 0;
    public const int CS_SALE_EVENT_INFO_ACK_FAILED = 1;
    public const int CS_SALE_EVENT_INFO_ACK_VERSION = 2;
}
