/*
 * Static link between the tank screens and the server. Request methods show a waiting dialog and
 * send a message through the shared ZalveLor client. The registered reply handlers close that
 * dialog, drop replies of the wrong type or with a non-empty reason, update TankManager and
 * related managers where needed, then fire a Notice event. Initialize must run before any request,
 * because it captures the client and registers every handler; Uninitialize removes them and lets a
 * later Initialize register again. The unlock-progress handler recomputes each tank's lock state
 * from config tables and server progress lists.
 */
using UnityEngine;
using System.Collections.Generic;

using SelvaVik.Client;
using game_common.net_msg;

public class TankUpdater : MonoBehaviour {
  /// <summary>
  /// Guards Initialize so handlers are registered only once until Uninitialize resets it.
  /// </summary>
  static private bool bInit = false;
  /// <summary>
  /// Stays null until Initialize runs; every request method sends through it.
  /// </summary>
  static private SelvaVik.Client.ZalveLor m_kTcpClient;


  static public void Initialize() {
    if (bInit == false) {
      m_kTcpClient = ZalveLor.instance;
      AddOrRemoveMessageListener(true);
      bInit = true;
    }
  }

  /// <summary>
  /// Removes the handlers that Initialize added and clears the guard, so the next Initialize
  /// registers them again; the captured client is kept.
  /// </summary>
  static public void Uninitialize() {
    AddOrRemoveMessageListener(false);
    bInit = false;
  }

  /// <summary>
  /// One list serves both adding (true) and removing (false), so a message type added here is
  /// registered and unregistered together.
  /// </summary>
  static private void AddOrRemoveMessageListener(bool bVal) {
    m_kTcpClient.AddOrRemoveListener<MsgUpdateTankInfo>(OnResponseUpdateTankInfo, bVal);
    m_kTcpClient.AddOrRemoveListener<MsgUpdateBlueprintInfo>(OnResponseUpdateBlueprintInfo, bVal);

    m_kTcpClient.AddOrRemoveListener<MsgUnlockBlueprint>(OnResponseUnlockBlueprint, bVal);
    m_kTcpClient.AddOrRemoveListener<MsgMakeTank>(OnResponseMakeTank, bVal);
    m_kTcpClient.AddOrRemoveListener<MsgTankTempData>(OnResponseTankTempData, bVal);
    m_kTcpClient.AddOrRemoveListener<MsgEquipTank>(OnResponseEquipTank, bVal);
    m_kTcpClient.AddOrRemoveListener<MsgSellTank>(OnResponseSellTank, bVal);
    m_kTcpClient.AddOrRemoveListener<MsgRefreshTankAttribute>(OnResponseRefreshTankAttribute, bVal);
    m_kTcpClient.AddOrRemoveListener<MsgPutTankToLibrary>(OnResponsePutTankToLibrary, bVal);
    m_kTcpClient.AddOrRemoveListener<MsgAddTankLibraryNum>(OnResponseAddTankLibraryNum, bVal);

    m_kTcpClient.AddOrRemoveListener<MsgBuyTank>(OnResponseBuyTank, bVal);
    m_kTcpClient.AddOrRemoveListener<MsgBuyTankSuper>(OnResponseBuyTankSuper, bVal);

    m_kTcpClient.AddOrRemoveListener<MsgBuyCoating>(OnResponseBuyCoating, bVal);
    m_kTcpClient.AddOrRemoveListener<MsgEquipCoating>(OnResponseEquipCoating, bVal);
    m_kTcpClient.AddOrRemoveListener<MsgBuySign>(OnResponseBuySign, bVal);
    m_kTcpClient.AddOrRemoveListener<MsgEquipSign>(OnResponseEquipSign, bVal);

    m_kTcpClient.AddOrRemoveListener<MsgBlueprintProgress>(OnUpdateTankUnlockInfo, bVal);
    m_kTcpClient.AddOrRemoveListener<MsgUpBlueprintQuality>(OnResponseUpBlueprintQuality, bVal);
  }



  // 更新坦克信息
  static public void UpdateTankInfo(int iTankType = -1) {
    // The type, -1 by default, is sent to the server; OnResponseUpdateTankInfo passes the reply's
    // type on to its Notice.
    Dialog.ShowWaiting(string.Empty, 10f);
    MsgUpdateTankInfo objUpdateTankInfo = new MsgUpdateTankInfo();
    objUpdateTankInfo.type = iTankType;
    m_kTcpClient.SendMsg(objUpdateTankInfo);
  }



  // 更新坦克图纸信息
  static public void UpdateBlueprintInfo(int iTankType = -1) {
    // Same pattern for blueprints: the type, -1 by default, goes out, and the reply's type is
    // forwarded in OnResponseUpdateBlueprintInfo.
    Dialog.ShowWaiting(string.Empty, 10f);
    MsgUpdateBlueprintInfo objUpdateBlueprintInfo = new MsgUpdateBlueprintInfo();
    objUpdateBlueprintInfo.type = iTankType;
    m_kTcpClient.SendMsg(objUpdateBlueprintInfo);
  }

  static public void UnlockBlueprint() {
  }
  
  // 装备坦克
  static public void EquipTank(int iTankType) {
    // 已到期，不可装备
    Tank objTankInvalid = TankManager.instance.GetTankByType(iTankType);
    // An unknown type returns silently. A known tank whose HadTank is false shows the expired
    // alert instead, so no request is sent and no waiting dialog opens.
    if (objTankInvalid == null) {
      return;
    }
    if (objTankInvalid.HadTank == false) {
      Dialog.Alert(StringUtil.BATTLING_TANK_EXPIRED);
      return;
    }

    Dialog.ShowWaiting(string.Empty, 10f);
    MsgEquipTank objEquipTank = new MsgEquipTank();
    objEquipTank.type = iTankType;
    m_kTcpClient.SendMsg(objEquipTank);
  }

  // 购买坦克涂装
  static public void BuyCoating(int iTankType, int iCoatType) {
    Dialog.ShowWaiting(string.Empty, 10f);
    MsgBuyCoating objBuyCoating = new MsgBuyCoating();
    objBuyCoating.type = iCoatType;
    m_kTcpClient.SendMsg(objBuyCoating);
  }

  // 装备坦克涂装
  static public void EquipCoating(int iTankType, int iCoatType) {
    Dialog.ShowWaiting(string.Empty, 10f);
    MsgEquipCoating objEquipCoating = new MsgEquipCoating();
    objEquipCoating.type = iCoatType;
    m_kTcpClient.SendMsg(objEquipCoating);
  }

  // 更新坦克解锁信息
  static public void UpdateTankUnlockInfo() {
    // The progress request carries no fields; OnUpdateTankUnlockInfo handles the reply.
    Dialog.ShowWaiting(string.Empty, 10f);
    MsgBlueprintProgress objMsgBlueprintProgress = new MsgBlueprintProgress();
    m_kTcpClient.SendMsg(objMsgBlueprintProgress);
  }


  static private void DebugShowMessage(string context) {
    
  }


  /// <summary>
  /// The dialog is closed before the type check, so even a reply of another type dismisses it.
  /// </summary>
  static private void OnResponseUpdateTankInfo(ProtoBuf.Net.Msg msg, ProtoBuf.Net.MsgRouter target) {
    Dialog.CloseWaiting();

    MsgUpdateTankInfo objTankInfo = msg as MsgUpdateTankInfo;
    if (objTankInfo == null) {
      return;
    }

    TankManager objTankManager = TankManager.instance;
    // Both the normal and super tank lists are merged into TankManager before anything below reads
    // tank data.
    objTankManager.UpdateTankData(objTankInfo.tankdata);
    objTankManager.UpdateTankData(objTankInfo.tanksuperdata);

    int iCurTankType = objTankInfo.curtanktype;
    // Only a change of current tank fires the model-load event, with false, and stores the new
    // type. For example, local 5 and server 7 loads model 7 and sets 7; equal values skip both
    // steps.
    if (objTankManager.BattlingTankType != iCurTankType) {
      Notice.OnLoadTankModalByType.Fire(iCurTankType, false);
      objTankManager.BattlingTankType = iCurTankType;
		}
    
    // Runs after both lists are merged. The garage managers then receive array copies of the same
    // lists, and the Notice carries the reply's type so listeners can match it to their request.
    TIPLogicManager.instance.UpdateTankInfo();

    // 车库刷新
    GarageManager.instance.UpdateGaragesInfo(objTankInfo.tankdata.ToArray());
    GarageSuperManager.instance.UpdateGaragesInfo(objTankInfo.tanksuperdata.ToArray());
    Notice.OnResponseUpdateTankInfo.Fire(objTankInfo.type);
  }


  static private void OnResponseUpdateBlueprintInfo(ProtoBuf.Net.Msg msg, ProtoBuf.Net.MsgRouter target) {
    Dialog.CloseWaiting();

    MsgUpdateBlueprintInfo objBlueprintInfo = msg as MsgUpdateBlueprintInfo;
    // An empty blueprint list is treated like a bad reply: nothing is updated and no Notice fires,
    // though the dialog is already closed.
    if (objBlueprintInfo == null || objBlueprintInfo.blueprintdata.Count == 0) {
      return;
    }

    TankManager.instance.UpdateTankBlueprintInfo(objBlueprintInfo.blueprintdata);
    TIPLogicManager.instance.UpdateBlueprintInfo();

    Notice.OnResponseUpdateBlueprintInfo.Fire(objBlueprintInfo.type);
  }


  static private void OnResponseUnlockBlueprint(ProtoBuf.Net.Msg msg, ProtoBuf.Net.MsgRouter target) {
    Dialog.CloseWaiting();

    MsgUnlockBlueprint objUnlockBlueprint = msg as MsgUnlockBlueprint;
    if (objUnlockBlueprint == null) {
      return;
    }

    // A non-empty reason marks a failed action: it goes to DebugShowMessage and no Notice fires,
    // so listeners hear only about successes. The action handlers below repeat this pattern.
    if (!string.IsNullOrEmpty(objUnlockBlueprint.reason)) {
      DebugShowMessage(objUnlockBlueprint.reason);
      return;
    }

    Notice.OnResponseUnlockBlueprint.Fire();
  }

  static private void OnResponseMakeTank(ProtoBuf.Net.Msg msg, ProtoBuf.Net.MsgRouter target) {
    Dialog.CloseWaiting();

    MsgMakeTank objMakeTank = msg as MsgMakeTank;
    if (objMakeTank == null) {
      return;
    }

    if (!string.IsNullOrEmpty(objMakeTank.reason)) {
      DebugShowMessage(objMakeTank.reason);
      return;
    }
    
    Notice.OnResponseMakeTank.Fire();
  }



  static private void OnResponseTankTempData(ProtoBuf.Net.Msg msg, ProtoBuf.Net.MsgRouter target) {
    Dialog.CloseWaiting();

    MsgTankTempData objTankTempData = msg as MsgTankTempData;
    if (objTankTempData == null) {
      return;
    }

    // No reason check here, so any reply of the right type fires the Notice.
    Notice.OnResponseTankTempData.Fire();
  }


  static private void OnResponseBuyTank(ProtoBuf.Net.Msg msg, ProtoBuf.Net.MsgRouter target) {
    Dialog.CloseWaiting();

    MsgBuyTank objMsg = msg as MsgBuyTank;
    if (objMsg == null) {
      return;
    }
    
    if (!string.IsNullOrEmpty(objMsg.reason)) {
      DebugShowMessage(objMsg.reason);
      return;
    }

    // Forwards the tank type from the reply, not the one the client asked for.
    Notice.OnResponseBuyTank.Fire(objMsg.type);
  }

  static private void OnResponseBuyTankSuper(ProtoBuf.Net.Msg msg, ProtoBuf.Net.MsgRouter target) {
    Dialog.CloseWaiting();

    MsgBuyTankSuper objMsg = msg as MsgBuyTankSuper;
    if (objMsg == null) {
      return;
    }

    if (!string.IsNullOrEmpty(objMsg.reason)) {
      DebugShowMessage(objMsg.reason);
      return;
    }
    
    // Like OnResponseBuyTank, passes the reply's type to the Notice.
    Notice.OnResponseBuyTankSuper.Fire(objMsg.type);
  }


  /// <summary>
  /// Closes the dialog opened by EquipTank. BattlingTankType is not changed here; it changes only
  /// when OnResponseUpdateTankInfo sees a different current tank.
  /// </summary>
  static private void OnResponseEquipTank(ProtoBuf.Net.Msg msg, ProtoBuf.Net.MsgRouter target) {
    Dialog.CloseWaiting();
    
    MsgEquipTank objEquipTank = msg as MsgEquipTank;
    if (objEquipTank == null) {
      return;
    }

    if (!string.IsNullOrEmpty(objEquipTank.reason)) {
      DebugShowMessage(objEquipTank.reason);
      return;
		}

    Notice.OnResponseEquipTank.Fire();
  }

  static private void OnResponseSellTank(ProtoBuf.Net.Msg msg, ProtoBuf.Net.MsgRouter target) {
    Dialog.CloseWaiting();

    MsgSellTank objMsgSellTank = msg as MsgSellTank;
    if (objMsgSellTank == null) {
      return;
    }

    if (!string.IsNullOrEmpty(objMsgSellTank.reason)) {
      DebugShowMessage(objMsgSellTank.reason);
      return;
    }

    Notice.OnResponseSellTank.Fire();
  }

  static private void OnResponseRefreshTankAttribute(ProtoBuf.Net.Msg msg, ProtoBuf.Net.MsgRouter target) {
    Dialog.CloseWaiting();

    MsgRefreshTankAttribute objMsgRefreshTankAttribute = msg as MsgRefreshTankAttribute;
    if (objMsgRefreshTankAttribute == null) {
      return;
    }

    if (!string.IsNullOrEmpty(objMsgRefreshTankAttribute.reason)) {
      DebugShowMessage(objMsgRefreshTankAttribute.reason);
      return;
    }

    Notice.OnResponseRefreshTankAttribute.Fire();
  }

  static private void OnResponsePutTankToLibrary(ProtoBuf.Net.Msg msg, ProtoBuf.Net.MsgRouter target) {
    Dialog.CloseWaiting();

    MsgPutTankToLibrary objMsgPutTankToLibrary = msg as MsgPutTankToLibrary;
    if (objMsgPutTankToLibrary == null) {
      return;
    }

    if (!string.IsNullOrEmpty(objMsgPutTankToLibrary.reason)) {
      DebugShowMessage(objMsgPutTankToLibrary.reason);
      return;
    }

    Notice.OnResponsePutTankToLibrary.Fire();
  }
  
  static private void OnResponseAddTankLibraryNum(ProtoBuf.Net.Msg msg, ProtoBuf.Net.MsgRouter target) {
    Dialog.CloseWaiting();

    MsgAddTankLibraryNum objMsgAddTankLibraryNum = msg as MsgAddTankLibraryNum;
    if (objMsgAddTankLibraryNum == null) {
      return;
    }

    if (!string.IsNullOrEmpty(objMsgAddTankLibraryNum.reason)) {
      DebugShowMessage(objMsgAddTankLibraryNum.reason);
      return;
    }

    Notice.OnResponseAddTankLibraryNum.Fire();
  }
  
  
  
  /// <summary>
  /// The Notice carries no coat type, unlike the tank purchase replies.
  /// </summary>
  static private void OnResponseBuyCoating(ProtoBuf.Net.Msg msg, ProtoBuf.Net.MsgRouter target) {
    Dialog.CloseWaiting();

    MsgBuyCoating objMsgBuyCoating = msg as MsgBuyCoating;
    if (objMsgBuyCoating == null) {
      return;
    }

    if (!string.IsNullOrEmpty(objMsgBuyCoating.reason)) {
      DebugShowMessage(objMsgBuyCoating.reason);
      return;
    }

    Notice.OnResponseBuyCoating.Fire();
  }

  static private void OnResponseEquipCoating(ProtoBuf.Net.Msg msg, ProtoBuf.Net.MsgRouter target) {
    Dialog.CloseWaiting();
    
    MsgEquipCoating objMsgEquipCoating = msg as MsgEquipCoating;
    if (objMsgEquipCoating == null) {
      return;
    }

    if (!string.IsNullOrEmpty(objMsgEquipCoating.reason)) {
      DebugShowMessage(objMsgEquipCoating.reason);
      return;
    }

    Notice.OnResponseEquipCoating.Fire();
  }

  static private void OnResponseBuySign(ProtoBuf.Net.Msg msg, ProtoBuf.Net.MsgRouter target) {
    Dialog.CloseWaiting();

    MsgBuySign objMsg = msg as MsgBuySign;
    if (objMsg == null) {
      return;
    }

    if (!string.IsNullOrEmpty(objMsg.reason)) {
      DebugShowMessage(objMsg.reason);
      return;
    }

    Notice.OnResponseBuySign.Fire();
  }

  static private void OnResponseEquipSign(ProtoBuf.Net.Msg msg, ProtoBuf.Net.MsgRouter target) {
    Dialog.CloseWaiting();
    
    MsgEquipSign objEquipSign = msg as MsgEquipSign;
    if (objEquipSign == null) {
      return;
    }

    if (!string.IsNullOrEmpty(objEquipSign.reason)) {
      DebugShowMessage(objEquipSign.reason);
      return;
		}

    Notice.OnResponseEquipSign.Fire();
  }


  static private void OnUpdateTankUnlockInfo(ProtoBuf.Net.Msg msg, ProtoBuf.Net.MsgRouter target) {
    Dialog.CloseWaiting();

    MsgBlueprintProgress objMsgBlueprintProgress = msg as MsgBlueprintProgress;
    if (objMsgBlueprintProgress == null) {
      return;
    }

    // progress_data is indexed by an unlock condition type and unlock_tank by tank type; both are
    // bounds-checked below before they are read.
    List<int> progress_data = objMsgBlueprintProgress.progress_data;
    List<int> unlock_tank = objMsgBlueprintProgress.unlock_tank;

    BetterList<Tank> validTanks = TankManager.instance.GetTanks(false, -1);
		foreach (Tank tank in validTanks) {
      int iTankType = tank.TankType;
      bool isSuper = TankManager.instance.IsTankSuper(iTankType);
      
      // Super tanks take their unlock config id from the time-limited table, other tanks from the
      // blueprint table. A tank missing from its table is skipped and keeps its previous flags.
      int iUnlockType = 0;
      if (isSuper) {
        TimeTankBaseInfo superBaseInfo = TimeTankBaseInfo.ReadConfigItem(iTankType);
        if (superBaseInfo == null) {
          continue;
        }
        iUnlockType = superBaseInfo.Unlock;
      }
      else {
        BlueprintTankBaseInfo nomarlBaseInfo = BlueprintTankBaseInfo.ReadConfigItem(iTankType);
        if (nomarlBaseInfo == null) {
          continue;
        }
        iUnlockType = nomarlBaseInfo.Unlock;
      }

      BlueprintUnLockConfig blueprintUnLockConfig = BlueprintUnLockConfig.ReadConfigItem(iUnlockType);
      // With no unlock config, only a super tank whose Unlock is 0 is fully unlocked. Every other
      // case, including a normal tank with Unlock 0, is locked with progress reset to 0.
      if (blueprintUnLockConfig == null) {
        if (iUnlockType == 0 && isSuper != false) {
          tank.IsDataLocked = false;
          tank.IsLocked = false;
        }
        else {
          tank.IsDataLocked = true;
          tank.IsLocked = true;
          tank.LockProgress = 0;
        }
      }
      else {
        // Progress is copied only when the server list covers ConType; otherwise the tank keeps
        // its earlier LockProgress. For example, ConType 2 with three entries reads
        // progress_data[2].
        if (blueprintUnLockConfig.ConType < progress_data.Count) {
          tank.LockProgress = progress_data[blueprintUnLockConfig.ConType];
        }
        

        // A super tank unlocks when progress reaches ConNum: progress 5 with ConNum 5 gives
        // unlocked. A normal tank uses the server's per-type flag, where 0 or a type past the list
        // end means locked. IsLocked is left unchanged in this branch.
        if (isSuper) {
          tank.IsDataLocked = tank.LockProgress < blueprintUnLockConfig.ConNum;
        }
        else {
          if (iTankType < unlock_tank.Count) {
            tank.IsDataLocked = unlock_tank[iTankType] == 0;
          } else {
            tank.IsDataLocked = true;
          }
        }
      }
    }

    // Fires once, after every tank in the list has been processed.
    Notice.OnUpdateTankUnlockInfo.Fire();
  }
  
  
  /// <summary>
  /// Follows the same reason check as the other action replies before firing its Notice.
  /// </summary>
  static private void OnResponseUpBlueprintQuality(ProtoBuf.Net.Msg msg, ProtoBuf.Net.MsgRouter target) {
    Dialog.CloseWaiting();

    MsgUpBlueprintQuality objMsgUpBlueprintQuality = msg as MsgUpBlueprintQuality;
    if (objMsgUpBlueprintQuality == null) {
      return;
    }

    if (!string.IsNullOrEmpty(objMsgUpBlueprintQuality.reason)) {
      DebugShowMessage(objMsgUpBlueprintQuality.reason);
      return;
    }

    Notice.OnResponseUpBlueprintQuality.Fire();
  }
}
