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
        FRIEND_NOT_FOUND = 701,
        FRIEND_ALREADY = 702,
        FRIEND_LIST_FULL = 703,
        FRIEND_NOT_FOLLOWED = 704,
        // Each job adds its codes in its own range (also GameText ids): lobby 110-199, garage 300-399,
        // shop and bag 400-499, rewards 500-599, ranks 600-699, social 700-799, battle 800-899,
        // tutorial and update 900-999.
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
