/*
 * Namespaces that first-commit files import with `using` but in which no type of this program is
 * left: every type those files use from them is global here. An empty declaration is enough for
 * the `using` directives to compile.
 *
 *   game_config, GameCacheConfig, TableTool  - the config table classes, now global (*Config, HubPanel, ShopPanel)
 *   ClientCommon, OzGame                     - client helpers such as FileTools, GameConfig, OzDebug, now global
 *   em                                       - the *EM extension classes (StringEM, UIEventListenerEM, ...), global
 *   ClientStandardLib.Profile.DataFormat     - the login screen types (AreaListController, EnterController, ...), global
 *   net.game, net.common, GameProto          - protocol namespaces; the messages are in game_common.net_msg
 *   SimpleFramework, Oz.Bundle, Welvitia.Utility, Extensions - outside libraries none of whose members are used
 */
namespace game_config { }
namespace GameCacheConfig { }
namespace TableTool { }
namespace ClientCommon { }
namespace OzGame { }
namespace em { }
namespace ClientStandardLib.Profile.DataFormat { }
namespace net.game { }
namespace net.common { }
namespace GameProto { }
namespace SimpleFramework { }
namespace Oz.Bundle { }
namespace Welvitia.Utility { }
namespace Extensions { }
