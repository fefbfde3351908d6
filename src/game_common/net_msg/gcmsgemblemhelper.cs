/*
 * Pairs of static Copy and Merge methods move field values from one message instance into another
 * of the same type. Copy assigns every field unconditionally, so afterwards dest matches src field
 * by field. Merge assigns a scalar only when the src value is not the type default (0 for ints,
 * String.Empty for strings), so unset src fields leave dest untouched. Repeated fields are the
 * exception: both methods always clear them and refill them from src. The list copiers build fresh
 * element objects through TankDataHelper and TankBlueprintDataHelper, so dest's lists hold new
 * instances rather than src's own elements.
 */
using System;
using ProtoBuf;
using ProtoBuf.Net;
using game_common.net_msg;

namespace game_common.net_msg {
	/// <summary>
	/// Each helper class below follows this same Copy/Merge pattern; only the set of fields touched
	/// differs.
	/// </summary>
	public class MsgQuickStrengthHelper {
		/// <summary>
		/// Overwrites all five fields, zero or empty values included; for example, src.price 0 sets
		/// dest.price to 0 even if dest held 120.
		/// </summary>
		public static void Copy(MsgQuickStrength dest, MsgQuickStrength src) {
			dest.type = src.type;
			dest.strengtype = src.strengtype;
			dest.price = src.price;
			dest.ret = src.ret;
			dest.reason = src.reason;
		}

		/// <summary>
		/// Layers src over dest: with dest.ret 5 and src.ret 0, ret stays 5, while src.ret 3
		/// replaces it. A zero in src can therefore never reset a dest field; only Copy can.
		/// </summary>
		public static void Merge(MsgQuickStrength dest, MsgQuickStrength src) {
			if (src.type != default(int)) { dest.type = src.type; }
			if (src.strengtype != default(int)) { dest.strengtype = src.strengtype; }
			if (src.price != default(int)) { dest.price = src.price; }
			if (src.ret != default(int)) { dest.ret = src.ret; }
			// The string is compared by value against String.Empty, so any non-empty reason
			// replaces dest's. A null src.reason is not equal to String.Empty and is assigned as
			// well.
			if (src.reason != String.Empty) { dest.reason = src.reason; }
		}
	}	
	public class MsgBuyCoatingHelper {
		public static void Copy(MsgBuyCoating dest, MsgBuyCoating src) {
			dest.type = src.type;
			dest.ret = src.ret;
			dest.reason = src.reason;
		}

		public static void Merge(MsgBuyCoating dest, MsgBuyCoating src) {
			if (src.type != default(int)) { dest.type = src.type; }
			if (src.ret != default(int)) { dest.ret = src.ret; }
			if (src.reason != String.Empty) { dest.reason = src.reason; }
		}
	}	
	public class MsgEquipCoatingHelper {
		public static void Copy(MsgEquipCoating dest, MsgEquipCoating src) {
			dest.type = src.type;
			dest.ret = src.ret;
			dest.reason = src.reason;
		}

		public static void Merge(MsgEquipCoating dest, MsgEquipCoating src) {
			if (src.type != default(int)) { dest.type = src.type; }
			if (src.ret != default(int)) { dest.ret = src.ret; }
			if (src.reason != String.Empty) { dest.reason = src.reason; }
		}
	}	
	public class MsgBuySignHelper {
		public static void Copy(MsgBuySign dest, MsgBuySign src) {
			dest.type = src.type;
			dest.ret = src.ret;
			dest.reason = src.reason;
		}

		public static void Merge(MsgBuySign dest, MsgBuySign src) {
			if (src.type != default(int)) { dest.type = src.type; }
			if (src.ret != default(int)) { dest.ret = src.ret; }
			if (src.reason != String.Empty) { dest.reason = src.reason; }
		}
	}	
	public class MsgEquipSignHelper {
		public static void Copy(MsgEquipSign dest, MsgEquipSign src) {
			dest.type = src.type;
			dest.ret = src.ret;
			dest.reason = src.reason;
		}

		public static void Merge(MsgEquipSign dest, MsgEquipSign src) {
			if (src.type != default(int)) { dest.type = src.type; }
			if (src.ret != default(int)) { dest.ret = src.ret; }
			if (src.reason != String.Empty) { dest.reason = src.reason; }
		}
	}	
	public class MsgExchangeCoinHelper {
		public static void Copy(MsgExchangeCoin dest, MsgExchangeCoin src) {
			dest.type = src.type;
			dest.ret = src.ret;
			dest.reason = src.reason;
		}

		public static void Merge(MsgExchangeCoin dest, MsgExchangeCoin src) {
			if (src.type != default(int)) { dest.type = src.type; }
			if (src.ret != default(int)) { dest.ret = src.ret; }
			if (src.reason != String.Empty) { dest.reason = src.reason; }
		}
	}	
	public class MsgExchangeCodeHelper {
		/// <summary>
		/// Copies the code string, the ret status, the three int amounts and the extend string
		/// exactly as they are.
		/// </summary>
		public static void Copy(MsgExchangeCode dest, MsgExchangeCode src) {
			dest.code = src.code;
			dest.ret = src.ret;
			dest.gold = src.gold;
			dest.coin = src.coin;
			dest.score = src.score;
			dest.extend = src.extend;
		}

		/// <summary>
		/// Both code and extend are skipped when empty, so a merge that carries only amounts keeps
		/// dest's existing code and extend strings.
		/// </summary>
		public static void Merge(MsgExchangeCode dest, MsgExchangeCode src) {
			if (src.code != String.Empty) { dest.code = src.code; }
			if (src.ret != default(int)) { dest.ret = src.ret; }
			if (src.gold != default(int)) { dest.gold = src.gold; }
			if (src.coin != default(int)) { dest.coin = src.coin; }
			if (src.score != default(int)) { dest.score = src.score; }
			if (src.extend != String.Empty) { dest.extend = src.extend; }
		}
	}	
	public class MsgUpdateBlueprintInfoHelper {
		public static void Copy(MsgUpdateBlueprintInfo dest, MsgUpdateBlueprintInfo src) {
			dest.type = src.type;
			// The list is emptied first, so dest holds exactly src's entries afterwards instead of
			// having them appended to what it had.
			dest.blueprintdata.Clear();
			foreach (TankBlueprintData temp in src.blueprintdata){
				// A new TankBlueprintData is created for each element and filled by
				// TankBlueprintDataHelper.Copy, so dest's list does not share element objects with
				// src.
				TankBlueprintData tempData = new TankBlueprintData();
				TankBlueprintDataHelper.Copy(tempData, temp);
				dest.blueprintdata.Add(tempData);
			}
		}

		public static void Merge(MsgUpdateBlueprintInfo dest, MsgUpdateBlueprintInfo src) {
			if (src.type != default(int)) { dest.type = src.type; }
			// Unlike the scalar field, the list is not merged but cleared and rebuilt. An empty
			// src list therefore empties dest: a dest with 3 blueprints and a src with 0 ends with
			// 0.
			dest.blueprintdata.Clear();
			foreach (TankBlueprintData temp in src.blueprintdata){
				TankBlueprintData tempData = new TankBlueprintData();
				TankBlueprintDataHelper.Copy(tempData, temp);
				dest.blueprintdata.Add(tempData);
			}
		}
	}	
	public class MsgUnlockBlueprintHelper {
		public static void Copy(MsgUnlockBlueprint dest, MsgUnlockBlueprint src) {
			dest.type = src.type;
			dest.ret = src.ret;
			dest.reason = src.reason;
			dest.action = src.action;
		}

		/// <summary>
		/// Each field is tested on its own, so a src that sets only action changes only action in
		/// dest.
		/// </summary>
		public static void Merge(MsgUnlockBlueprint dest, MsgUnlockBlueprint src) {
			if (src.type != default(int)) { dest.type = src.type; }
			if (src.ret != default(int)) { dest.ret = src.ret; }
			if (src.reason != String.Empty) { dest.reason = src.reason; }
			if (src.action != default(int)) { dest.action = src.action; }
		}
	}	
	public class MsgMakeTankHelper {
		public static void Copy(MsgMakeTank dest, MsgMakeTank src) {
			dest.type = src.type;
			dest.ret = src.ret;
			dest.reason = src.reason;
		}

		public static void Merge(MsgMakeTank dest, MsgMakeTank src) {
			if (src.type != default(int)) { dest.type = src.type; }
			if (src.ret != default(int)) { dest.ret = src.ret; }
			if (src.reason != String.Empty) { dest.reason = src.reason; }
		}
	}	
	public class MsgTankTempDataHelper {
		public static void Copy(MsgTankTempData dest, MsgTankTempData src) {
			// Uses the same replace-then-copy handling for TankData elements via
			// TankDataHelper.Copy; the list is rebuilt before gold is assigned.
			dest.tanktempdata.Clear();
			foreach (TankData temp in src.tanktempdata){
				TankData tempData = new TankData();
				TankDataHelper.Copy(tempData, temp);
				dest.tanktempdata.Add(tempData);
			}
			dest.gold = src.gold;
		}

		public static void Merge(MsgTankTempData dest, MsgTankTempData src) {
			// Merge still replaces the whole tank list; only gold follows the skip-if-zero rule.
			dest.tanktempdata.Clear();
			foreach (TankData temp in src.tanktempdata){
				TankData tempData = new TankData();
				TankDataHelper.Copy(tempData, temp);
				dest.tanktempdata.Add(tempData);
			}
			if (src.gold != default(int)) { dest.gold = src.gold; }
		}
	}	
	public class MsgSellTankHelper {
		public static void Copy(MsgSellTank dest, MsgSellTank src) {
			dest.action = src.action;
			dest.type = src.type;
			dest.ret = src.ret;
			dest.reason = src.reason;
		}

		/// <summary>
		/// Action is handled first here, but every field is tested independently, so the order has
		/// no effect on the result.
		/// </summary>
		public static void Merge(MsgSellTank dest, MsgSellTank src) {
			if (src.action != default(int)) { dest.action = src.action; }
			if (src.type != default(int)) { dest.type = src.type; }
			if (src.ret != default(int)) { dest.ret = src.ret; }
			if (src.reason != String.Empty) { dest.reason = src.reason; }
		}
	}	
	public class MsgRefreshTankAttributeHelper {
		public static void Copy(MsgRefreshTankAttribute dest, MsgRefreshTankAttribute src) {
			dest.ret = src.ret;
			dest.reason = src.reason;
		}

		public static void Merge(MsgRefreshTankAttribute dest, MsgRefreshTankAttribute src) {
			if (src.ret != default(int)) { dest.ret = src.ret; }
			if (src.reason != String.Empty) { dest.reason = src.reason; }
		}
	}	
	public class MsgPutTankToLibraryHelper {
		public static void Copy(MsgPutTankToLibrary dest, MsgPutTankToLibrary src) {
			dest.ret = src.ret;
			dest.reason = src.reason;
		}

		public static void Merge(MsgPutTankToLibrary dest, MsgPutTankToLibrary src) {
			if (src.ret != default(int)) { dest.ret = src.ret; }
			if (src.reason != String.Empty) { dest.reason = src.reason; }
		}
	}	
	public class MsgAddTankLibraryNumHelper {
		public static void Copy(MsgAddTankLibraryNum dest, MsgAddTankLibraryNum src) {
			dest.ret = src.ret;
			dest.reason = src.reason;
		}

		public static void Merge(MsgAddTankLibraryNum dest, MsgAddTankLibraryNum src) {
			if (src.ret != default(int)) { dest.ret = src.ret; }
			if (src.reason != String.Empty) { dest.reason = src.reason; }
		}
	}	
	public class MsgUpBlueprintQualityHelper {
		public static void Copy(MsgUpBlueprintQuality dest, MsgUpBlueprintQuality src) {
			dest.type = src.type;
			dest.pos = src.pos;
			dest.itemid = src.itemid;
			dest.num = src.num;
			dest.ret = src.ret;
			dest.reason = src.reason;
		}

		public static void Merge(MsgUpBlueprintQuality dest, MsgUpBlueprintQuality src) {
			if (src.type != default(int)) { dest.type = src.type; }
			if (src.pos != default(int)) { dest.pos = src.pos; }
			if (src.itemid != default(int)) { dest.itemid = src.itemid; }
			if (src.num != default(int)) { dest.num = src.num; }
			if (src.ret != default(int)) { dest.ret = src.ret; }
			if (src.reason != String.Empty) { dest.reason = src.reason; }
		}
	}	
	public class MsgBlueprintProgressHelper {
		public static void Copy(MsgBlueprintProgress dest, MsgBlueprintProgress src) {
			// Both int lists are cleared and refilled element by element; ints are values, so no
			// helper Copy is needed.
			dest.progress_data.Clear();
			foreach (int temp in src.progress_data){
				dest.progress_data.Add(temp);
			}
			dest.unlock_tank.Clear();
			foreach (int temp in src.unlock_tank){
				dest.unlock_tank.Add(temp);
			}
		}

		/// <summary>
		/// Matches Copy exactly: neither list is merged, so Merge and Copy give the same result for
		/// this message.
		/// </summary>
		public static void Merge(MsgBlueprintProgress dest, MsgBlueprintProgress src) {
			dest.progress_data.Clear();
			foreach (int temp in src.progress_data){
				dest.progress_data.Add(temp);
			}
			dest.unlock_tank.Clear();
			foreach (int temp in src.unlock_tank){
				dest.unlock_tank.Add(temp);
			}
		}
	}	
	public class MsgUpdateBuyLimitTimeHelper {
		public static void Copy(MsgUpdateBuyLimitTime dest, MsgUpdateBuyLimitTime src) {
			dest.times.Clear();
			foreach (int temp in src.times){
				dest.times.Add(temp);
			}
		}

		/// <summary>
		/// Identical to Copy, because the only field handled here is a list, and lists are always
		/// replaced.
		/// </summary>
		public static void Merge(MsgUpdateBuyLimitTime dest, MsgUpdateBuyLimitTime src) {
			dest.times.Clear();
			foreach (int temp in src.times){
				dest.times.Add(temp);
			}
		}
	}	
	public class MsgBuyMaterialInStoreHelper {
		public static void Copy(MsgBuyMaterialInStore dest, MsgBuyMaterialInStore src) {
			dest.type = src.type;
			dest.ret = src.ret;
			dest.reason = src.reason;
		}

		public static void Merge(MsgBuyMaterialInStore dest, MsgBuyMaterialInStore src) {
			if (src.type != default(int)) { dest.type = src.type; }
			if (src.ret != default(int)) { dest.ret = src.ret; }
			if (src.reason != String.Empty) { dest.reason = src.reason; }
		}
	}	
	public class MsgBuyAmmoInStoreHelper {
		public static void Copy(MsgBuyAmmoInStore dest, MsgBuyAmmoInStore src) {
			dest.type = src.type;
			dest.ret = src.ret;
			dest.reason = src.reason;
		}

		public static void Merge(MsgBuyAmmoInStore dest, MsgBuyAmmoInStore src) {
			if (src.type != default(int)) { dest.type = src.type; }
			if (src.ret != default(int)) { dest.ret = src.ret; }
			if (src.reason != String.Empty) { dest.reason = src.reason; }
		}
	}	
	public class MsgSellItemHelper {
		public static void Copy(MsgSellItem dest, MsgSellItem src) {
			dest.type = src.type;
			dest.num = src.num;
			dest.ret = src.ret;
			dest.reason = src.reason;
		}

		/// <summary>
		/// num follows the skip-if-zero rule, so merging a src with num 0 keeps dest's count.
		/// </summary>
		public static void Merge(MsgSellItem dest, MsgSellItem src) {
			if (src.type != default(int)) { dest.type = src.type; }
			if (src.num != default(int)) { dest.num = src.num; }
			if (src.ret != default(int)) { dest.ret = src.ret; }
			if (src.reason != String.Empty) { dest.reason = src.reason; }
		}
	}	
	public class MsgMaterialConstituteHelper {
		public static void Copy(MsgMaterialConstitute dest, MsgMaterialConstitute src) {
			dest.type = src.type;
			dest.aimnum = src.aimnum;
			dest.ret = src.ret;
			dest.reason = src.reason;
		}

		/// <summary>
		/// Given a src with type and aimnum 0, ret 2 and an empty reason, only dest.ret changes, to
		/// 2; type, aimnum and reason keep dest's values.
		/// </summary>
		public static void Merge(MsgMaterialConstitute dest, MsgMaterialConstitute src) {
			if (src.type != default(int)) { dest.type = src.type; }
			if (src.aimnum != default(int)) { dest.aimnum = src.aimnum; }
			if (src.ret != default(int)) { dest.ret = src.ret; }
			if (src.reason != String.Empty) { dest.reason = src.reason; }
		}
	}	
}
