/// <summary>
/// Dodge mark over a tank that took no damage; its text comes with the prefab.
/// </summary>
public class DodgeTextController : BattleTextController
{
    private const string SOUND_DODGE = "Dodge";

    public void Show(bool playSound)
    {
        StartShow(null);
        if (playSound)
        {
            AudioManager.instance.Play(SOUND_DODGE);
        }
    }
}
