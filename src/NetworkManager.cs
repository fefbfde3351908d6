/*
 * Checks reachability before a download and informs the player through dialogs. It returns false
 * only when there is no network, after showing a dialog whose confirm exits the game. On any other
 * connection except LAN it returns true at once, while a second dialog asks whether to continue
 * and exits the game on cancel. Callers therefore proceed before the player answers that dialog.
 */
using UnityEngine;

public class NetworkManager : MonoBehaviour
{
    public static NetworkManager Instance
    {
        get { return OzSingleton.GetSingleTon<NetworkManager>(); }
    }

    public bool CheckCurrentNetwork()
    {
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            Dialog.ShowMessage("当前无网络或网络异常,游戏将停止运行!请确认可使用的网络!", "系统提示", (state) =>
            {
                Debug.Log("CheckCurrentNetwork:Application.Quit");
                GameSceneManager.instance.OnGameAppExit();
            }, "确定", string.Empty);

            return false;
        }

        if (Application.internetReachability != NetworkReachability.ReachableViaLocalAreaNetwork)
        {
            Dialog.ShowMessage("当前网络不是WIFI网络，是否继续下载?", "系统提示", (state) =>
            {
                if (state == DialogState.Cancel)
                {
                    GameSceneManager.instance.OnGameAppExit();
                }
            }, "继续", "取消");
        }

        return true;
    }
}
