/*
 * Fills one row of a tank property panel: a name label, a value label, and two sliders that mark
 * the low and high ends of the property's range. SetProp picks one of four setters. The choice
 * depends on whether TankManager reports the tank type as super and on whether the property id is
 * above 4. Ids 1 to 4 read a "min,max" string from the blueprint or time-tank config, scale both
 * ends into 0..1 slider positions and show a number, while ids 5 to 10 only write text. Each
 * setter returns without touching any widget when its config row is missing or the id matches no
 * case.
 */
using System;
using System.Globalization;
using UnityEngine;
using game_common.net_msg;

/// <summary>
/// The row keeps no state of its own beyond its four inspector-assigned widgets, so a reused row
/// shows whatever the last successful call wrote.
/// </summary>
public class PropertyItem : MonoBehaviour
{
	[SerializeField]
	private UILabel Name;
	/// <summary>
	/// Receives the ratio for the lower end of the range. For reload time, that end is the slower
	/// cooldown, because that scale is inverted.
	/// </summary>
	[SerializeField]
	private UISlider MinValue;			
    [SerializeField]    
	private UISlider MaxValue;
	[SerializeField]
    private UILabel Value;

    //属性值首先映射到本地
    public const int PROP_TYPE_DAMAGE = 1;              //伤害力
    public const int PROP_TYPE_MAXHP = 2;               //生命值
    public const int PROP_TYPE_MOVESPEED = 3;           //移动速度
    public const int PROP_TYPE_RELOADTIME = 4;          //装弹速度
    public const int PROP_TYPE_ARMORFRONT = 5;          //正面装甲值
    public const int PROP_TYPE_ARMORSIDE = 6;           //侧面装甲值
    public const int PROP_TYPE_ARMORBACK = 7;           //背面装甲值
    public const int PROP_TYPE_VISIONATTACK = 8;        //攻击视野
    public const int PROP_TYPE_BODYROTATION = 9;        //车体转速
    public const int PROP_TYPE_TURRETROTATION = 10;     //炮塔转速


	//添加属性的字符创数组
	public static string[] PropertyNameIndex = 
	{
        "攻击",
		"装甲",
		"移速",
		"装弹",
		"前护甲值",
		"侧护甲值",
		"后护甲值",
		"攻击视野",
		"车体转速",
		"炮塔转速",
	};
	/// <summary>
	/// Six rows, each holding three colour components in the 0..255 range.
	/// </summary>
	public static int[,] PropertyColor = 
	{
        { 253, 169, 96 },
        { 86, 209, 245 },
        { 121, 255, 215 },
        { 253, 136, 93 },
        { 253, 169, 96 },
        { 253, 169, 96 },
	};


    //设置当前道具的属性
    public void SetProp(int iTankType, int iPropType)
    {
        // Ids 1 to 4 go to the slider setters and larger ids go to the text-only setters. An id of
        // 0, a negative id or one above 10 falls into a setter's default case and leaves the row
        // unchanged.
        if (TankManager.instance.IsTankSuper(iTankType))
        {
            if (iPropType > 4)                             //加5 6 7 8 9 10静态属性
            {
                SetTankSuperStaticProp(iTankType, iPropType);
            }
            else
            {
                SetTankSuperProp(iTankType, iPropType);     //加基地表
            }
        }
        else
        {
            if (iPropType > 4)                             //加5 6 7 8 9 10静态属性
            {
                SetTankStaticProp(iTankType, iPropType);
            }
            else
            {
                SetTankProp(iTankType, iPropType);     //加基地表
            }
        }
    }



    /// <summary>
    /// Builds a slider row for a non-super tank from BlueprintTankBaseInfo. When the tank has data,
    /// it shows that tank's live stat against the config's range.
    /// </summary>
    private void SetTankProp(int iTankType, int iPropType)      //加属性
    {
        // When this returns null, each case below falls back to showing the config's lower bound
        // instead.
        TankData TankData = TankManager.instance.GetTankDataByType(iTankType);
        BlueprintTankBaseInfo BlueprintTankConfig = BlueprintTankBaseInfo.ReadConfigItem(iTankType);

        if (BlueprintTankConfig == null)
        {
            return;
        }

        int InPropValue = 0;
        float MinRate = 0;
        float MaxRate = 0;
        string[] param;
        // Each config field is a "min,max" pair. int.Parse throws on a non-number, and a field
        // with no comma throws when param[1] is read.
        switch (iPropType)                   //属性类型伤害力
        {
            case PROP_TYPE_DAMAGE:
                param = BlueprintTankConfig.Damage.Split(',');
                // The integer division runs before the float scaling, so the ratio is truncated to
                // thousandths. With a min of 450 and a cap of 1000, 450*1000/1000 gives 450, which
                // becomes 0.45. With a cap of 7000, the same min gives 64, which becomes 0.064.
                MinRate = ((int.Parse(param[0])) * 1000 / GameUtil.MAX_DAMAGE) * 0.001f;
                MaxRate = ((int.Parse(param[1])) * 1000 / GameUtil.MAX_DAMAGE) * 0.001f;
                if (TankData != null)                
                {
                    InPropValue = TankData.damage;      
                }
                else
                {
                    InPropValue = int.Parse(param[0]);
                }
                break;
            case PROP_TYPE_MAXHP:
                param = BlueprintTankConfig.MaxHp.Split(',');
                MinRate = ((int.Parse(param[0])) * 1000 / GameUtil.MAX_HP) * 0.001f;
                MaxRate = ((int.Parse(param[1])) * 1000 / GameUtil.MAX_HP) * 0.001f;
                if (TankData != null)                
                {
                    InPropValue = TankData.maxhp;
                }
                else
                {
                    InPropValue = int.Parse(param[0]);
                }
                break;
            case PROP_TYPE_MOVESPEED:
                param = BlueprintTankConfig.SpeedMove.Split(',');
                MinRate = ((int.Parse(param[0])) * 1000 / GameUtil.MAX_SPEEDMOVE) * 0.001f;
                MaxRate = ((int.Parse(param[1])) * 1000 / GameUtil.MAX_SPEEDMOVE) * 0.001f;
                if (TankData != null)                
                {
                    InPropValue = TankData.speed_move;
                }
                else
                {
                    InPropValue = int.Parse(param[0]);
                }
                break;
            case PROP_TYPE_RELOADTIME:
                param = BlueprintTankConfig.ReloadCd.Split(',');
                // Reload is inverted so that a shorter cooldown fills more of the bar, which is
                // why the lower slider uses param[1]. With a cap of 5000 and "2000,3000", MinRate
                // is (5000-3000)*1000/5000 = 400, giving 0.4, and MaxRate is 600, giving 0.6.
                MinRate = (GameUtil.MAX_RELOADCD - int.Parse(param[1])) * 1000 / GameUtil.MAX_RELOADCD * 0.001f;
                MaxRate = (GameUtil.MAX_RELOADCD - int.Parse(param[0])) * 1000 / GameUtil.MAX_RELOADCD * 0.001f;
                if (TankData != null)                
                {
                    // The live value subtracts reload_cd from the literal 10000, while the
                    // fallback below subtracts the slowest configured cooldown from MAX_RELOADCD.
                    InPropValue = 10000 - TankData.reload_cd;
                }
                else
                {
                    InPropValue = GameUtil.MAX_RELOADCD - int.Parse(param[1]);
                }
                break;
            default:
                return;
        }

        // Only a matched case gets here, because the default case returns first and leaves every
        // widget as it was.
        MinValue.value = MinRate;
        MaxValue.value = MaxRate;
        Value.text = InPropValue.ToString();
        Name.text = PropertyNameIndex[iPropType - 1];
    }



    /// <summary>
    /// Uses the same scaling as SetTankProp but reads TimeTankBaseInfo and has no per-tank data.
    /// The number shown is therefore the config's first field, or for reload the cap minus the
    /// second field.
    /// </summary>
    private void SetTankSuperProp(int iTankType, int iPropType)      //加属性
    {
        TimeTankBaseInfo TankData = TimeTankBaseInfo.ReadConfigItem(iTankType);

        if (TankData == null)
        {
            return;
        }

        int InPropValue = 0;
        float MinRate = 0;
        float MaxRate = 0;
        string[] param;
        switch (iPropType)                   //属性类型伤害力
        {
            case PROP_TYPE_DAMAGE:
                param = TankData.Damage.Split(',');
                MinRate = ((int.Parse(param[0])) * 1000 / GameUtil.MAX_DAMAGE) * 0.001f;
                MaxRate = ((int.Parse(param[1])) * 1000 / GameUtil.MAX_DAMAGE) * 0.001f;
                // The shown value is the config's first field, which is also the position of the
                // lower slider.
                InPropValue = int.Parse(param[0]);
                break;
            case PROP_TYPE_MAXHP:
                param = TankData.MaxHp.Split(',');
                MinRate = ((int.Parse(param[0])) * 1000 / GameUtil.MAX_HP) * 0.001f;
                MaxRate = ((int.Parse(param[1])) * 1000 / GameUtil.MAX_HP) * 0.001f;
                InPropValue = int.Parse(param[0]);
                break;
            case PROP_TYPE_MOVESPEED:
                param = TankData.SpeedMove.Split(',');
                MinRate = ((int.Parse(param[0])) * 1000 / GameUtil.MAX_SPEEDMOVE) * 0.001f;
                MaxRate = ((int.Parse(param[1])) * 1000 / GameUtil.MAX_SPEEDMOVE) * 0.001f;
                InPropValue = int.Parse(param[0]);
                break;
            case PROP_TYPE_RELOADTIME:
                param = TankData.ReloadCd.Split(',');
                MinRate = (GameUtil.MAX_RELOADCD - int.Parse(param[1])) * 1000 / GameUtil.MAX_RELOADCD * 0.001f;
                MaxRate = (GameUtil.MAX_RELOADCD - int.Parse(param[0])) * 1000 / GameUtil.MAX_RELOADCD * 0.001f;
                // With the example above, this shows 5000-3000 = 2000, which matches the lower
                // slider end.
                InPropValue = GameUtil.MAX_RELOADCD - int.Parse(param[1]);
                break;
            default:
                return;
        }

        MinValue.value = MinRate;
        MaxValue.value = MaxRate;
        Value.text = InPropValue.ToString();
        Name.text = PropertyNameIndex[iPropType - 1];
    }


    /// <summary>
    /// Writes only the two labels, so the sliders keep whatever an earlier call left on this row.
    /// </summary>
    private void SetTankStaticProp(int iTankType, int iPropType)
    {
        BlueprintTankBaseInfo BlueprintTankConfig = BlueprintTankBaseInfo.ReadConfigItem(iTankType);
        if (BlueprintTankConfig == null)
        {
            return;
        }

        string[] param;
        switch (iPropType)
        {
            case PROP_TYPE_ARMORFRONT:
                // DefendRate holds three comma-separated fractions, one each for front, side and
                // back. They are parsed with the invariant culture so that a '.' decimal works
                // whatever the device locale is, and "0.5" shows as "50%".
                param = BlueprintTankConfig.DefendRate.Split(',');
                Value.text = string.Format("{0}%", float.Parse(param[0], CultureInfo.InvariantCulture) * 100);
                break;
            case PROP_TYPE_ARMORSIDE:
                param = BlueprintTankConfig.DefendRate.Split(',');
                Value.text = string.Format("{0}%", float.Parse(param[1], CultureInfo.InvariantCulture) * 100);
                break;
            case PROP_TYPE_ARMORBACK:
                param = BlueprintTankConfig.DefendRate.Split(',');
                Value.text = string.Format("{0}%", float.Parse(param[2], CultureInfo.InvariantCulture) * 100);
                break;
            case PROP_TYPE_VISIONATTACK:
                // Range and the two rotation fields are printed as they are with a percent sign
                // appended, unlike the armor fractions, which are multiplied by 100 first.
                Value.text = string.Format("{0}%", BlueprintTankConfig.Range);
                break;
            case PROP_TYPE_BODYROTATION:
                Value.text = string.Format("{0}%", BlueprintTankConfig.RotationBody);
                break;
            case PROP_TYPE_TURRETROTATION:
                Value.text = string.Format("{0}%", BlueprintTankConfig.RotationTurret);
                break;
            default:
                return;
        }

        // Reached only for ids 5 to 10, each of which has a name in the table.
        Name.text = PropertyNameIndex[iPropType - 1];
    }


    /// <summary>
    /// Mirrors SetTankStaticProp but reads its row from TimeTankBaseInfo for super tanks.
    /// </summary>
    private void SetTankSuperStaticProp(int iTankType, int iPropType)
    {
        TimeTankBaseInfo BlueprintTankConfig = TimeTankBaseInfo.ReadConfigItem(iTankType);
        if (BlueprintTankConfig == null)
        {
            return;
        }

        string[] param;
        switch (iPropType)
        {
            case PROP_TYPE_ARMORFRONT:
                // Reading param[2] for back armor needs at least two commas in DefendRate,
                // otherwise the index is out of range.
                param = BlueprintTankConfig.DefendRate.Split(',');
                Value.text = string.Format("{0}%", float.Parse(param[0], CultureInfo.InvariantCulture) * 100);
                break;
            case PROP_TYPE_ARMORSIDE:
                param = BlueprintTankConfig.DefendRate.Split(',');
                Value.text = string.Format("{0}%", float.Parse(param[1], CultureInfo.InvariantCulture) * 100);
                break;
            case PROP_TYPE_ARMORBACK:
                param = BlueprintTankConfig.DefendRate.Split(',');
                Value.text = string.Format("{0}%", float.Parse(param[2], CultureInfo.InvariantCulture) * 100);
                break;
            case PROP_TYPE_VISIONATTACK:
                Value.text = string.Format("{0}%", BlueprintTankConfig.Range);
                break;
            case PROP_TYPE_BODYROTATION:
                Value.text = string.Format("{0}%", BlueprintTankConfig.RotationBody);
                break;
            case PROP_TYPE_TURRETROTATION:
                Value.text = string.Format("{0}%", BlueprintTankConfig.RotationTurret);
                break;
            default:
                return;
        }

        // The default case returns earlier, so an unknown id keeps the previous name as well as
        // the previous value.
        Name.text = PropertyNameIndex[iPropType - 1];
    }
}
