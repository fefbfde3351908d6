namespace game_common
{
    /// <summary>
    /// Result codes of the player messages (MsgChangeName, MsgChangeHeadType...). A code other than
    /// NO_ERROR is also the id of the GameText row that Dialog.AlertServerErrorCode shows.
    /// </summary>
    public enum ErrorCodes
    {
        NO_ERROR = 0,
        INSUFFICIENT_ROLE_LEVEL = 101,
        NAME_EMPTY = 102,
        NAME_TAKEN = 103,
        NOT_ENOUGH_DIAMOND = 104,
        // shop and bag
        STORE_ITEM_UNKNOWN = 401,
        NOT_ENOUGH_COIN = 402,
        ITEM_NOT_ENOUGH = 403,
        ITEM_CANNOT_SELL = 404,
        ITEM_CANNOT_MIX = 405,
        ITEM_CANNOT_USE = 406,
        // rewards (500-549): exchange code, daily sign-in, quests, level reward, seven-day quests
        EXCHANGE_CODE_WRONG = 500,
        EXCHANGE_CODE_USED = 501,
        EXCHANGE_CODE_KIND_USED = 502,
        SIGN_ALREADY_TODAY = 510,
        QUEST_UNKNOWN = 520,
        QUEST_NOT_DONE = 521,
        QUEST_REWARDED = 522,
        LEVEL_REWARD_TAKEN = 530,
        SEVEN_QUEST_NOT_DONE = 540,
        SEVEN_QUEST_REWARDED = 541,
        FRIEND_NOT_FOUND = 701,
        FRIEND_ALREADY = 702,
        FRIEND_LIST_FULL = 703,
        FRIEND_NOT_FOLLOWED = 704,
        // The codes lie in one range per job (also GameText ids): lobby 110-199, garage 300-399,
        // shop and bag 400-499, rewards 500-599, ranks 600-699, social 700-799, battle 800-899,
        // tutorial and update 900-999.
        VIP_POUR_NO_TIMES = 550,
        VIP_POUR_NO_ENERGY = 551,
        VIP_LEVEL_TOO_LOW = 552,
        VIP_GIFT_BOUGHT = 553,
        RED_BREAD_NO_TIMES = 554,
        RED_BREAD_TAKEN = 555,
        RED_BREAD_NONE = 556,
        TANK_UNKNOWN = 301,
        TANK_NOT_OWNED = 302,
        TANK_ALREADY_OWNED = 303,
        BLUEPRINT_LOCKED = 304,
        GARAGE_NOT_ENOUGH_COIN = 305,
        UNLOCK_CONDITION_NOT_MET = 306,
        PART_AT_MAX = 307,
        GARAGE_NOT_ENOUGH_MATERIAL = 308,
        TANK_IS_BATTLING = 309,
        DECORATION_UNKNOWN = 310,
        DECORATION_ALREADY_OWNED = 311,
        DECORATION_NOT_OWNED = 312,
        RANK_REWARD_TAKEN = 600,
        RANK_REWARD_NONE = 601,
        MATCH_NOT_ENOUGH_ENERGY = 602,
        // battle (800-899)
        ENERGY_FULL = 800,
        BUY_ENERGY_NO_TIMES = 801,
    }

    /// <summary>
    /// Result codes of the red-packet messages; as with ErrorCodes, a failure code is a GameText id.
    /// </summary>
    public enum ServerResponseCode
    {
        Succeed = 0,
        RedBreadNoGold = 201,
        RedBreadSendCoolDown = 202,
    }
}
