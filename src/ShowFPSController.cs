/*
 * Shows on a UILabel each frame the message count ZalveLor.instance read during the latest
 * five-second window, plus GameManager's FPS value, and logs frames longer than 50 ms. A coroutine
 * started in Start samples the counter, and Update displays the result.
 */
using OzGame;
using SelvaVik;
using SelvaVik.Client;
using SelvaVik.Server;
using UnityEngine;

public class ShowFPSController : MonoBehaviour
{
    private void Start()
    {
        this.label = base.GetComponent<UILabel>();
        base.StartCoroutine(this.MsgCount());
        this.m_fLastTime = Time.realtimeSinceStartup;
    }

    private System.Collections.IEnumerator MsgCount()
    {
        while (true)
        {
            // A counter below the last sample resets the baseline to zero, so the uint subtraction
            // cannot wrap.
            if (this.m_iLastMsgCount > ZalveLor.instance.ReadMsgCount)
            {
                this.m_iLastMsgCount = 0u;
            }
            this.m_iCurMsgCount = ZalveLor.instance.ReadMsgCount - this.m_iLastMsgCount;
            this.m_iLastMsgCount = ZalveLor.instance.ReadMsgCount;
            yield return new WaitForSeconds(5f);
        }
    }

    private void Update()
    {
        float realtimeSinceStartup = Time.realtimeSinceStartup;
        // For example, a 0.08 s gap logs "BigFrame:80".
        if (realtimeSinceStartup - this.m_fLastTime > 0.05f)
        {
            OzDebug.Log(new object[]
			{
				string.Format("BigFrame:{0}", 1000f * (realtimeSinceStartup - this.m_fLastTime))
			});
        }
        this.m_fLastTime = realtimeSinceStartup;
        this.label.text = "Msg:" + this.m_iCurMsgCount + " FPS:" + GameManager.Instance.gameFPS;
    }

    private UILabel label;

    private uint m_iCurMsgCount;

    private uint m_iLastMsgCount;

    private float m_fLastTime;
}
