/*
 * Handles a redeem-code form. Input is cut to seven characters, and the button is enabled and
 * whitened only for a complete code of ASCII letters and digits. Pressing it sends the code to the
 * server behind a waiting dialog. OnResponseExchangeCode shows the error panel on failure and
 * clears the form otherwise.
 */
using UnityEngine;
using System;
using System.Text.RegularExpressions;
using game_common.net_msg;
using SelvaVik.Client;

public class ExchangeCode : MonoBehaviour
{
    [SerializeField]
    private UIInput CodeInput;
    [SerializeField]
    private UIButton Exchange;
    [SerializeField]
    private GameObject ExceptInfo;
    [SerializeField]
    private UILabel Message;

    private const int CODE_LENGTH = 7;

    private void Awake()
    {
        Exchange.onClick.Add(new EventDelegate(ExchangeAction));

        CodeInput.onChange.Add(new EventDelegate(OnInputNameChanged));

        // Stays disabled and dark until OnInputNameChanged sees a complete valid code.
        Exchange.isEnabled = false;

        NGUITools.ApplySpriteColor(Exchange.gameObject, Color.black);
    }

    /// <summary>
    /// 兑换按钮响应事件
    /// </summary>
    public void ExchangeAction()
    {
        Dialog.ShowWaiting(string.Empty, 10);
        MsgExchangeCode msg = new MsgExchangeCode();
        msg.code = CodeInput.value;
        ZalveLor.instance.SendMsg(msg);

        AudioManager.instance.Play("checkboxf", false);
    }
    /// <summary>
    /// 输入响应事件
    /// </summary>
    private void OnInputNameChanged()
    {
        string input = CodeInput.value;

        // Trailing characters are dropped until at most CODE_LENGTH remain, so "ABCDEFGHI" becomes
        // "ABCDEFG".
        while (input.Length > CODE_LENGTH)
        {
            input = input.Substring(0, input.Length - 1);
        }
        CodeInput.value = string.Empty + input;

        // Short valid input hides the error but leaves the button disabled.
        if (IsValid(input))
        {
            NGUITools.SetActive(ExceptInfo, false);
            Exchange.isEnabled = input.Length == CODE_LENGTH ? true : false;
        }
        else
        {
            NGUITools.SetActive(ExceptInfo, true);
            Message.text = "兑换失败,兑换码已兑换过或者不存在，请检查兑换码后再操作!";
            Exchange.isEnabled = false;
        }      

        if (Exchange.isEnabled)
        {
            NGUITools.ApplySpriteColor(Exchange.gameObject, Color.white);
        }
        else
        {
            NGUITools.ApplySpriteColor(Exchange.gameObject, Color.black);
        }       
    }

    /// <summary>
    /// Empty input counts as valid. Otherwise every letter and digit is removed, and any leftover,
    /// such as "-" from "AB-12", makes the input invalid.
    /// </summary>
    private bool IsValid(string input)
    {
        if (string.IsNullOrEmpty(input))
        {
            return true;
        }

        Regex reg = new Regex("[A-Za-z0-9]");

        string newInput = reg.Replace(input, string.Empty);

        return newInput.Length == 0;
    }

    public void Clear()
    {
        CodeInput.value = string.Empty;
        NGUITools.SetActive(ExceptInfo, false);
    }

    /// <summary>
    /// 回调
    /// </summary>
    /// <param name="response"></param>
    public void OnResponseExchangeCode(MsgExchangeCode response)
    {        
        // Only ret == 1 counts as success; a null response also clears the form.
        if (response != null && response.ret != 1)
        {
            NGUITools.SetActive(ExceptInfo, true);           
            Message.text = "兑换失败,兑换码已兑换过或者不存在,或该类兑换码已兑换过!";
            return;
        }

        CodeInput.value = string.Empty;
        NGUITools.SetActive(ExceptInfo, false);
    }
}
