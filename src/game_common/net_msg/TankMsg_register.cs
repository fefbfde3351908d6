/*
 * Hands each garage, blueprint, store and exchange message type to the given factory's RegCreator,
 * one call per type, from tank and blueprint updates through buying, equipping and selling to
 * material trades.
 */
namespace game_common.net_msg
{
    /// <summary>
    /// Garage, blueprint, store and exchange messages.
    /// </summary>
    public class TankMsg_register
    {
        public static void Register(ProtoBuf.Net.MsgFactory factory)
        {
            factory.RegCreator<MsgUpdateTankInfo>();
            factory.RegCreator<MsgUpdateBlueprintInfo>();
            factory.RegCreator<MsgBlueprintProgress>();
            factory.RegCreator<MsgEquipTank>();
            factory.RegCreator<MsgBuyTank>();
            factory.RegCreator<MsgBuyTankSuper>();
            factory.RegCreator<MsgUnlockBlueprint>();
            factory.RegCreator<MsgMakeTank>();
            factory.RegCreator<MsgTankTempData>();
            factory.RegCreator<MsgSellTank>();
            factory.RegCreator<MsgRefreshTankAttribute>();
            factory.RegCreator<MsgPutTankToLibrary>();
            factory.RegCreator<MsgAddTankLibraryNum>();
            factory.RegCreator<MsgUpBlueprintQuality>();
            // Coatings and signs each have a buy message and a separate equip message, registered
            // in that order.
            factory.RegCreator<MsgBuyCoating>();
            factory.RegCreator<MsgEquipCoating>();
            factory.RegCreator<MsgBuySign>();
            factory.RegCreator<MsgEquipSign>();
            factory.RegCreator<MsgQuickStrength>();
            factory.RegCreator<MsgExchangeCoin>();
            factory.RegCreator<MsgExchangeCode>();
            factory.RegCreator<MsgUpdateBuyLimitTime>();
            // Store purchases come as two messages, one for materials and one for ammo, followed
            // by item selling and material constitution.
            factory.RegCreator<MsgBuyMaterialInStore>();
            factory.RegCreator<MsgBuyAmmoInStore>();
            factory.RegCreator<MsgSellItem>();
            factory.RegCreator<MsgMaterialConstitute>();
        }
    }
}
