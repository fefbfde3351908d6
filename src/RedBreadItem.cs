/*
 * Fills one RedBread record row. Awake looks up its four widgets by name through the BindingParams
 * on the same object, and SetData copies a RedBreadData into them, so SetData must not run before
 * Awake.
 */
using UnityEngine;

public class RedBreadItem : DynamicComponent
{
    private UISprite HeadIcon;
    private UILabel Name;    
    private UISprite VipLevel;        
    private UILabel DiamondNum;

    private game_common.net_msg.RedBreadData m_kRedBreadData;

	void Awake ()
    {
        BindingParams kBP = GetComponent<BindingParams>();
        HeadIcon = kBP.Get<UISprite>("HeadIcon");
        Name = kBP.Get<UILabel>("Name");
        VipLevel = kBP.Get<UISprite>("VipLevel");
        DiamondNum = kBP.Get<UILabel>("DiamondNum");
    }
    public void SetData(game_common.net_msg.RedBreadData kRedBreadData)
    {
        HeadIcon.atlas = ProtypePool.instance.GetAtlas(ProtypePool.AtlasType.HeadAtlas);
        HeadIcon.spriteName = NameAndHeadUpdater.GetImageByHeadType(kRedBreadData.headtype);
        // Two spaces separate the name from the level; a level of 12 gives the suffix "Lv12".
        Name.text = string.Format("{0}  Lv{1}", kRedBreadData.playername, kRedBreadData.playerlevel);
        VipLevel.spriteName = string.Format("Icon/vip{0}", kRedBreadData.viplevel);
        DiamondNum.text = kRedBreadData.gold.ToString();
    }
}
