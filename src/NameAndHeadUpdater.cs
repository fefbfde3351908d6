/*
 * Sends rename and head-type requests and applies the server's replies to PlayerData, alongside
 * static helpers for name validation, random names, head images and the list of selectable head
 * types. The lazily created singleton registers its message listeners on first access, so the
 * reply handlers run only after instance has been read once. Each request shows a waiting dialog
 * that the matching reply closes. On success the new value is written into the player info; on
 * failure the error code is shown. The selectable list is built once from the head-type configs
 * and cached in a static field.
 */
using UnityEngine;
using ProtoBuf.Net;
using SelvaVik.Client;
using game_common.net_msg;
using GameCacheConfig;




public class NameAndHeadUpdater : MonoBehaviour
{
    private static NameAndHeadUpdater m_kInstance;

    private ZalveLor m_kTcpClient;

    private static BetterList<uint> m_kHeadTypeList;


    #region Singleton

    /// <summary>
    /// 实例
    /// </summary>
    public static NameAndHeadUpdater instance
    {
        get
        {
            if (m_kInstance == null)
            {
                m_kInstance = NSingleton.GetScriptSingleton<NameAndHeadUpdater>(true);
                // Initialize runs only when the instance is first fetched here, which is what
                // registers the network listeners.
                m_kInstance.Initialize();
            }

            return m_kInstance;
        }
    }

    #endregion


    /// <summary>
    /// 初始化
    /// </summary>
    public void Initialize()
    {
        m_kTcpClient = ZalveLor.instance;

        AddOrRemoveMessageListener(true);
    }

    /// <summary>
    /// 反初始化
    /// </summary>
    public void Uninitialize()
    {
        AddOrRemoveMessageListener(false);
    }

    /// <summary>
    /// 添加或删除消息监听器
    /// </summary>
    private void AddOrRemoveMessageListener(bool bVal)
    {
        m_kTcpClient.AddOrRemoveListener<MsgChangeName>(OnMsgChangeName, bVal);
        m_kTcpClient.AddOrRemoveListener<MsgChangeHeadType>(OnMsgChangeHeadType, bVal);
    }

    /// <summary>
    /// Orders head types by config Level, then ShowOrder, then by id; a type with a config sorts
    /// before one without. Example: level 1 with order 2 precedes level 1 with order 5, which
    /// precedes any level 2 entry.
    /// </summary>
    private static int ShowCompFunc(uint left, uint right)
    {
        HeadTypeConfig leftConf = HeadTypeConfig.ReadConfigItem((int)left);
        HeadTypeConfig rightConf = HeadTypeConfig.ReadConfigItem((int)right);

        if (leftConf != null && rightConf == null)
        {
            return -1;
        }
        else if (leftConf == null && rightConf != null)
        {
            return 1;
        }

        if (leftConf.Level < rightConf.Level)
        {
            return -1;
        }
        else if (leftConf.Level > rightConf.Level)
        {
            return 1;
        }

        if (leftConf.ShowOrder < rightConf.ShowOrder)
        {
            return -1;
        }
        else if (leftConf.ShowOrder > rightConf.ShowOrder)
        {
            return 1;
        }

        return left.CompareTo(right);
    }

    public static BetterList<uint> GetSelectableHeadType()
    {
        // Scans config indices 0 to Size-1 and keeps those with a config and a positive Display
        // value; the index itself is used as the head type.
        if (m_kHeadTypeList == null)
        {
            m_kHeadTypeList = new BetterList<uint>();

            for (int i = 0; i < HeadTypeConfig.Size; ++i)
            {
                HeadTypeConfig conf = HeadTypeConfig.ReadConfigItem(i);
                if (conf == null)
                {
                    continue;
                }

                if (conf.Display <= 0)
                {
                    continue;
                }

                m_kHeadTypeList.Add((uint)i);
            }

            m_kHeadTypeList.Sort(ShowCompFunc);
        }

        return m_kHeadTypeList;
    }

    public static bool IsNameValid(string strName)
    {
        // The pattern is anchored only at the start, so Replace removes one leading run of 2 to 8
        // allowed characters, and the name is valid only if nothing remains. Example: "ab" is
        // valid; "a" is left and fails; a 10-character name leaves 2 characters and fails.
        System.Text.RegularExpressions.Regex reg = new System.Text.RegularExpressions.Regex(@"^[\u4e00-\u9fa5a\w]{2,8}");// 正则表达式

        string strNewName = reg.Replace(strName, string.Empty);
        return strNewName.Length == 0;
    }

    public static string RandomName(uint iHeadType)
    {
        int iGender = 0;

        HeadTypeConfig conf = HeadTypeConfig.ReadConfigItem((int)iHeadType);
        if (conf != null)
        {
            iGender = conf.Gender;
        }

        // Gender 0, which is also used when the head type has no config, builds
        // First+Middle+Middle; any other gender builds First+Last+Last.
        if (iGender == 0)
        {
            return NameSelector.instance.Get("First") + NameSelector.instance.Get("Middle") + NameSelector.instance.Get("Middle");
        }

        return NameSelector.instance.Get("First") + NameSelector.instance.Get("Last") + NameSelector.instance.Get("Last");
    }

    public static string GetImageByHeadType(uint iHeadType)
    {
        HeadTypeConfig conf = HeadTypeConfig.ReadConfigItem((int)iHeadType);
        if (conf == null)
        {
            // Without a config the path is built from the id, e.g. 7 gives Icon/HeadIcon7.
            return string.Format("Icon/HeadIcon{0}", iHeadType);
        }

        return conf.Image;
    }

    /// <summary>
    /// 改名
    /// </summary>
    public void ChangeName(string strName)
    {
        // Symbols are stripped before validation, so the text sent can differ from what the input
        // showed; an invalid result is dropped without any message.
        strName = NGUIText.StripSymbols(strName);
        if (!IsNameValid(strName))
        {
            return;
        }

        // The waiting dialog is closed by OnMsgChangeName when the reply arrives.
        Dialog.ShowWaiting(string.Empty, 10.0f);

        MsgChangeName kGameMsg = new MsgChangeName();
        kGameMsg.newname = strName;
        m_kTcpClient.SendMsg(kGameMsg);
    }

    /// <summary>
    /// 改头像
    /// </summary>
    public void ChangeHeadType(uint iHeadType)
    {
        Dialog.ShowWaiting(string.Empty, 10.0f);

        MsgChangeHeadType kGameMsg = new MsgChangeHeadType();
        kGameMsg.headtype = iHeadType;
        m_kTcpClient.SendMsg(kGameMsg);
    }

    private void OnMsgChangeName(Msg msg, MsgRouter target)
    {
        Dialog.CloseWaiting();

        MsgChangeName kGameMsg = msg as MsgChangeName;
        if (kGameMsg == null)
        {
            return;
        }

        if (kGameMsg.result == 0)
        {
            PlayerData.instance.playerInfo.name = kGameMsg.newname;
            // Sets the New_Free_Name flag in local data after a successful rename.
            LocalData.instance.SetBoolValue("New_Free_Name",true);
        }
        else
        {
            Dialog.AlertServerErrorCode(kGameMsg.result);
        }
    }

    private void OnMsgChangeHeadType(Msg msg, MsgRouter target)
    {
        Dialog.CloseWaiting();

        MsgChangeHeadType kGameMsg = msg as MsgChangeHeadType;
        if (kGameMsg == null)
        {
            return;
        }

        // The stored head type comes from the reply, not from the value that was sent.
        if (kGameMsg.result == 0)
        {
            // 修改成功
            PlayerData.instance.playerInfo.headtype = kGameMsg.headtype;
        }
        else
        {
            Dialog.AlertServerErrorCode(kGameMsg.result);
        }
    }
}
