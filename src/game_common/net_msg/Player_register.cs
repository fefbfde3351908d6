namespace game_common.net_msg
{
    /// <summary>
    /// The player-data contract and the records it carries (bag, mail, quests, paints, decals, parts).
    /// </summary>
    public class Player_register
    {
        public static void Register(ProtoBuf.Net.MsgFactory factory)
        {
            factory.RegCreator<PlayerData>();
            factory.RegCreator<BagData>();
            factory.RegCreator<MailData>();
            factory.RegCreator<QuestData>();
            factory.RegCreator<CoatData>();
            factory.RegCreator<global::SignData>();
            factory.RegCreator<PartData>();
        }
    }
}
