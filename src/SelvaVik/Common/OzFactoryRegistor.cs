using ProtoBuf.Net;
using game_common.net_msg;

namespace SelvaVik.Common
{
    public class OzFactoryRegistor
    {
        /// <summary>
        /// Every message type the client can receive must be registered here before any data
        /// arrives, or the factory cannot build it; this runs once from ZalveLor.Init.
        /// </summary>
        public static void Register( MsgFactory factory )
        {
            Artemis_register.Register( factory );
            DB_register.Register( factory );
            GameCommon_register.Register( factory );
            Login_register.Register( factory );
            Scene_register.Register( factory );
            PlayerMsg_register.Register( factory );
            Dungeon_register.Register( factory );
            DungeonData_register.Register( factory );
            Player_register.Register( factory );
            TankMsg_register.Register( factory );
            TankData_register.Register( factory );
            DaemonToolCS_register.Register( factory );   // ce控制命令解析
            GuildMsg_register.Register( factory );      // 公会消息
            RankListMsg_register.Register( factory );
            Friends_register.Register( factory );
            SceneMsg_register.Register( factory );
            GuildBattleMsg_register.Register( factory );
            VipMsg_register.Register( factory );
            RedBreadMsg_register.Register( factory );
        }
    }


}
