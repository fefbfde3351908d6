// Namespaces that client files import but whose types are not used by the client (or live elsewhere):
// declaring them is enough for the using directives to resolve.
namespace game_common.config_cs { }
namespace game_common.common_enum { }
namespace game_common.net_msg_uti { }
namespace game_common.net_common { }
namespace game_common.msg_getset { }
namespace game_common.DataHelper { }
namespace SelvaVik.Server { }
namespace SelvaVik.Game.Logic { }
