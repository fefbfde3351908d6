using System;
using UnityEngine;
using SelvaVik.Client;
using game_common;
using game_common.net_msg;

/// <summary>
/// The combine dialog (CommonUI/DialogMix with its BagItemMixBinding), added by name by the bag and by
/// the garage's upgrade (TankMakeview) and given the bag entry of the source item through Set. Its
/// ConstituteConfig row says how many of it (ConsumNum) and how many coins (Coin) make one AimItem;
/// the player picks how many to make (buttons, input or slider, at most what the held items and the
/// coins allow), and ButtonMix sends MsgMaterialConstitute. The reply closes the dialog when it worked.
/// </summary>
public class BagItemMixLogic : MonoBehaviour
{
    BagItemMixBinding mBinding;
    BagData mData;
    ConstituteConfig mRecipe;
    int mNum = 1;
    Action<int> mSetNum;

    T Field<T>(string name) where T : class
    {
        return mBinding != null ? mBinding.GetFieldByName(name) as T : null;
    }

    void Awake()
    {
        mBinding = GetComponent<BagItemMixBinding>();
        ZalveLor.instance.AddMessageListener<MsgMaterialConstitute>(OnResponseConstitute);
        UIButton mix = Field<UIButton>("ButtonMix");
        if (mix != null) UIEventListener.Get(mix.gameObject).onClick = go => OnClickMix();
        mSetNum = BindCount(mBinding, "ItemAdd", "ItemMinus", "InputNum", "SliderNum", MaxNum, OnNumChanged);
    }

    void OnDestroy()
    {
        ZalveLor.instance.RemoveMessageListener<MsgMaterialConstitute>(OnResponseConstitute);
    }

    /// <summary>The source item's bag entry; the dialog starts at one.</summary>
    public void Set(BagData data)
    {
        mData = data;
        mRecipe = data != null ? ConstituteConfig.ReadConfigItem(data.itemid) : null;
        if (mData == null || mRecipe == null) return;
        ConsumeItemConfig from = ConsumeItemConfig.ReadConfigItem(mData.itemid);
        ConsumeItemConfig to = ConsumeItemConfig.ReadConfigItem(mRecipe.AimItem);
        SetItem(Field<UISprite>("ItemFormIcon"), Field<UILabel>("ItemFormName"), from);
        SetItem(Field<UISprite>("ItemToIcon"), Field<UILabel>("ItemToName"), to);
        mSetNum(1);
    }

    static void SetItem(UISprite icon, UILabel name, ConsumeItemConfig config)
    {
        if (config == null) return;
        if (icon != null) icon.spriteName = "Icon/" + config.ItemIcon;
        if (name != null) name.text = config.ItemName;
    }

    /// <summary>As many as the held items allow, and the coins when the coins allow at least one.</summary>
    int MaxNum()
    {
        if (mData == null || mRecipe == null || mRecipe.ConsumNum <= 0) return 1;
        int max = mData.num / mRecipe.ConsumNum;
        PlayerInfo info = PlayerData.instance.playerInfo;
        if (mRecipe.Coin > 0 && info != null && info.coinnum >= mRecipe.Coin)
        {
            max = Math.Min(max, (int)(info.coinnum / (uint)mRecipe.Coin));
        }
        return Math.Max(1, max);
    }

    void OnNumChanged(int num)
    {
        mNum = num;
        if (mData == null || mRecipe == null) return;
        UILabel label = Field<UILabel>("ItemFormNum");
        if (label != null) label.text = string.Format("{0}/{1}", mData.num, num * mRecipe.ConsumNum);
        label = Field<UILabel>("ItemToNum");
        if (label != null) label.text = "x" + num;
        label = Field<UILabel>("ItemMixNum");
        if (label != null) label.text = num.ToString();
        label = Field<UILabel>("ItemMixCost");
        if (label != null) label.text = (num * mRecipe.Coin).ToString();
    }

    /// <summary>The items and the coins are checked here first; the server checks them again.</summary>
    void OnClickMix()
    {
        if (mData == null || mRecipe == null) return;
        if (!PlayerData.instance.IsEnoughMaterial(mData.itemid, mNum * mRecipe.ConsumNum)) return;
        if (!PlayerData.instance.IsEnoughCoin(mNum * mRecipe.Coin)) return;
        ZalveLor.instance.SendMsg(new MsgMaterialConstitute() { type = mData.itemid, aimnum = mNum });
        Dialog.ShowWaiting(string.Empty, 10f);
    }

    void OnResponseConstitute(ProtoBuf.Net.Msg msg, ProtoBuf.Net.MsgRouter target)
    {
        MsgMaterialConstitute response = (MsgMaterialConstitute)msg;
        Dialog.CloseWaiting();
        if (response.ret != (int)ErrorCodes.NO_ERROR)
        {
            Dialog.AlertServerErrorCode((uint)response.ret);
            return;
        }
        Dialog.Alert("合成成功");
        Dialog.CloseWindow(gameObject, DialogState.Ok);
    }

    /// <summary>
    /// Wires a count picker of a binding (add and minus buttons, a typed input, a slider) between 1 and
    /// max(); returns the setter, which updates the widgets and calls onChanged.
    /// </summary>
    public static Action<int> BindCount(BindingParams binding, string add, string minus, string input, string slider, Func<int> max, Action<int> onChanged)
    {
        UIInput inputNum = binding != null ? binding.GetFieldByName(input) as UIInput : null;
        UISlider sliderNum = binding != null ? binding.GetFieldByName(slider) as UISlider : null;
        int current = 0;
        Action<int> set = null;
        set = num =>
        {
            int top = max();
            num = Mathf.Clamp(num, 1, top);
            if (num == current) return;
            current = num;
            if (inputNum != null) inputNum.value = num.ToString();
            if (sliderNum != null) sliderNum.value = top > 1 ? (float)(num - 1) / (top - 1) : 1f;
            onChanged(num);
        };
        UIButton addButton = binding != null ? binding.GetFieldByName(add) as UIButton : null;
        if (addButton != null) UIEventListener.Get(addButton.gameObject).onClick = go => set(current + 1);
        UIButton minusButton = binding != null ? binding.GetFieldByName(minus) as UIButton : null;
        if (minusButton != null) UIEventListener.Get(minusButton.gameObject).onClick = go => set(current - 1);
        if (inputNum != null) EventDelegate.Add(inputNum.onChange, () =>
        {
            int typed;
            if (int.TryParse(inputNum.value, out typed)) set(typed);
        });
        if (sliderNum != null) EventDelegate.Add(sliderNum.onChange, () => set(1 + Mathf.RoundToInt(sliderNum.value * (max() - 1))));
        return num =>
        {
            current = 0;
            set(num);
        };
    }
}
