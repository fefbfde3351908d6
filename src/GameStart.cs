using UnityEngine;

/// <summary>
/// Added by StartController to the login screen's version label once the game's code is loaded:
/// it adds the version of that code (the "program" bundle) to the label, e.g. "版本号：1.0.3(2)".
/// </summary>
public class GameStart : MonoBehaviour
{
    void Start()
    {
        UILabel label = GetComponent<UILabel>();
        string version = GameConfig.GetConfig(GameConfig.PROGRAM_NAME);
        if (label != null && !string.IsNullOrEmpty(version))
        {
            label.text = label.text + "(" + version + ")";
        }
    }
}
