using UnityEngine;
using game_common.net_msg;

/// <summary>
/// Enter panel of the login screen: shows the selected area; its area button opens the area
/// list and its enter button logs in to the game server.
/// </summary>
public class EnterController : MonoBehaviour
{
    [SerializeField]
    private UILabel mAreaName = null;
    [SerializeField]
    private UIButton mButtonArea = null;
    [SerializeField]
    private UIButton mButtonEnter = null;

    private LoginController mLogin;

    void Awake()
    {
        mLogin = FindObjectOfType<LoginController>();
        if (mButtonArea != null)
        {
            EventDelegate.Add(mButtonArea.onClick, OnClickArea);
        }
        if (mButtonEnter != null)
        {
            EventDelegate.Add(mButtonEnter.onClick, OnClickEnter);
        }
    }

    public void Show()
    {
        gameObject.SetActive(true);
        ClientAreaInfo area = GameSceneManager.instance.selectedAreaInfo;
        if (mAreaName != null)
        {
            mAreaName.text = area != null ? area.name : string.Empty;
        }
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    private void OnClickArea()
    {
        if (mLogin != null)
        {
            mLogin.ShowAreaList();
        }
    }

    private void OnClickEnter()
    {
        if (mLogin != null)
        {
            mLogin.EnterGameHandler();
        }
    }
}
