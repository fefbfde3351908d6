/*
 * Wraps one tank part. It copies the server's PartData level, cost type and owning tank type into
 * public fields, and looks up a display name from PART_NAME by part type. It also holds static
 * position and rotation tables with six entries each. PaeseEffectValue is called from both the
 * constructor and UpdateData. It selects a per-part config table by Type and a field named from
 * Level, and its parse step fills EffectValue.
 */
using game_common.net_msg;
using System.Reflection;
using UnityEngine;

/// <summary>
/// 分配和构造 部件类
/// </summary>
public class Part : BaseObject
{
    /// <summary>
    /// Indexed by part type, with index 0 empty. The constructor therefore accepts types 0 to 5; a
    /// larger type throws IndexOutOfRangeException.
    /// </summary>
    public static string[] PART_NAME = { string.Empty, "炮管", "装甲", "引擎", "炮塔", "履带" };
    /// <summary>
    /// Six fixed vectors, the same count as PART_NAME; ROTATION below has six as well.
    /// </summary>
    public static Vector3[] POSITION = { 
                                           new Vector3(4.8f, 6.0f, 6.0f),
                                           new Vector3(5.5f, 5.0f, -0.5f),
                                           new Vector3(-5.1f, 4.0f, 3.2f),
                                           new Vector3(-3f, 4.0f, -6.0f),
                                           new Vector3(-0.5f, 8.4f, -0.5f),
                                           new Vector3(4.35f, 5.25f, 4.5f) };

    public static Vector3[] ROTATION = {
                                           new Vector3(35f, -135f, 0f),
                                           new Vector3(30f, -70f, 0f),
                                           new Vector3(30f, 123f, -6f),
                                           new Vector3(30f, 35f, 0f),
                                           new Vector3(90f, 110f, 0f),
                                           new Vector3(36f, -115f, 15f) };

    private PartData mNetData;

	/// <summary>
	/// 1、炮塔 2、炮管 3、装甲 4、引擎 5、履带
	/// </summary>
	public int Type;
    public string Name;
	public int Level;
	public int CostType;
    public int TankType;

    public StrenthValue[] EffectValue;

    public Part(PartData data, int type)
	{
		mNetData = data;
        // A null PartData leaves Level, CostType and TankType at 0.
        if (data != null)
        {
            Level = data.Level;
            CostType = data.CostType;
            TankType = data.TankType;
        }
        PaeseEffectValue();
		Type = type;
        if (type > 0)
            Name = PART_NAME[type];
        else
            Name = string.Empty;
    }

    public void UpdateData(PartData data)
    {
        mNetData = data;

		if (data != null)
		{
			// Unlike the constructor, UpdateData takes Type from the data instead of a parameter,
			// and it does not refresh Name.
			Type = data.Type;
			Level = data.Level;
			CostType = data.CostType;
			TankType = data.TankType;
		}
        PaeseEffectValue();
    }

    protected void PaeseEffectValue()
    {
        Tank mTank = null;
        if (mTank == null)
            return;

        // Levels are bucketed in steps of five. Levels 0 to 4 give index 1, and Level 12 gives
        // 12/5+1 = 3, so field P3 is read.
        int index = Level / 5 + 1;

        BaseConfig mainConfig = null;
        FieldInfo fileInfo = null;
        int tankType = mTank.TankType;
        // Each case reads the row for the tank type from its own table. If the row exists, it
        // looks up that table's public field named P plus the index by reflection. A Type outside
        // 1 to 5 leaves both null, so nothing is parsed.
        switch (Type)
        {
            case 1://炮塔
                mainConfig = EqPaoTa.ReadConfigItem(tankType);
                if (mainConfig != null)
                     fileInfo = typeof(EqPaoTa).GetField("P" + index);
                break;
            case 2://炮管
                mainConfig = EqPaoGuan.ReadConfigItem(tankType);
                if (mainConfig != null)
                    fileInfo = typeof(EqPaoGuan).GetField("P" + index);
                break;
            case 3://装甲
                mainConfig = EqZhuangJia.ReadConfigItem(tankType);
                if (mainConfig != null)
                    fileInfo = typeof(EqZhuangJia).GetField("P" + index);
                break;
            case 4://引擎
                mainConfig = EqYinXing.ReadConfigItem(tankType);
                if (mainConfig != null)
                    fileInfo = typeof(EqYinXing).GetField("P" + index);
                break;
            case 5://履带
                mainConfig = EqLvDai.ReadConfigItem(tankType);
                if (mainConfig != null)
                    fileInfo = typeof(EqLvDai).GetField("P" + index);
                break;
        }
        if (fileInfo != null && mainConfig != null)
        {
            // The field value is split on semicolons, and the pieces are parsed together by
            // StrenthValue.Parse.
            string effect = fileInfo.GetValue(mainConfig).ToString();
            string[] values = effect.Split(';');
            EffectValue = StrenthValue.Parse(values);
        }
    }
}
