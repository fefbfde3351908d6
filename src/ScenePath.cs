/// <summary>
/// Groups project-relative asset paths of four Unity scene files as compile-time string constants.
/// </summary>
public class ScenePath
{
    public const string LOGIN = "Assets/Scenes/Login.unity";
    public const string TMP = "Assets/Scenes/Tmp.unity";
    public const string TUTORIAL = "Assets/Scene Assets/Scenes/XinShouYinDao_20150428.unity";
    public const string GAME_UI = "Assets/Scenes/GameUI.unity";
}
